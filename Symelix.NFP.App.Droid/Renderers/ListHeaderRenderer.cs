/*
 * Registers ListHeaderRenderer through the assembly-level ExportRenderer attribute as the Android
 * renderer for every StickyHeaderListView. Its native control creation, element-change and
 * property-change overrides pass straight through to ListViewRenderer.
 */
using Android.Runtime;
using Android.Widget;
using Android.Animation;
using Android.Views;
using Android.Views.Animations;
using Android.Views.InputMethods;
using Symelix.NFP.App.Controls;
using V4Widget = AndroidX.SwipeRefreshLayout.Widget;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using AListView = Android.Widget.ListView;
using ListView = Xamarin.Forms.ListView;
using View = Android.Views.View;
using System.ComponentModel;
using Symelix.NFP.App.Droid;
using Android.Content;
using Symelix.NFP.App.Droid.Renderers;
using Android.Graphics;

[assembly: ExportRenderer(typeof(StickyHeaderListView), typeof(ListHeaderRenderer))]
namespace Symelix.NFP.App.Droid.Renderers
{
    /// <summary>
    /// Renderer for StickyHeaderListView. The scroll listener callbacks are empty, and all other
    /// behaviour comes from ListViewRenderer.
    /// </summary>
    public class ListHeaderRenderer : ListViewRenderer, AbsListView.IOnScrollListener
    {
        private V4Widget.SwipeRefreshLayout refreshLayout;
        private TextView _header;
        private bool _grouping_enabled;

        public void OnScroll(AbsListView view, int firstVisibleItem, int visibleItemCount, int totalItemCount)
        {
        }

        /// <summary>
        /// Searches only along the first child at each level. It returns that child if it is a T,
        /// otherwise it recurses into that child, and a non-ViewGroup or an empty group yields
        /// null. For example, in Frame containing [Linear containing [TextView], Button], a search
        /// for TextView finds the TextView, but a search for Button never reaches the Button.
        /// </summary>
        private T FindViewByType<T>(View container) where T : View
        {
            T result = null;

            if (container is ViewGroup cont && cont.ChildCount > 0)
            {
                if (cont.GetChildAt(0) is T control)
                {
                    result = control;
                }
                else
                {
                    result = FindViewByType<T>(cont.GetChildAt(0));
                }
            }

            return result;
        }

        public void OnScrollStateChanged(AbsListView view, [GeneratedEnum] ScrollState scrollState)
        {
        }

        protected override AListView CreateNativeControl()
        {
            return base.CreateNativeControl();
        }

        protected override void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            base.OnElementPropertyChanged(sender, e);
        }

        protected override void OnElementChanged(ElementChangedEventArgs<ListView> e)
        {
            base.OnElementChanged(e);
        }
    }
}
