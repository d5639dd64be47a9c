using Symelix.NFP.App.Base;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Symelix.NFP.App.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DoacaoManualChaveAcessoPage : ContentPage
    {
        private bool _check_organization = true;


        public DoacaoManualChaveAcessoPage (string chaveacesso) 
		{
			InitializeComponent ();
            chaveAcesso.Text = chaveacesso;
		}

        protected async override void OnAppearing()
        {
            base.OnAppearing();

            await ViewModel.GetFavorites(false);

            if (_check_organization)
            {
                await ViewModel.LoadOrganization();

                _check_organization = false;
            }

        }

        private void chaveAcesso_TextChanged(object sender, TextChangedEventArgs e)
        {

        }

        private void Button_Clicked(object sender, EventArgs e)
        {
#if RELEASE
            Logger.TrackEvent("Doacao Chave de Acesso");
#endif
        }
    }
}
