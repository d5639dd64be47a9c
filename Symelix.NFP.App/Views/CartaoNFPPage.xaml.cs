/*
 * Page that, each time it appears, sets the width, height and margin options of the XAML-declared
 * barCode element and logs a "Cartao NFP" event.
 */
using Symelix.NFP.App.Base;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Symelix.NFP.App.Views
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CartaoNFPPage : ContentPage
	{
		public CartaoNFPPage ()
		{
			InitializeComponent ();
		}

        protected override void OnAppearing()
        {
            base.OnAppearing();

            // These values are reapplied on every appearance, not once after InitializeComponent.
            barCode.BarcodeOptions.Width = 1200;
            barCode.BarcodeOptions.Height = 200;
            barCode.BarcodeOptions.Margin = 10;

            Logger.TrackEvent("Cartao NFP");
        }
	}
}
