/*
 * Adapts a delegate to Android's click listener interface: OnClick invokes the stored action and
 * does nothing when that action is null.
 */
using Android.App;
using Android.Runtime;
using Android.Views;

namespace Symelix.NFP.App.Droid.Renderers
{
    /// <summary>
    /// https://forums.xamarin.com/discussion/36288/there-is-no-java-virtual-table-for-the-c-class-or-method
    /// </summary>
    public class ContainerClick : Activity, View.IOnClickListener
    {
        private System.Action _action;

        public ContainerClick(System.Action action)
        {
            _action = action;
        }

        public void OnClick(View v)
        {
            _action?.Invoke();
        }
    }
}
