/*
 * Lets the user search for an organization on behalf of a donation view model and close once one
 * is chosen. The donation constructor wraps that model in a search view model, binds it and loads
 * areas. Tapping the entry opens a modal city list that shares the same search view model. Each
 * time this page reappears the search type is reset, and the page pops itself once the parent
 * records a selection.
 */
using Symelix.NFP.App.ViewModels;
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Symelix.NFP.App.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ListarEntidadeFiltrosPage : ContentPage
    {
        public SearchPhilanthropicOrganizationViewModel ViewModel { get; private set; }
        public ListarEntidadeFiltrosPage()
        {
            InitializeComponent();
            Title = "Indústria";
        }

        /// <summary>
        /// The parameterless constructor runs first for InitializeComponent and the title; the
        /// parent model is then kept so a chosen organization is reported back to it.
        /// </summary>
        public ListarEntidadeFiltrosPage(RegisterDonationViewModel view_model) : this()
        {
            ViewModel = new SearchPhilanthropicOrganizationViewModel(view_model);
            BindingContext = ViewModel;
            ViewModel?.LoadAreas();
        }

        async void entry_Focused(object sender, FocusEventArgs e)
        {
            (sender as View)?.Unfocus();
            // The entry only acts as a trigger: it drops focus and hands the shared view model to
            // the city page.
            ViewModel.SearchType = SearchTypeEnum.Municipio;
            await Navigation.PushModalAsync(new ListarMunicipiosPage(ViewModel));
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // The city picker is pushed modally with SearchType set to Municipio, so returning here
            // switches the search back to organization names.
            ViewModel.SearchType = SearchTypeEnum.RazaoSocial;
            // When a selection was made while another page was on top, this page also leaves the
            // stack.
            if (ViewModel.ParentViewModel.IsOrganizationSelected)
                Navigation.PopAsync();
        }
        async void lstEntidades_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            if (ViewModel.SelectedOrganization != null)
                await Navigation.PopAsync();
        }

        private async void lstEntidades_ItemAppearing(object sender, ItemVisibilityEventArgs e)
        {
            // Paging request: the next batch loads only when the final item scrolls into view.
            if (e.Item == ViewModel.List.LastOrDefault())
                await ViewModel.LoadMore();
        }
    }
}
