/*
 * Presents a page bound to a donation view model passed in by the caller; each appearance sets the
 * model's favorites-loading flag, and an item tap navigates back once the model holds a selected
 * organization.
 */
using System;
using Symelix.NFP.App.ViewModels;
using Symelix.NFP.Entity.Portable;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Symelix.NFP.App.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ListarEntidadesFavoritasPage : ContentPage
    {
        public ListarEntidadesFavoritasPage ()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Chaining to the parameterless constructor builds the XAML before the binding context is
        /// assigned.
        /// </summary>
        public ListarEntidadesFavoritasPage(RegisterDonationViewModel view_model) : this()
        {
            ViewModel = view_model;
            BindingContext = ViewModel;
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // Runs on every appearance, not just the first.
            ViewModel.LoadingFavorites = true;
        }

        public RegisterDonationViewModel ViewModel { get; private set; }

        async void lstEntidades_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            // A tap pops the page only when a selection already exists, so the caller receives it
            // through the shared view model.
            if (ViewModel.SelectedOrganization != null)
            {
                await Navigation.PopAsync();
            }
        }

    }
}
