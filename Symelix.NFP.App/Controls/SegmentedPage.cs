/*
 * Subclasses TabbedPage without adding members, so it behaves like one.
 */
using Xamarin.Forms;

namespace Symelix.NFP.App.Controls
{
    public class SegmentedPage : TabbedPage
    {
        public SegmentedPage()
        {
            
        }
    }
}
