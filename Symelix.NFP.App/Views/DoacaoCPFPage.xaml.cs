using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Symelix.NFP.App.Views
{
    /// <summary>
    /// The automatic donation of the CPF's receipts: the current and next ones, or the panel to
    /// register one.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DoacaoCPFPage : ContentPage
    {
        public DoacaoCPFPage()
        {
            InitializeComponent();
        }

        protected override async void OnAppearing()
        {
            base.OnAppearing();

            // Returning from the charity search keeps the panel being filled.
            if (!ViewModel.IsOrganizationSelected)
                await ViewModel.GetAutomaticDonation();
        }
    }
}
