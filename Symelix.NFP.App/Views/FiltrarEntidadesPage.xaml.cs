/*
 * Builds a tabbed page for choosing an entity from four list pages (favourites, name, area and
 * CNPJ), all given the same RegisterDonationViewModel. Tabs are added only on iOS, with icons, and
 * on Android, with titles only. The page opens on the name list when the view model says
 * favourites are hidden.
 */
using Symelix.NFP.App.Controls;
using Symelix.NFP.App.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Symelix.NFP.App.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FiltrarEntidadesPage : SegmentedPage
    {
        public FiltrarEntidadesPage()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Chains to the parameterless constructor so InitializeComponent runs before any tab is
        /// added.
        /// </summary>
        public FiltrarEntidadesPage(RegisterDonationViewModel view_model)
            : this()
        {
            // Assigned first because each tab below is constructed from this property.
            RegisterViewModel = view_model;

            // Any other runtime platform matches no case, so no tabs are added here.
            switch (Device.RuntimePlatform)
            {
                case Device.iOS:
                    this.Children.Add(new ListarEntidadesFavoritasPage(this.RegisterViewModel)
                    {
                        Title = "Favoritas",
                        Icon = "ic_star"
                    });
                    this.Children.Add(new ListarEntidadeRazaoSocialPage(this.RegisterViewModel)
                    {
                        Title = "Nome",
                        Icon = "ic_font"
                    });
                    this.Children.Add(new ListarEntidadeFiltrosPage(this.RegisterViewModel)
				    {
                        Title = "Área",
                        Icon = "ic_accessibility"
                    });
                    this.Children.Add(new ListarEntidadeCNPJPage(this.RegisterViewModel)
                    {
                        Title = "CNPJ",
                        Icon = "ic_business"
                    });
                    break;
                case Device.Android:
                    this.Children.Add(new ListarEntidadesFavoritasPage(this.RegisterViewModel)
                    {
                        Title = "Favoritas"
                    });
                    this.Children.Add(new ListarEntidadeRazaoSocialPage(this.RegisterViewModel)
                    {
                        Title = "Nome"
                    });
                    this.Children.Add(new ListarEntidadeFiltrosPage(this.RegisterViewModel)
				    {
                        Title = "Área"
                    });
                    this.Children.Add(new ListarEntidadeCNPJPage(this.RegisterViewModel)
                    {
                        Title = "CNPJ"
                    });
                    break;
            }

            // The null-conditional makes a null view model compare as not false, so the page keeps
            // its first tab; only an explicit false switches it.
            if (this.RegisterViewModel?.ShowFavoritesList == false)
            {
                // Index 1 is the name tab, since favourites is added first on both platforms.
                SelectedItem = Children[1];
            }
        }

        public RegisterDonationViewModel RegisterViewModel { get; set; }
    }
}
