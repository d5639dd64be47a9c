/*
 * Subclasses ListView without adding members, so it acts as a plain ListView.
 */
using Xamarin.Forms;

namespace Symelix.NFP.App.Controls
{
    public class StickyHeaderListView : ListView
    {
        public StickyHeaderListView()
        {
        }
    }
}
