/*
 * Applies to every Forms Button on Android. It loads a typeface from an asset named after
 * FontFamily with ".ttf" added, so "MyFont" loads "MyFont.ttf".
 */
using System;
using Android.Content;
using Android.Graphics;
using Symelix.NFP.App.Droid.Renderers;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

[assembly: ExportRenderer(typeof(Button), typeof(CustomButtonRenderer))]
namespace Symelix.NFP.App.Droid.Renderers
{
    public class CustomButtonRenderer : ButtonRenderer
    {
        protected override void OnElementChanged(ElementChangedEventArgs<Button> e)
        {
            base.OnElementChanged(e);

            Android.Widget.Button _control = Control as Android.Widget.Button;

            try
            {
                // If loading throws, for example because no such asset exists, the exception is
                // dropped and the button keeps its default typeface.
                _control.Typeface = Typeface.CreateFromAsset(Forms.Context.Assets, e.NewElement.FontFamily + ".ttf");
            }
            catch (Exception) { }
        }
    }
}
