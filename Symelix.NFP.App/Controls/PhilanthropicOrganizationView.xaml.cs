using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Symelix.NFP.App.Controls
{
    /// <summary>
    /// One charity: name, CNPJ and city, with its favourite star.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PhilanthropicOrganizationView : ContentView
    {
        public PhilanthropicOrganizationView()
        {
            InitializeComponent();
        }
    }
}
