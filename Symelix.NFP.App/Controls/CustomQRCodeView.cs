using ZXing.Net.Mobile.Forms;

namespace Symelix.NFP.App.Controls
{
    /// <summary>
    /// The overlay drawn over the QR code scanner's camera.
    /// </summary>
    public class CustomQRCodeView : ZXingDefaultOverlay
    {
    }
}
