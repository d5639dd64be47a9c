/*
 * Replaces the renderer for every Forms Entry, so the native field's hint uses its text colours
 * and its typeface loads from a "<FontFamily>.ttf" asset.
 */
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
                // The hint colour is set first, so a missing font asset does not skip it.
                _control.SetHintTextColor(_control.TextColors);
                // If that asset cannot be loaded, the exception is swallowed and the field keeps
                // its default typeface.
                _control.Typeface = Typeface.CreateFromAsset(Forms.Context.Assets, e.NewElement.FontFamily + ".ttf");
            }
            catch (Exception) { }
        }
    }
}
