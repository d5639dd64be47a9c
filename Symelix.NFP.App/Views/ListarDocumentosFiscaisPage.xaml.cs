/*
 * Sets up a page by handing one filter-icon toolbar item to its base class, then loading the
 * XAML-defined layout.
 */
using Symelix.NFP.App.Controls;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Symelix.NFP.App.Views
{
    public partial class ListarDocumentosFiscaisPage : ActionPage
    {
        public ListarDocumentosFiscaisPage()
        {
            AddItems(new ToolbarItem()
            {
                Icon = "ic_filter.png"
            });

            InitializeComponent();
        }
    }
}
