/*
 * Renders every Xamarin.Forms TabbedPage and, when the current tab is an ActionPage with action
 * items, adds a floating action-button overlay over it. With one item, the main button runs that
 * item's command. With several items, a row of label plus small button is stacked above the main
 * button for each item, and the main button opens and closes them with transitions and animations.
 * The overlay is torn down and rebuilt on a tab switch, when the page reports updated items, after
 * a command runs, and when the backdrop of an open menu is tapped. OnLayout stretches the overlay
 * over the renderer's full bounds.
 */
using Android.App;
using Android.Content;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;
using Google.Android.Material.FloatingActionButton;
using Android.Views;
using Android.Widget;
using Symelix.NFP.App.Controls;
using System;
using System.Linq;
using Android.Views.Animations;
using System.Collections.Generic;
using Java.Lang;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Xamarin.Forms.Platform.Android.AppCompat;
using Exception = System.Exception;
using Object = Java.Lang.Object;
using View = Android.Views.View;
using RelativeLayout = Android.Widget.RelativeLayout;
using Animation = Android.Views.Animations.Animation;
using System.ComponentModel;
using Symelix.NFP.App.Droid.Renderers;

[assembly: ExportRenderer(typeof(TabbedPage), typeof(CustomTabbedPageRenderer))]
namespace Symelix.NFP.App.Droid.Renderers
{
    public class CustomTabbedPageRenderer : TabbedPageRenderer
    {
        /// <summary>
        /// Overlay root inflated from toolbar_menu. It is null when the current tab is not an
        /// ActionPage.
        /// </summary>
        RelativeLayout _container;
        Activity _context;
        /// <summary>
        /// Item rows created by SetupMultipleButtons and animated together on open and close. It is
        /// null unless the page has more than one item.
        /// </summary>
        List<View> _list_views;
        Animation _open_anim;
        Animation _close_anim;
        /// <summary>
        /// Whether the multi-item menu is open. Every rebuild starts it closed.
        /// </summary>
        bool _opened;
        Controls.ActionPage _action_page;
        private static int s_id;

        public Controls.ActionPage CurrentActionPage => Element.CurrentPage as Controls.ActionPage;

        protected override void OnElementChanged(ElementChangedEventArgs<TabbedPage> e)
        {
            _context = Context as Activity;
            // The animations are loaded on the first element change and reused after that.
            _open_anim = _open_anim ?? AnimationUtils.LoadAnimation(_context, Resource.Animation.open_animation);
            _close_anim = _close_anim ?? AnimationUtils.LoadAnimation(_context, Resource.Animation.close_animation);
            
            base.OnElementChanged(e);
        }

        protected override void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName.Equals("CurrentPage"))
            {
                // The handler moves from the previous action page to the current one, so only the
                // page shown rebuilds the overlay.
                if (_action_page != null)
                    _action_page.ActionItemsUpdated -= CurrentActionPage_ActionItemsUpdated;
                _action_page = CurrentActionPage;
                if (_action_page != null)
                {
                    _action_page.ActionItemsUpdated += CurrentActionPage_ActionItemsUpdated;
                }
                // The rebuild also runs when neither page is an ActionPage, so the previous page's
                // overlay is removed.
                SetupInterface();

            }
            base.OnElementPropertyChanged(sender, e);
        }

        private void CurrentActionPage_ActionItemsUpdated() => SetupInterface();

        protected override void Dispose(bool disposing)
        {
            if (disposing && _action_page != null)
                _action_page.ActionItemsUpdated -= CurrentActionPage_ActionItemsUpdated;
            base.Dispose(disposing);
        }

        /// <summary>
        /// After the tabbed page lays out, the overlay is measured and laid out to exactly the
        /// renderer's bounds so that it covers them.
        /// </summary>
        protected override void OnLayout(bool changed, int l, int t, int r, int b)
        {
            // Any exception from the base layout or from the overlay's measure and layout is
            // caught and dropped.
            try
            {
                base.OnLayout(changed, l, t, r, b);
                int widthSpec = MeasureSpec.MakeMeasureSpec(r - l, MeasureSpecMode.Exactly);
                int heightSpec = MeasureSpec.MakeMeasureSpec(b - t, MeasureSpecMode.Exactly);
                _container?.Measure(widthSpec, heightSpec);
                _container?.Layout(l, t, r, b);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Removes any existing overlay and builds a new one for the current page. With one item,
        /// the main button runs it directly. With several items, each gets a row and the main
        /// button toggles them. With no items, the container is inflated but never added, so
        /// nothing is shown.
        /// </summary>
        private void SetupInterface()
        {
            _opened = false;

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
                // The container is inflated with attachToRoot false and joins the renderer only
                // through the AddView below.
                _container = _context.LayoutInflater.Inflate(Resource.Layout.toolbar_menu, this, false) as RelativeLayout;

                if (CurrentActionPage.ActionItems?.Count == 1)
                {
                    SetupSingleButton(_container, Resource.Id.action_button, CurrentActionPage.ActionItems.FirstOrDefault());
                }


                if (CurrentActionPage.ActionItems?.Count > 1)
                {
                    SetupMultipleButtons();
                    // Passing no item makes the main button call MenuClicked instead of a command.
                    SetupSingleButton(_container, Resource.Id.action_button, null, () => MenuClicked());
                }

                if (CurrentActionPage.ActionItems?.Count > 0)
                {
                    AddView(_container);
                }
            }
        }

        private void MenuClicked()
        {
            var fabButton = _container.FindViewById<FloatingActionButton>(Resource.Id.action_button);
            // The icon cross-fade runs only if the button's drawable is a TransitionDrawable.
            // Otherwise only the backdrop and the rows animate.
            var image_transformation = fabButton?.Drawable as TransitionDrawable;

            if (image_transformation != null)
            {
                image_transformation.CrossFadeEnabled = true;
            }

            if (_opened)
            {
                // Closing reverses both 150 ms transitions. The rows then play the close
                // animation, because _opened is still true at that point.
                image_transformation?.ReverseTransition(150);
                (_container.Background as TransitionDrawable)?.ReverseTransition(150);
            }
            else
            {
                // While the menu is open, tapping the backdrop rebuilds the overlay, which leaves
                // the menu closed without the close animation.
                _container.SetOnClickListener(new ContainerClick(() => SetupInterface()));

                // Unlike the button's drawable, the container background is cast directly, so the
                // background of toolbar_menu must be a TransitionDrawable.
                image_transformation?.StartTransition(150);
                ((TransitionDrawable)_container.Background).StartTransition(150);
            }

            // _list_views is filled only by SetupMultipleButtons, which runs in the same case in
            // which this handler is attached.
            foreach (View list_view in _list_views)
            {
                list_view.StartAnimation(_opened ? _close_anim : _open_anim);
            }

            _opened = !_opened;
        }
        private void SetupSingleButton(View container, int id, ToolbarItem item, Action fn = null)
        {
            var float_button = container.FindViewById<FloatingActionButton>(id);
            if (item != null)
            {
                // The item's AutomationId serves as the button's accessibility description.
                float_button.ContentDescription = item.AutomationId;

                // A click handler is attached only when the icon name resolves to a drawable. An
                // item with no icon, or an unknown one, gives a button that does nothing when
                // tapped.
                if (!string.IsNullOrWhiteSpace(item.Icon))
                {
                    var drawable = ResourceManager.GetDrawable(_context.Resources, item.Icon);
                    if (drawable != null)
                    {
                        float_button.SetImageDrawable(drawable);
                        float_button.Click += (s, e) =>
                        {
                            if (item.Command?.CanExecute(null) == true)
                            {
                                item.Command?.Execute(null);
                                // The rebuild after the command reflects any change in the items
                                // and closes an open menu.
                                SetupInterface();
                            }
                        };
                    }
                }
            }
            else
            {
                float_button.Click += (s, e) => fn?.Invoke();
            }
        }

        private void SetupMultipleButtons()
        {
            _list_views = _list_views ?? new List<View>();

            // Each row is placed above the previous one, starting from the main button. For items
            // A, B and C, A sits above action_button, B above A, and C above B.
            int below_id = Resource.Id.action_button;

            foreach (var item in CurrentActionPage.ActionItems)
            {
                var linear_layout = _context.LayoutInflater.Inflate(Resource.Layout.toolbar_menu_item, _container, false);
                // Each row needs its own ID because the next row refers to it in its Above rule.
                linear_layout.Id = GetUniqueID();

                var texto = linear_layout.FindViewById<TextView>(Resource.Id.textview);
                texto.Text = item.Text;
                // Like the button beside it, the label runs the command only if CanExecute
                // returns true, then rebuilds the interface.
                texto.Click += (s, e) =>
                {
                    if (item.Command?.CanExecute(null) == true)
                    {
                        item.Command.Execute(null);
                        SetupInterface();
                    }
                };

                var lp = new RelativeLayout.LayoutParams(RelativeLayout.LayoutParams.WrapContent, RelativeLayout.LayoutParams.WrapContent);
                lp.AddRule(LayoutRules.AlignParentEnd);
                lp.AddRule(LayoutRules.Above, below_id);

                linear_layout.LayoutParameters = lp;

                SetupSingleButton(linear_layout, Resource.Id.action_button_smaller, item);

                _container.AddView(linear_layout);
                _list_views.Add(linear_layout);

                below_id = linear_layout.Id;
            }
        }

        /// <summary>
        /// Below API 17 a static counter is used. Starting from 0, calls return 0, 1, 2 and so on,
        /// and once the counter reaches 16777215 it restarts at 1024. Later versions let the
        /// platform generate the ID.
        /// </summary>
        internal static int GetUniqueID()
        {
            if (Build.VERSION.SdkInt < BuildVersionCodes.JellyBeanMr1)
            {
                if (s_id >= 16777215)
                {
                    s_id = 1024;
                }
                return s_id++;
            }
            else
                return View.GenerateViewId();
        }

    }
}
