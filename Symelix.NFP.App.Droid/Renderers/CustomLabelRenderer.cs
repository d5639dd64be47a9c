/*
 * Applies to every Forms Label on Android. It loads a typeface from the asset named FontFamily
 * plus ".ttf", and keeps the default typeface whenever loading throws.
 */
using System;
using Android.Graphics;
using Android.Widget;
using Symelix.NFP.App.Droid.Renderers;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

[assembly: ExportRenderer(typeof(Label), typeof(CustomLabelRenderer))]
namespace Symelix.NFP.App.Droid.Renderers
{
    public class CustomLabelRenderer : LabelRenderer
    {
        protected override void OnElementChanged(ElementChangedEventArgs<Label> e)
        {
            base.OnElementChanged(e);

            TextView _control = Control as TextView;
            try
            {
                _control.Typeface = Typeface.CreateFromAsset(Forms.Context.Assets, e.NewElement.FontFamily + ".ttf");
            }
            catch (Exception) { }
        }
    }
}
