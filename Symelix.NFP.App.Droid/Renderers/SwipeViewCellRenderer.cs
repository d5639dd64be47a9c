using Android.Content;
using Android.Views;
using Android.Widget;
using System;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using View = Android.Views.View;

namespace Symelix.NFP.App.Droid.Renderers
{
    /// <summary>
    /// Drags the cell content sideways and reveals action views inserted beside it. A drag of more
    /// than 100 px runs the first action on that side.
    /// </summary>
    public class SwipeViewCellRenderer : ViewCellRenderer
    {

        protected override global::Android.Views.View GetCellCore(Cell item, global::Android.Views.View convertView, ViewGroup parent, Context context)
        {
            var view = base.GetCellCore(item, convertView, parent, context);
            
            // Touch drives the drag. Attaching to the window inserts the action views into the
            // parent. A recycled view already has the handlers, so they are removed first.
            view.Touch -= Cell_Touch;
            view.ViewAttachedToWindow -= Cell_ViewAttachedToWindow;
            view.Touch += Cell_Touch;
            view.ViewAttachedToWindow += Cell_ViewAttachedToWindow;

            return view;
        }

        public View RightActionView
        {
            get;
            set;
        } = null;

        public View LeftActionView
        {
            get;
            set;
        } = null;

        public View Parent
        {
            get;
            set;
        } = null;

        public float EndX
        {
            get;
            set;
        } = 0;

        public float StartX
        {
            get;
            set;
        } = 0;

        // Set once a drag has run its action, so the rest of that drag does not run it again.
        bool _executed;

        /// <summary>
        /// deltaX uses the StartX from the previous Down. For example, Down at x=200 and Move at
        /// x=80 give deltaX -120, past the threshold, so the left action runs, once per drag. A
        /// Move at x=150 gives -50, which only shifts the views.
        /// </summary>
        public void OnTouch(View v, MotionEvent e)
        {
            EndX = e.GetX();
            var deltaX = EndX - StartX;

            switch (e.Action)
            {
                case MotionEventActions.Down:
                    StartX = e.GetX();
                    EndX = 0;
                    _executed = false;
                    break;

                case MotionEventActions.Move:
                    v.Left = (int)deltaX;

                    if (global::System.Math.Abs(deltaX) > 100)
                    {
                        if (!_executed)
                            ExecuteActions(deltaX);
                        _executed = true;
                    }
                    else
                    {
                        MoveViews(deltaX, v);
                    }
                    break;

                case MotionEventActions.Up:
                case MotionEventActions.Cancel:
                    // Up or Cancel snaps the content back and hides both action views.
                    StartX = EndX = 0;

                    v.Left = RightActionView.Right = 0;
                    LeftActionView.Left = v.Width;

                    break;
            }
        }

        /// <summary>
        /// A negative delta runs the first LeftActions command and pulls LeftActionView to 0.
        /// Otherwise the first RightActions command runs and RightActionView stretches to the
        /// parent width.
        /// </summary>
        public void ExecuteActions(float deltaX)
        {
            var item = Cell as Controls.SwipeCell;
            if (deltaX < 0)
            {
                var action = item?.LeftActions?.FirstOrDefault();
                action?.Command?.Execute(action?.CommandParameter);

                LeftActionView.Left = 0;
            }
            else
            {
                var action = item?.RightActions?.FirstOrDefault();
                action?.Command?.Execute(action?.CommandParameter);

                RightActionView.Right = Parent.Width;
            }
        }

        /// <summary>
        /// With parent and view width 1080 and deltaX -50, Left = min(1080, 1030) - 50 = 980. With
        /// deltaX 60, Right = 60.
        /// </summary>
        public void MoveViews(float deltaX, View view)
        {
            if (deltaX < 0)
            {
                LeftActionView.Left = (int)global::System.Math.Min(Parent.Width, (view.Width + deltaX)) + (int)deltaX;
            }
            else if (deltaX > 0)
            {
                RightActionView.Right = (int)global::System.Math.Min(Parent.Width, deltaX);
            }
            else
            {
                LeftActionView.Left = RightActionView.Right = 0;
            }
        }

        private void Cell_Touch(object sender, View.TouchEventArgs e)
        {
            // The touched view is the cell container, and its first child is the part that moves.
            View view = (sender as ViewGroup).GetChildAt(0);
            OnTouch(view, e.Event);
        }

        /// <summary>
        /// This applies only when the parent is a LinearLayout. The parent is forced horizontal,
        /// and the left and then right action views are appended after the cell, once: a view
        /// attached again to the same parent keeps them.
        /// </summary>
        private void Cell_ViewAttachedToWindow(object sender, View.ViewAttachedToWindowEventArgs e)
        {
            if (e.AttachedView.Parent is LinearLayout viewGroup && LeftActionView?.Parent != viewGroup)
            {
                Parent = viewGroup;
                viewGroup.Orientation = Orientation.Horizontal;

                using (LayoutInflater linf = LayoutInflater.FromContext(viewGroup.Context))
                {
                    LeftActionView = linf.Inflate(Resource.Layout.list_view_swipe_item_left, viewGroup, false);
                    viewGroup.AddView(LeftActionView);

                    RightActionView = linf.Inflate(Resource.Layout.list_view_swipe_item_right, viewGroup, false);
                    viewGroup.AddView(RightActionView);
                }
            }
        }
    }
}
