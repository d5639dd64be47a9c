using Xamarin.Forms;

namespace Symelix.NFP.App.Controls
{
    /// <summary>
    /// A Picker that also tells which item was chosen.
    /// </summary>
    public class BindablePicker : Picker
    {
        public event System.EventHandler<SelectedItemChangedEventArgs> ItemSelected;

        public BindablePicker()
        {
            SelectedIndexChanged += (s, e) => ItemSelected?.Invoke(this, new SelectedItemChangedEventArgs(SelectedItem, SelectedIndex));
        }
    }
}
