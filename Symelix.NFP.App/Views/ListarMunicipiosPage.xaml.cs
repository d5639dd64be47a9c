/*
 * Shows a modal city list bound to a view model built from a search view model, focuses the search
 * bar on appearing, and closes itself on item selection or tap.
 */
using System;
using System.Threading.Tasks;
using Symelix.NFP.App.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Symelix.NFP.App.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ListarMunicipiosPage : ContentPage
    {
        public ListarMunicipiosPage()
        {
            InitializeComponent();
        }
        /// <summary>
        /// The chained this() runs InitializeComponent first, so the XAML controls exist before the
        /// binding context is set.
        /// </summary>
        public ListarMunicipiosPage(SearchPhilanthropicOrganizationViewModel view_model) : this()
        {
            ViewModel = new ListCityViewModel(view_model);
            BindingContext = ViewModel;
        }

        public ListCityViewModel ViewModel { get; private set; }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            searchBar?.Focus();
        }

        /// <summary>
        /// The selected item is not read here; any selection change closes the page.
        /// </summary>
        async void lstCities_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            await CloseWindow();
        }

        async void TapGestureRecognizer_Tapped(object sender, EventArgs e)
        {
            await CloseWindow();
        }

        async Task CloseWindow()
        {
            // The page must have been pushed modally for this pop to remove it.
            await Navigation.PopModalAsync();
        }
    }
}
