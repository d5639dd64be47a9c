/*
 * Shows an example image in a Xamarin.Forms page; the string constructor picks which image file to
 * load.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Symelix.NFP.App.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ExemploDocumentoPage : ContentPage
    {
        public ExemploDocumentoPage()
        {
            InitializeComponent();
        }

        public ExemploDocumentoPage(string tipoDocumento)
        {
            InitializeComponent();
            // Converts implicitly to a file image source, so "abc" loads "abc.png", and null
            // yields ".png".
            image.Source = tipoDocumento + ".png";
        }
    }
}
