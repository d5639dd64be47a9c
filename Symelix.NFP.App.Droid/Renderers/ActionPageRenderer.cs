/*
 * Draws an ActionPage on Android with a floating action button overlay. When the element's
 * "Renderer" property changes, the page subscribes to item updates and calls SetupInterface, which
 * removes any earlier overlay and inflates a new container. With one action item, the main button
 * runs that item's command. With more than one, the main button opens and closes a menu of
 * labelled buttons stacked above it, using shared open and close animations. Running a command, or
 * tapping the open container, rebuilds the overlay, which also resets the menu to closed.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Google.Android.Material.FloatingActionButton;
using Android.Views;
using Android.Views.Animations;
using Android.Widget;
using Symelix.NFP.App.Controls;
using Symelix.NFP.App.Droid.Renderers;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using View = Android.Views.View;
using RelativeLayout = Android.Widget.RelativeLayout;
using Animation = Android.Views.Animations.Animation;

[assembly: ExportRenderer(typeof(ActionPage), typeof(ActionPageRenderer))]
namespace Symelix.NFP.App.Droid.Renderers
{
    public class ActionPageRenderer : PageRenderer
    {
        /// <summary>
        /// True while the multi-item menu is shown; MenuClicked flips it after starting the
        /// animations, and SetupInterface sets it back to false.
        /// </summary>
        private bool _opened = false;

        /// <summary>
        /// Overlay inflated on each rebuild and added as a child of this page view only when the
        /// page has at least one action item.
        /// </summary>
        private RelativeLayout _container;
        private Activity _context;
        /// <summary>
        /// Menu entry views, filled only by SetupMultipleButtons; MenuClicked animates each of
        /// them.
        /// </summary>
        private List<View> _list_views;
        private Animation _open_anim;
        private Animation _close_anim;
        
        public ActionPage CurrentActionPage => Element as ActionPage;

        protected override void OnElementChanged(ElementChangedEventArgs<Page> e)
        {
            _context = Context as Activity;
            // The animations are loaded once and reused across element changes.
            _open_anim = _open_anim ?? AnimationUtils.LoadAnimation(_context, Resource.Animation.open_animation);
            _close_anim = _close_anim ?? AnimationUtils.LoadAnimation(_context, Resource.Animation.close_animation);
            base.OnElementChanged(e);
        }

        protected override void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName.Equals("Renderer")) {
                if (CurrentActionPage != null) {
                    // Removing the handler before adding it keeps a single subscription when this
                    // branch runs more than once for the same page.
                    CurrentActionPage.ActionItemsUpdated -= CurrentActionPage_ActionItemsUpdated;
                    CurrentActionPage.ActionItemsUpdated += CurrentActionPage_ActionItemsUpdated;
                }

                SetupInterface();
            }

            base.OnElementPropertyChanged(sender, e);
        }

        protected override void OnLayout(bool changed, int l, int t, int r, int b)
        {
            try
            {
                base.OnLayout(changed, l, t, r, b);

                // Both specs use Exactly with the page's own size, so the container fills the
                // page; for example, l=0 and r=1080 gives a width of 1080.
                int msw = MeasureSpec.MakeMeasureSpec(r - l, MeasureSpecMode.Exactly),
                    msh = MeasureSpec.MakeMeasureSpec(b - t, MeasureSpecMode.Exactly);

                _container?.Measure(msw, msh);
                _container?.Layout(l, t, r, b);
            }
            catch
            {
            }
        }

        private void SetupInterface()
        {
            // A rebuilt overlay always starts with its menu closed.
            _opened = false;

            // Tears down the previous overlay so that repeated rebuilds do not stack containers on
            // the page.
            if (_container != null)
            {
                RemoveView(_container);
                _container?.Dispose();
                _container = null;
                _list_views?.Clear();
                _list_views = null;
            }

            if (CurrentActionPage != null)
            {
                // Inflated without attaching; it is added further down only when items exist, so a
                // null or empty item list shows nothing.
                _container = _context.LayoutInflater.Inflate(Resource.Layout.NFPActionPageContainer, this, false) as RelativeLayout;

                if (CurrentActionPage.ActionItems?.Count == 1)
                {
                    SetupSingleButton(_container, Resource.Id.FloatingActionButton, CurrentActionPage.ActionItems.FirstOrDefault());
                }
                if (CurrentActionPage.ActionItems?.Count > 1)
                {
                    // Entries are built before the main button is wired, and each entry is
                    // anchored above the main button's id; the main button gets no item, so its
                    // click calls MenuClicked.
                    SetupMultipleButtons();
                    SetupSingleButton(_container, Resource.Id.FloatingActionButton, null, () => MenuClicked());
                }

                if (CurrentActionPage.ActionItems?.Count > 0)
                {
                    AddView(_container);
                }
            }
        }

        /// <summary>
        /// Toggles the menu by cross-fading the button's and the container's TransitionDrawables
        /// over 150 ms, then animating every entry view.
        /// </summary>
        private void MenuClicked()
        {
            var button = _container.FindViewById<FloatingActionButton>(Resource.Id.FloatingActionButton);
            var drawable = button?.Drawable as TransitionDrawable;
            if (drawable != null)
            {
                drawable.CrossFadeEnabled = true;
            }
            if (_opened)
            {
                drawable?.ReverseTransition(150);
                (_container.Background as TransitionDrawable)?.ReverseTransition(150);
            }
            else
            {
                // Set only when opening, so a tap on the container itself rebuilds the overlay and
                // closes the menu.
                _container.SetOnClickListener(new ContainerClick(() =>
                {
                    SetupInterface();
                }));

                drawable?.StartTransition(150);
                (_container.Background as TransitionDrawable).StartTransition(150);
            }

            // _list_views is non-null here because MenuClicked is only wired after
            // SetupMultipleButtons has filled it.
            foreach (View view in _list_views)
            {
                // The animation is chosen before _opened flips, so a closed menu plays the open
                // animation.
                view.StartAnimation(_opened ? _close_anim : _open_anim);
            }

            _opened = !_opened;
        }

        /// <summary>
        /// With an item, sets the accessibility description and icon, and attaches a click handler
        /// only when the icon resolves to a drawable; without an item, a click runs fn.
        /// </summary>
        private void SetupSingleButton(View container, int id, ToolbarItem item, System.Action fn = null)
        {
            var button = container.FindViewById<FloatingActionButton>(id);
            if (item != null)
            {
                button.ContentDescription = item.AutomationId;
                if (!string.IsNullOrWhiteSpace(item.Icon))
                {
                    var drawable = ResourceManager.GetDrawable(_context.Resources, item.Icon);

                    if (drawable != null)
                    {
                        button.SetImageDrawable(drawable);
                        button.Click += (s, e) =>
                        {
                            // The command runs only when CanExecute(null) is true; with a null
                            // Command, the tap does nothing.
                            if (item.Command?.CanExecute(null) ?? false)
                            {
                                item.Command?.Execute(null);
                                SetupInterface();
                            }
                        };
                    }
                }
            }
            else
            {
                button.Click += (s, e) =>
                {
                    fn?.Invoke();
                };
            }
        }

        private void SetupMultipleButtons()
        {
            _list_views = _list_views ?? new List<View>();
            // The first menu entry is placed above the main button. Each later entry is placed
            // above the one before, so entries stack upward in list order.
            int anchor_id = Resource.Id.FloatingActionButton;
            // With items A, B and C, A sits above the main button, B above A, and C above B.
            foreach (var item in CurrentActionPage.ActionItems)
            {
                var _new_button_container = _context.LayoutInflater.Inflate(Resource.Layout.NFPFabView, _container, false);
                // Each entry needs its own id, because the next entry's Above rule refers to it.
                _new_button_container.Id = GetUniqueID();
                TextView _new_label = _new_button_container.FindViewById<TextView>(Resource.Id.FloatingActionLabel);
                _new_label.Text = item.Text;
                // Tapping the label runs the command directly and then rebuilds the overlay.
                _new_label.Click += (s, e) =>
                {
                    item.Command?.Execute(null);
                    SetupInterface();
                };

                RelativeLayout.LayoutParams buttonLayout = new RelativeLayout.LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent);
                buttonLayout.AddRule(LayoutRules.AlignParentRight);
                buttonLayout.AddRule(LayoutRules.Above, anchor_id);
                _new_button_container.LayoutParameters = buttonLayout;

                // The entry's own button is found by the FloatingActionButtonContainer id inside
                // the inflated entry view.
                SetupSingleButton(_new_button_container, Resource.Id.FloatingActionButtonContainer, item);

                _container.AddView(_new_button_container);

                _list_views.Add(_new_button_container);

                anchor_id = _new_button_container.Id;
            }
        }

        private void CurrentActionPage_ActionItemsUpdated()
        {
            SetupInterface();
        }

        static int s_id;
        /// <summary>
        /// On API 17 and later this uses the platform generator; otherwise a static counter is
        /// returned and incremented, and it wraps back to 1024 once it reaches 16777215.
        /// </summary>
        internal static int GetUniqueID()
        {
            if (Android.OS.Build.VERSION.SdkInt >= Android.OS.BuildVersionCodes.JellyBeanMr1)
                return View.GenerateViewId();
            
            if (s_id >= 16777215)
                s_id = 1024;
            
            return s_id++;
        }
    }
}
