/*
 * Defines two attached properties, an accessibility label and a tree flag. Changing either one
 * attaches a single routing effect to the element, and the platform code registered under the
 * effect's name reads the values.
 */
using System.Linq;
using Xamarin.Forms;

namespace Symelix.NFP.App.Controls
{
    /// <summary>
    /// Attached accessibility label and tree flag; setting either adds the effect that the
    /// platform resolves as "Symelix.AccessibilityEffect".
    /// </summary>
    public static class AccessibilityEffect
    {
        /// <summary>
        /// Both properties share AddEffect, so the effect is added whichever one is set first.
        /// </summary>
        public static readonly BindableProperty AccessibilityLabelProperty =
            BindableProperty.CreateAttached("AccessibilityLabel", typeof(string), typeof(AccessibilityEffect), null, propertyChanged: AddEffect);

        public static readonly BindableProperty InAccessibleTreeProperty =
            BindableProperty.CreateAttached("InAccessibleTree", typeof(bool), typeof(AccessibilityEffect), false, propertyChanged: AddEffect);

        public static string GetAccessibilityLabel(BindableObject view) => (string)view.GetValue(AccessibilityLabelProperty);

        public static void SetAccessibilityLabel(BindableObject view, string value) => view.SetValue(AccessibilityLabelProperty, value);

        public static bool GetInAccessibleTree(BindableObject view) => (bool)view.GetValue(InAccessibleTreeProperty);

        public static void SetInAccessibleTree(BindableObject view, bool value) => view.SetValue(InAccessibleTreeProperty, value);

        static void AddEffect(BindableObject bindable, object old_value, object new_value)
        {
            // The Any check keeps one effect per element when both properties are set or changed
            // again; bindables that are not Elements are ignored.
            if (bindable is Element element && !element.Effects.OfType<AccessibilityRoutingEffect>().Any())
                element.Effects.Add(new AccessibilityRoutingEffect());
        }

        class AccessibilityRoutingEffect : RoutingEffect
        {
            /// <summary>
            /// nameof yields "AccessibilityEffect", so renaming this class changes the effect name
            /// the platform must export.
            /// </summary>
            public AccessibilityRoutingEffect() : base("Symelix." + nameof(AccessibilityEffect)) { }
        }
    }
}
