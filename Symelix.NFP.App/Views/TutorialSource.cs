/*
 * Holds one image source string for each tutorial item.
 */
using Xamarin.Forms;

namespace Symelix.NFP.App.Views
{
    public class TutorialSource
    {
        public string ImageSource { get; set; }
    }
}
