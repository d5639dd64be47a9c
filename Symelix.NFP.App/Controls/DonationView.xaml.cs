/*
 * Code-behind for a Xamarin.Forms content view whose layout is built from compiled XAML at
 * construction.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Symelix.NFP.App.Controls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DonationView : ContentView
    {
        public DonationView()
        {
            // Builds the XAML-declared children, so it must run before any code uses them.
            InitializeComponent();
        }
    }
}
