/*
 * Backs a Xamarin.Forms page where a donation receipt is entered by hand, using a
 * RegisterDonationViewModel created in the constructor as its binding context. As the user types,
 * the amount and CNPJ entries are converted into view-model values, and the Completed and
 * DateSelected handlers move focus from CNPJ to number to date to amount. Favorites load on every
 * appearance, but organization data loads once per page instance.
 */
using System;
using Symelix.NFP.App.ViewModels;
using Symelix.NFP.App.Base;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Symelix.NFP.App.Behaviors;

namespace Symelix.NFP.App.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DadosCupomManualPage : ContentPage
    {
        public RegisterDonationViewModel ViewModel { get; private set; }

        /// <summary>
        /// "Nota Fiscal" sets a document-number placeholder; any other type uses "COO".
        /// </summary>
        public DadosCupomManualPage(string tipo) : this()
        {
            ViewModel.TipoCupom = tipo;
            if (ViewModel.TipoCupom == "Nota Fiscal")
            {
                numeroNota.Placeholder = "Número do Documento";
            }
            else
            {
                numeroNota.Placeholder = "COO";
            }
        }

        /// <summary>
        /// Cleared after the first OnAppearing, so LoadOrganization does not repeat on later
        /// appearances.
        /// </summary>
        private bool _check_organization = true;
        public DadosCupomManualPage()
        {
            InitializeComponent();

            ViewModel = new RegisterDonationViewModel();
            ViewModel.DataNota = DateTime.Today;
            BindingContext = ViewModel;
            Title = "Digitar Dados da Doação";
        }

        protected override async void OnAppearing()
        {
            base.OnAppearing();
            await ViewModel.GetFavorites(false);
            if (_check_organization)
            {
                await ViewModel.LoadOrganization();
                _check_organization = false;
            }
        }

        private void Valor_TextChanged(object sender, TextChangedEventArgs e)
        {
            decimal v = 0;
            // Separators are removed and the digits read as cents: "12,34" becomes 1234, then
            // 12.34. Unparsable text leaves v at 0.
            var s = e.NewTextValue.Replace(".", string.Empty).Replace(",", string.Empty);
            s = string.IsNullOrWhiteSpace(s) ? "0" : s;
            decimal.TryParse(s, out v);
            ViewModel.ValorNota = v / 100;
        }

        /// <summary>
        /// Passes true where OnAppearing passes false.
        /// </summary>
        public async void ReloadList()
        {
            await ViewModel.GetFavorites(true);
        }

        private void Entry_Completed(object sender, EventArgs e)
        {
            if (sender == cnpj)
            {
                numeroNota.Focus();
            }

            if (sender == numeroNota)
            {
                dataEmissao.Focus();
            }
        }

        private void CustomDatePicker_DateSelected(object sender, DateChangedEventArgs e)
        {
            valor.Focus();
        }

        private void cnpj_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Detached so that writing the masked CNPJ back into the entry cannot re-enter this
            // handler.
            cnpj.TextChanged -= cnpj_TextChanged;
            try
            {
                string cnpjDigits = e.NewTextValue.Replace(".", string.Empty).Replace("/", string.Empty).Replace("-", string.Empty);
                UInt64 cnpjValue = Convert.ToUInt64(cnpjDigits);
                // Digits beyond 14 are dropped. For example, 12345678000195 is formatted as
                // "12.345.678/0001-95".
                if (cnpjValue.ToString().Length > 14)
                {
                    cnpjValue = Convert.ToUInt64(cnpjDigits.Substring(0, 14));
                }
                //Adicionando mascara ao CNPJ
                ViewModel.CNPJEstabelecimento = cnpjValue.ToString(@"00\.000\.000\/0000\-00");
            }
            catch (Exception ex)
            {
                // Empty or non-numeric text makes Convert throw, so the CNPJ property keeps its
                // previous value.
                Logger.WriteException(ex, "cnpj_TextChanged");
            }
            // Validity is copied even when conversion failed.
            ViewModel.IsCNPJEstabelecimentoValid = cnpjValidator.IsValid;
            cnpj.TextChanged += cnpj_TextChanged;
        }

        private void Button_Clicked(object sender, EventArgs e)
        {
            Logger.TrackEvent("Doacao Manual");
        }
    }
}
