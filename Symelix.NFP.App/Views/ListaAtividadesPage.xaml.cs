/*
 * Xamarin.Forms page that shows the activity history and ties its toolbar actions to its view
 * model. Every constructor runs the parameterless one first, which subscribes the view model and
 * builds the QR-scan, manual-entry and filter items. The other two constructors then preset the
 * month, year and sector filters from a date or a spending summary. Each appearance sends a
 * "donate" message, and the list is only reloaded on first load or after the filters have been
 * flagged as changed.
 */
namespace Symelix.NFP.App.Views {
    using System;
    using System.Globalization;
    using Symelix.NFP.App.Controls;
    using Symelix.NFP.App.Helpers;
    using Symelix.NFP.App.ViewModels;
    using Xamarin.Forms;
    using Xamarin.Forms.Xaml;
    
    
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ListaAtividadesPage : ActionPage {
        
        public ListaAtividadesPage() {
            InitializeComponent();
            Title = "Histórico";
            // Runs once per page instance, because every constructor chains to this one.
            ViewModel.Subscribe();
            if (Device.RuntimePlatform == Device.iOS)
                Icon = "ic_favorite";

            ToolbarItem qrCodeItem = new ToolbarItem {
                Icon = "qrcode_icon.png",
                Text = "Leitura de QR Code",
                AutomationId = "DoacaoPorQRCode"
            };
            ToolbarItem manualItem = new ToolbarItem {
                Icon = Device.RuntimePlatform == Device.iOS ? "ic_mode_edit.png" : "ic_mode_edit_black_24dp.png",
                Text = "Digitação de dados",
                AutomationId = "DoacaoManual"
            };
            MainFloatingButtonIcon = "ic_add_black_24dp.png";
            qrCodeItem.Command = new Command(async () => await ScannerHelper.Open(this));
            manualItem.Command = ViewModel.EnterDataManuallyCommand;
            // The QR and manual-entry items go through AddItems, while the filter item below is
            // added straight to ToolbarItems.
            AddItems(new ToolbarItem[] { qrCodeItem, manualItem });

            ToolbarItem filterItem = new ToolbarItem {
                Icon = "ic_filter.png",
                Text = "Filtros",
                AutomationId = "Filtros"
            };
            // The filter page gets this same view model instance, not a copy of the filters.
            filterItem.Command = new Command(async () => await Navigation.PushAsync(new FiltroAtividadesPage(ViewModel)));
            ToolbarItems.Add(filterItem);
        }

        public ListaAtividadesPage(DateTime periodo) : this() {
            DateTimeFormatInfo formato = new CultureInfo("pt-BR").DateTimeFormat;
            // The month is the pt-BR "MMM" abbreviation with any trailing dot trimmed, so "mar."
            // becomes "mar" before UpperFirstLetter.
            ViewModel.SelectedMonth = Helpers.Extensions.UpperFirstLetter(periodo.ToString("MMM", formato).TrimEnd('.'));
            ViewModel.SelectedYear = periodo.Year.ToString();
        }

        public ListaAtividadesPage(ResumoGastosViewModel resumo) : this() {
            // With a null summary, the filters keep the values set by the parameterless
            // constructor.
            if (resumo != null) {
                DateTimeFormatInfo formato = new CultureInfo("pt-BR").DateTimeFormat;
                ViewModel.SelectedSector = resumo.Setor;
                ViewModel.SelectedMonth = Helpers.Extensions.UpperFirstLetter(resumo.Mes.ToString("MMM", formato).TrimEnd('.'));
                ViewModel.SelectedYear = resumo.Mes.Year.ToString();
            }
        }

        protected override void OnAppearing() {
            base.OnAppearing();
            MessagingCenter.Send<BaseViewModel>(ViewModel, "donate");
            // Coming back to the page with no filter change keeps the list already loaded.
            if (!ViewModel.Loaded || ViewModel.FiltersUpdated) {
                ViewModel.Loaded = true;
                if (ViewModel.SelectedMonth == "Todos" || ViewModel.SelectedYear == "Todos") {
                    ViewModel.SelectedMonth = "Todos";
                    ViewModel.SelectedYear = "Todos";
                }
                ViewModel.FiltersUpdated = false;
                // The call is not awaited, so OnAppearing returns while the list is still loading.
                ViewModel.UpdateList();
            }
        }

        public async void ReloadList(object sender, EventArgs e) {
            await ViewModel.UpdateList();
        }

        public async void LoadMore(object sender, EventArgs e) {
            await ViewModel.LoadMore();
        }
    }
}
