/*
 * A master-detail shell that closes its menu drawer whenever any Page sends "hide_menu" or any
 * BaseViewModel sends "do_logoff". The view-model constructor chains to the parameterless one so
 * those subscriptions exist first. It then binds the model, builds the menu from its User and
 * starts a navigation stack on the home page.
 */
using Symelix.NFP.App.ViewModels;
using Symelix.NFP.App.Views;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Symelix.NFP.App
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MainPage : MasterDetailPage
    {
        public MainPage()
        {
            InitializeComponent();

            MessagingCenter.Subscribe<Page>(this, "hide_menu", (sender) => 
            {
                IsPresented = false;
            });

            MessagingCenter.Subscribe<BaseViewModel>(this, "do_logoff", (sender) =>
            {
                IsPresented = false;
            });
        }

        public MainPage(MainViewModel view_model) : this()
        {
            ViewModel = view_model;
            BindingContext = ViewModel;
            // Master and Detail are built after BindingContext is set, and the menu receives the
            // user directly rather than through binding.
            Master = new MenuPage(this.ViewModel.User)
            {
                Icon = "ic_menu",
                Title = "NFP"
            };

            Detail = new NavigationPage(new HomePage())
            {
                BarTextColor = Color.White,
                Title = "NFP"
            };

            Title = "Nota Fiscal Paulista";
        }
        public MainViewModel ViewModel { get; set; }
    }
}
