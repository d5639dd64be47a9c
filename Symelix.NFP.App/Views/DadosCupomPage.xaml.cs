/*
 * Each time the page appears, it hands the scanned data stored by the constructor to
 * ViewModel.FromQRCodeData and reloads favorites, but loads the organization only on the first
 * appearance.
 */
using Symelix.NFP.App.Base;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Symelix.NFP.App.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DadosCupomPage : ContentPage
    {
        string _data = string.Empty;

        /// <summary>
        /// Cleared after the first LoadOrganization, so later appearances skip that call.
        /// </summary>
        bool _check_organization = true;

        public DadosCupomPage()
        {
            InitializeComponent();
            Title = "Resultado Leitura";
        }
        protected override async void OnAppearing()
        {
            base.OnAppearing();

            await ViewModel.FromQRCodeData(_data);
            await ViewModel.GetFavorites(false);

            if(_check_organization)
            {
                await ViewModel.LoadOrganization();
                _check_organization = false;
            }
        }

        /// <summary>
        /// Chains to the parameterless constructor first, so InitializeComponent runs before the
        /// icon labels are set.
        /// </summary>
        public DadosCupomPage(string data) : this()
        {
            iconeQRCode.Text = FontAwesomeIcons.FaQrcode;
            iconeCamera.Text = FontAwesomeIcons.FaCameraRetro;
            _data = data;
        }

        /// <summary>
        /// Calls GetFavorites with true, where OnAppearing passes false.
        /// </summary>
        public async void ReloadList()
        {
            await ViewModel.GetFavorites(true);
        }

        private void Button_Clicked(object sender, System.EventArgs e)
        {
            Logger.TrackEvent("Doacao QRCode");
        }
    }
}
