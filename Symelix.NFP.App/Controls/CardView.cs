using Xamarin.Forms;

namespace Symelix.NFP.App.Controls
{
    /// <summary>
    /// A card: a Frame styled by DefaultFrameStyle.
    /// </summary>
    public class CardView : Frame
    {
    }
}
