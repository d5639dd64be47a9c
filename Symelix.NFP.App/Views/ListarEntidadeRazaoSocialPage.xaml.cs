/*
 * Lets the user pick a philanthropic organization by name, wrapping the donation view model in a
 * search view model. Focusing an entry opens a modal municipality or organization list instead of
 * typing, and the page pops itself once the parent has an organization. The shared _item_selected
 * flag keeps that pop from running twice across OnAppearing and item selection. Reaching the last
 * list item loads more results.
 */
using System.Linq;
using Symelix.NFP.App.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Symelix.NFP.App.Views
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class ListarEntidadeRazaoSocialPage : ContentPage
	{
		public ListarEntidadeRazaoSocialPage()
		{
			InitializeComponent();
		}

		public ListarEntidadeRazaoSocialPage(RegisterDonationViewModel view_model) : this()
		{
			ViewModel = new SearchPhilanthropicOrganizationViewModel(view_model);
			BindingContext = ViewModel;
		}

		public SearchPhilanthropicOrganizationViewModel ViewModel { get; private set; }

		async void entry_Focused(object sender, FocusEventArgs e)
		{
			(sender as View)?.Unfocus();

			// Re-arms the single pop, so a choice made in the modal list closes this page on
			// return.
			_item_selected = false;

			// Only the placeholder text tells the entries apart; any other entry opens the
			// organization list.
			if (sender is Entry && (sender as Entry).Placeholder.Equals("Município"))
			{
				ViewModel.SearchType = SearchTypeEnum.Municipio;
				await Navigation.PushModalAsync(new ListarMunicipiosPage(ViewModel));
			}
			else
			{
				await Navigation.PushModalAsync(new ListarEntidadesPage(ViewModel));
			}
		}

		bool _item_selected;

		protected override void OnAppearing()
		{
			base.OnAppearing();

			// Undoes the Municipio search type set before the municipality list opened.
			ViewModel.SearchType = SearchTypeEnum.RazaoSocial;

			if (ViewModel.ParentViewModel.IsOrganizationSelected && _item_selected.Equals(false))
			{
				_item_selected = true;

				if (Navigation.NavigationStack?.Count > 0)
				{
					Navigation.PopAsync();
				}
			}
		}

		void lstEntidades_ItemSelected(object sender, SelectedItemChangedEventArgs e)
		{
			if (ViewModel.SelectedOrganization != null && _item_selected.Equals(false))
			{
				if (Navigation.NavigationStack?.Count > 0)
				{
					Navigation.PopAsync();
				}

				_item_selected = true;
			}
		}

		async void lstEntidades_ItemAppearing(object sender, ItemVisibilityEventArgs e)
		{
			// Reaching the current last item is the paging trigger.
			if (e.Item == ViewModel.List.LastOrDefault())
			{
				await ViewModel.LoadMore();
			}
		}
	}
}
