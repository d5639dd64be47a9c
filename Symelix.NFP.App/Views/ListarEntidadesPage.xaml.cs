/*
 * Shows a search bar and result list for the view model's organization search, binding the bar to
 * the name or CNPJ depending on search type. Closing the modal follows a selection or tap, and
 * reaching the last item asks the view model for more.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Symelix.NFP.App.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Symelix.NFP.App.Views
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class ListarEntidadesPage : ContentPage
	{
		public SearchPhilanthropicOrganizationViewModel ViewModel { get; private set; }

		public ListarEntidadesPage()
		{
			InitializeComponent();
		}

		public ListarEntidadesPage(SearchPhilanthropicOrganizationViewModel view_model) : this()
		{
			ViewModel = view_model;
			BindingContext = ViewModel;
		}

		protected override void OnAppearing()
		{
			// ViewModel must be set here, so the page needs the constructor that takes a view
			// model.
			base.OnAppearing();

			switch (ViewModel.SearchType)
			{
				case SearchTypeEnum.RazaoSocial:
					searchBar.Placeholder = "Nome";
					searchBar.SetBinding(Entry.TextProperty, nameof(ViewModel.Name));
					break;
				case SearchTypeEnum.CNPJ:
					searchBar.Placeholder = "CNPJ";
					searchBar.SetBinding(Entry.TextProperty, nameof(ViewModel.CNPJ));
					// Only CNPJ searches switch to a numeric keyboard.
					searchBar.Keyboard = Keyboard.Numeric;
					break;
			}

			searchBar.Focus();
		}

		private void lstEntidades_ItemSelected(object sender, SelectedItemChangedEventArgs e)
		{
			if (ViewModel.SelectedOrganization != null)
			{
				CloseWindow();
			}
		}

		private void TapGestureRecognizer_Tapped(object sender, EventArgs e)
		{
			CloseWindow();
		}

		private async void CloseWindow()
		{
			// Pops only when a modal exists, so a non-modal page stays open.
			if (Navigation.ModalStack?.Count > 0)
			{
				await Navigation.PopModalAsync();
			}
		}

		private async void lstEntidades_ItemAppearing(object sender, ItemVisibilityEventArgs e)
		{
			// An empty list yields null, matching no shown item, so no load starts.
			if (e.Item == ViewModel.List.LastOrDefault())
			{
				await ViewModel.LoadMore();
			}
		}
	}
}
