/*
 * Sets the native date field's text size from a CustomDatePicker's FontSize, in scaled pixels,
 * after the base renderer has created the control.
 */
using Android.Content;
using Android.Util;
using Android.Widget;
using Symelix.NFP.App.Controls;
using Symelix.NFP.App.Droid.Renderers;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

[assembly: ExportRenderer(typeof(CustomDatePicker), typeof(CustomDatePickerRenderer))]
namespace Symelix.NFP.App.Droid.Renderers
{
    public class CustomDatePickerRenderer : DatePickerRenderer
    {
        protected override void OnElementChanged(ElementChangedEventArgs<Xamarin.Forms.DatePicker> e)
        {
            base.OnElementChanged(e);

            EditText editText = Control as EditText;

            if (editText != null)
            {
                // A plain DatePicker keeps the default text size.
                if (!(e.NewElement is CustomDatePicker element))
                {
                    return;
                }
                editText.SetTextSize(ComplexUnitType.Sp, element.FontSize);
            }
        }
    }
}
