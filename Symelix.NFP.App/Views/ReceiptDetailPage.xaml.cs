/*
 * Code-behind for a receipt detail page that loads its XAML and, when given a document id, passes
 * it to the view model.
 */
using Symelix.NFP.App.Base;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Symelix.NFP.App.Views
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class ReceiptDetailPage : ContentPage
	{
		public ReceiptDetailPage()
		{
			InitializeComponent();
		}
        public ReceiptDetailPage(long idDocumento)
        {
            InitializeComponent();
            // Runs only after InitializeComponent has loaded the page's XAML.
            ViewModel.GetByID(idDocumento);
        }


    }
}
