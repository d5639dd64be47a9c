using System;
using Android.Content;
using Android.Graphics;
using Android.Widget;
using Symelix.NFP.App.Droid.Renderers;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

[assembly: ExportRenderer(typeof(Entry), typeof(CustomEntryRenderer))]
namespace Symelix.NFP.App.Droid.Renderers
{
    public class CustomEntryRenderer : EntryRenderer
    {
        protected override void OnElementChanged(ElementChangedEventArgs<Entry> e)
        {
            base.OnElementChanged(e);

            Android.Widget.EditText _control = Control as EditText;

            try
            {
                // If the font asset is missing, the exception skips the hint colour too, because
                // both lines share one try.
                _control.Typeface = Typeface.CreateFromAsset(Forms.Context.Assets, e.NewElement.FontFamily + ".ttf");
                _control.SetHintTextColor(_control.TextColors);
            }
            catch (Exception) { }
        }
    }
}
