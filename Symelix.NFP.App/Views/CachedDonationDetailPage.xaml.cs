using Symelix.NFP.App.ViewModels;
using Xamarin.Forms;

namespace Symelix.NFP.App.Views
{
	/// <summary>
	/// Página que exibe um cupom fiscal selecionado da lista de cupons pendentes (salvos localmente).
	/// </summary>
	public partial class CachedDonationDetailPage : ContentPage
	{
		/// <summary>
		/// Inicializa a página e carrega suas informações.
		/// </summary>
		public CachedDonationDetailPage ()
		{
			InitializeComponent ();
		}

		/// <summary>
		/// The parameterless constructor must run first so InitializeComponent creates the
		/// ViewModel binding context before it is loaded.
		/// </summary>
		public CachedDonationDetailPage(long codigoDoacao) : this()
		{
			// Results show once IsBusy turns false, through the page's data triggers.
			ViewModel.GetCachedByID(codigoDoacao);
		}
	}
}
