/*
 * Code-behind for a Xamarin.Forms page whose XAML bindings read from the DocumentListViewModel
 * handed to its constructor.
 */
using Symelix.NFP.App.ViewModels;
using Symelix.NFP.App.Base;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Symelix.NFP.App.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FiltroAtividadesPage : ContentPage
    {
        public FiltroAtividadesPage()
        {
            // This constructor leaves ViewModel null and BindingContext unset, so XAML bindings
            // have no source.
            InitializeComponent();
        }

        public FiltroAtividadesPage(DocumentListViewModel view_model)
        {
            InitializeComponent();
            ViewModel = view_model;
            // Setting BindingContext after InitializeComponent makes the already-built XAML
            // bindings resolve against this view model.
            BindingContext = ViewModel;
            Title = "Filtro de Atividades";
        }

        public DocumentListViewModel ViewModel
        {
            get;
            private set;
        }
    }
}
