/*
 * Sets the text size of a BindablePicker's native text field from its FontSize, in scaled pixels,
 * and makes the hint colour match the field's text colours.
 */
using Android.Content;
using Android.Util;
using Android.Widget;
using Symelix.NFP.App.Controls;
using Symelix.NFP.App.Droid.Renderers;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

[assembly: ExportRenderer(typeof(BindablePicker), typeof(BindablePickerRenderer))]
namespace Symelix.NFP.App.Droid.Renderers
{
	public class BindablePickerRenderer : PickerRenderer
	{
		protected override void OnElementChanged(ElementChangedEventArgs<Picker> e)
		{
			base.OnElementChanged(e);

			EditText editText = Control as EditText;

			if (editText != null)
			{
			    // Pickers that are not BindablePicker keep the default size and hint colour.
			    if (!(e.NewElement is BindablePicker element))
			    {
                    return;
			    }
			    editText.SetTextSize(ComplexUnitType.Sp, element.FontSize);
			    editText.SetHintTextColor(editText.TextColors);
			}
		}
	}
}
