/*
 * Shows one donation, starting empty, from a donation code that the view model loads, or from a
 * view model that is already loaded.
 */
using Symelix.NFP.App.Base;
using Symelix.NFP.App.ViewModels;
using Xamarin.Forms;

namespace Symelix.NFP.App.Views
{
    public partial class DonationDetailPage : ContentPage
    {
        public DonationDetailPage() => InitializeComponent();

        public DonationDetailPage(long codigoDoacao)
        {
            InitializeComponent();
            ViewModel.GetByID(codigoDoacao);
        }

        /// <summary>
        /// Shows a donation whose view model is already loaded.
        /// </summary>
        public DonationDetailPage(DonationViewModel view_model)
        {
            InitializeComponent();
            // Assigned before BindingContext so that the page's bindings resolve against the
            // passed view model.
            ViewModel = view_model;
            BindingContext = ViewModel;
        }
    }
}
