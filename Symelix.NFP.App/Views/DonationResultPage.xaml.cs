/*
 * Shows a donation result bound to a registration view model, sends a "donate" message when built,
 * and pops navigation back to the root page when the page disappears.
 */
using Symelix.NFP.App.ViewModels;
using Xamarin.Forms;

namespace Symelix.NFP.App.Views
{
    public partial class DonationResultPage : ContentPage
    {
        public DonationResultPage()
        {
            InitializeComponent();
        }

        public DonationResultPage(RegisterDonationViewModel view_model) : this()
        {
            ViewModel = view_model;
            BindingContext = ViewModel;

            // Sent from the constructor, so subscribers are notified as soon as this page is
            // built.
            MessagingCenter.Send<BaseViewModel>(ViewModel, "donate");
        }

        protected override async void OnDisappearing()
        {
            // Popping is skipped when the navigation stack is empty.
            if (Navigation.NavigationStack.Count > 0)
            {
                await Navigation.PopToRootAsync();
            }

            base.OnDisappearing();
        }
    }
}
