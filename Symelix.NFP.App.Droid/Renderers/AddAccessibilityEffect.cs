/*
 * Copies the attached accessibility values onto the native view: the label becomes
 * ContentDescription and the in-tree flag becomes Focusable. It does this once when attached, and
 * again whenever either attached property changes on the element.
 */
using System;
using System.ComponentModel;
using Plugin.CurrentActivity;
using Symelix.NFP.App.Controls;
using Symelix.NFP.App.Droid.Renderers;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

// The shared AccessibilityEffect resolves "Symelix.AccessibilityEffect".
[assembly: ResolutionGroupName("Symelix")]
[assembly: ExportEffect(typeof(AddAccessibilityEffect), nameof(AccessibilityEffect))]
namespace Symelix.NFP.App.Droid.Renderers
{
	public class AddAccessibilityEffect : PlatformEffect
	{
		protected override void OnAttached()
		{
            try
            {
                if(Control != null)
                {
                    Control.ContentDescription = AccessibilityEffect.GetAccessibilityLabel(Element);

                    Control.Focusable = AccessibilityEffect.GetInAccessibleTree(Element);
                }
            }
            catch(Exception ex)
            {
                // A failure while attaching is written to the console, and the control is left as
                // it was.
                System.Console.WriteLine("Cannot set property on attached control. Error: {0}", ex.Message);
            }
		}

		protected override void OnDetached()
		{
		}

        /// <summary>
        /// Only the two accessibility properties are handled; any other property change is ignored.
        /// </summary>
        protected override void OnElementPropertyChanged(PropertyChangedEventArgs args)
        {
            // As in OnAttached, an element with no native Control is skipped.
            if (Control == null)
                return;
            if(args.PropertyName == AccessibilityEffect.AccessibilityLabelProperty.PropertyName)
            {
                Control.ContentDescription = AccessibilityEffect.GetAccessibilityLabel(Element);
                return;
            }
            if (args.PropertyName== AccessibilityEffect.InAccessibleTreeProperty.PropertyName)
            {
                Control.Focusable = AccessibilityEffect.GetInAccessibleTree(Element);
            }
        }
	}
}
