/*
 * Lets the user pick a philanthropic organization by CNPJ for a donation being registered.
 * Focusing the entry opens a modal list that shares this page's view model. The page pops itself
 * once, either when it reappears with an organization already chosen on the parent view model or
 * when a list item is selected. Scrolling to the last item loads more results.
 */
using Symelix.NFP.App.ViewModels;
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;

namespace Symelix.NFP.App.Views
{
    public partial class ListarEntidadeCNPJPage : ContentPage
    {
        public SearchPhilanthropicOrganizationViewModel ViewModel { get; private set; }

        public ListarEntidadeCNPJPage()
        {
            InitializeComponent();

            Title = "CNPJ";
        }

        public ListarEntidadeCNPJPage(RegisterDonationViewModel view_model) : this()
        {
            ViewModel = new SearchPhilanthropicOrganizationViewModel(view_model);

            BindingContext = ViewModel;
        }

        /// <summary>
        /// Unfocusing keeps the entry from staying active behind the modal. Clearing the flag lets
        /// the next selection pop this page again.
        /// </summary>
        private async void entry_Focused(object sender, FocusEventArgs e)
        {
            (sender as View)?.Unfocus();

            _item_selected = false;

            await Navigation.PushModalAsync(new ListarEntidadesPage(ViewModel));
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            ViewModel.SearchType = SearchTypeEnum.CNPJ;

            if (ViewModel.ParentViewModel.IsOrganizationSelected && !_item_selected)
            {
                _item_selected = true;

                if (Navigation.NavigationStack?.Count > 0)
                {
                    Navigation.PopAsync();
                }
            }
        }

        private void lstEntidades_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            if (ViewModel.SelectedOrganization != null && !_item_selected)
            {
                if (Navigation.NavigationStack?.Count > 0)
                {
                    Navigation.PopAsync();
                }

                _item_selected = true;
            }
        }

        private async void lstEntidades_ItemAppearing(object sender, ItemVisibilityEventArgs e)
        {
            // Reaching the last loaded item triggers the next page of results.
            if (e.Item == ViewModel.List.LastOrDefault())
            {
                await ViewModel.LoadMore();
            }
        }

        /// <summary>
        /// Becomes true once this page has popped for the current selection, so OnAppearing and
        /// ItemSelected don't pop it twice.
        /// </summary>
        bool _item_selected;
    }
}
