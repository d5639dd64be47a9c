/*
 * Opens a QR-code scanner page for donations. The page only opens when the user holds the donation
 * permission. The first non-blank scan closes the scanner and hands the text to the donation view
 * model. Scan callbacks share the static reading flag, which lets only one result through per
 * opening.
 */
using Symelix.NFP.App.Controls;
using Symelix.NFP.App.ViewModels;
using Symelix.NFP.Entity.Portable;
using System.Collections.Generic;
using System.Threading.Tasks;
using Xamarin.Forms;
using ZXing;
using ZXing.Mobile;
using ZXing.Net.Mobile.Forms;

namespace Symelix.NFP.App.Helpers
{
    public static class ScannerHelper
    {
        /// <summary>
        /// Gate shared by all scanner openings; Open resets it before subscribing to results.
        /// </summary>
        private static bool _reading = true;

        public static async Task Open(Page page)
        {
            using (var doacao_view_model = new DonationListViewModel())
            {
                // Without the donation permission, the method returns before any scanner page is
                // created.
                if (!await doacao_view_model.HasPermission(AutorizacaoEnum.EfetuarDoacao))
                    return;

                var options = new MobileBarcodeScanningOptions
                {
                    PossibleFormats = new List<BarcodeFormat> { BarcodeFormat.QR_CODE },
                    TryHarder = true
                };

                var scanPage = new ZXingScannerPage(options, new CustomQRCodeView());

                _reading = true;
                // The scanner can raise results repeatedly; the flag check and clear let only the
                // first one through.
                scanPage.OnScanResult += r =>
                {
                    if (!_reading)
                        return;

                    _reading = false;

                    // UI work is marshalled to the main thread because navigation and alerts must
                    // run there.
                    Device.BeginInvokeOnMainThread(async () =>
                    {
                        if (r != null && !string.IsNullOrWhiteSpace(r.Text))
                        {
                            // The scanner page is popped before the QR data is processed.
                            await page.Navigation.PopAsync();

                            await doacao_view_model.ReadQRCodeData(r.Text);
                        }
                        else
                        {
                            await page.DisplayAlert("Documento com QR Code",
                                "Não foi possível ler o QR Code",
                                "Cancelar");
                        }
                    });
                };

                await page.Navigation.PushAsync(scanPage);
            }
        }
    }
}
