using Xamarin.Forms;

namespace Symelix.NFP.App.Controls
{
    /// <summary>
    /// A DatePicker whose font size the Android renderer applies.
    /// </summary>
    public class CustomDatePicker : DatePicker
    {
    }
}
