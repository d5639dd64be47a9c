namespace Symelix.NFP.App.Views {
    using System;
    using System.CodeDom.Compiler;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Reflection;
    using Symelix.NFP.App.Controls;
    using Symelix.NFP.App.Helpers;
    using Symelix.NFP.App.ViewModels;
    using Xamarin.Forms;
    
    
    [global::Xamarin.Forms.Xaml.XamlFilePathAttribute("Views\\ListaAtividadesPage.xaml")]
    [global::Xamarin.Forms.Xaml.XamlCompilationAttribute(global::Xamarin.Forms.Xaml.XamlCompilationOptions.Compile)]
    public class ListaAtividadesPage : ActionPage {
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Forms.Build.Tasks.XamlG", "2.0.0.0")]
        private DocumentListViewModel ViewModel;

        public ListaAtividadesPage() {
            InitializeComponent();
            Title = "Histórico";
            // ViewModel is only assigned inside InitializeComponent, so that call must come before
            // any use of ViewModel here.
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
            AddItems(new ToolbarItem[] { qrCodeItem, manualItem });

            ToolbarItem filterItem = new ToolbarItem {
                Icon = "ic_filter.png",
                Text = "Filtros",
                AutomationId = "Filtros"
            };
            // The filter page shares this ViewModel, so changes made there are seen by OnAppearing
            // on return.
            filterItem.Command = new Command(async () => await Navigation.PushAsync(new FiltroAtividadesPage(ViewModel)));
            ToolbarItems.Add(filterItem);
        }

        public ListaAtividadesPage(DateTime periodo) : this() {
            DateTimeFormatInfo formato = new CultureInfo("pt-BR").DateTimeFormat;
            // Month is the pt-BR abbreviated name with its first letter upper-cased, matching the
            // month filter's values; the date's day is ignored.
            ViewModel.SelectedMonth = Helpers.Extensions.UpperFirstLetter(periodo.ToString("MMM", formato).TrimEnd('.'));
            ViewModel.SelectedYear = periodo.Year.ToString();
        }

        public ListaAtividadesPage(ResumoGastosViewModel resumo) : this() {
            // A null summary leaves the default filters.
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
            // Reload only on first appearance or after the filter page changed filters; returning
            // from other pages keeps the current list and paging.
            if (!ViewModel.Loaded || ViewModel.FiltersUpdated) {
                ViewModel.Loaded = true;
                if (ViewModel.SelectedMonth == "Todos" || ViewModel.SelectedYear == "Todos") {
                    ViewModel.SelectedMonth = "Todos";
                    ViewModel.SelectedYear = "Todos";
                }
                ViewModel.FiltersUpdated = false;
                // Not awaited, so OnAppearing returns before the list finishes loading; IsLoading
                // drives the empty-list trigger meanwhile.
                ViewModel.UpdateList();
            }
        }

        public async void ReloadList(object sender, EventArgs e) {
            await ViewModel.UpdateList();
        }

        public async void LoadMore(object sender, EventArgs e) {
            await ViewModel.LoadMore();
        }

        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Forms.Build.Tasks.XamlG", "2.0.0.0")]
        private void InitializeComponent() {
            if (global::Xamarin.Forms.Internals.ResourceLoader.CanProvideContentFor(new global::Xamarin.Forms.Internals.ResourceLoader.ResourceLoadingQuery {
                        AssemblyName = typeof(ListaAtividadesPage).GetTypeInfo().Assembly.GetName(),
                        ResourcePath = "Views/ListaAtividadesPage.xaml",
                        Instance = this,
                    })) 
            {
                this.__InitComponentRuntime();
                return;
            }
            if (global::Xamarin.Forms.Xaml.Internals.XamlLoader.XamlFileProvider != null && global::Xamarin.Forms.Xaml.Internals.XamlLoader.XamlFileProvider(this.GetType()) != null) 
            {
                this.__InitComponentRuntime();
                return;
            }
            global::Symelix.NFP.App.ViewModels.DocumentListViewModel __fnTemp0 = new global::Symelix.NFP.App.ViewModels.DocumentListViewModel();
            global::Xamarin.Forms.Xaml.BindingExtension __BindingExtension_8_20;
            global::Xamarin.Forms.Xaml.BindingExtension __BindingExtension_8_24;
            global::Xamarin.Forms.BindingCondition __Condition_8_15;
            global::Xamarin.Forms.Xaml.BindingExtension __BindingExtension_9_24;
            global::Xamarin.Forms.BindingCondition __Condition_9_15;
            global::Xamarin.Forms.Setter __Setter_10_15;
            global::Xamarin.Forms.MultiTrigger __MultiTrigger_6_17;
            global::Symelix.NFP.App.Controls.EmptyListControl __EmptyListControl_7_17;
            global::Xamarin.Forms.Xaml.BindingExtension __BindingExtension_11_17;
            global::Xamarin.Forms.Xaml.BindingExtension __BindingExtension_13_17;
            global::Xamarin.Forms.Xaml.BindingExtension __BindingExtension_14_21;
            global::Xamarin.Forms.Xaml.BindingExtension __BindingExtension_15_25;
            global::Symelix.NFP.App.Controls.ActivityListView __ActivityListView_16_17;
            global::Xamarin.Forms.StackLayout __StackLayout_3_13;
            ListaAtividadesPage __rootParser = this;
            global::Xamarin.Forms.Internals.NameScope __nameScope = new global::Xamarin.Forms.Internals.NameScope();
            global::Xamarin.Forms.Internals.NameScope.SetNameScope(__rootParser, __nameScope);
            ((global::Xamarin.Forms.Internals.INameScope)__nameScope).RegisterName("ViewModel", __fnTemp0);
            this.ViewModel = __fnTemp0;
            __rootParser.SetValue(global::Xamarin.Forms.NavigationPage.BackButtonTitleProperty, "Voltar");
            __rootParser.SetValue(global::Xamarin.Forms.BindableObject.BindingContextProperty, __fnTemp0);
            __StackLayout_3_13 = new global::Xamarin.Forms.StackLayout();
            __StackLayout_3_13.SetValue(global::Xamarin.Forms.View.HorizontalOptionsProperty, global::Xamarin.Forms.LayoutOptions.FillAndExpand);
            __StackLayout_3_13.SetValue(global::Xamarin.Forms.View.VerticalOptionsProperty, global::Xamarin.Forms.LayoutOptions.FillAndExpand);
            __StackLayout_3_13.SetValue(global::Xamarin.Forms.View.MarginProperty, new global::Xamarin.Forms.Thickness(8, 8, 8, 8));
            __StackLayout_3_13.SetValue(global::Xamarin.Forms.StackLayout.OrientationProperty, global::Xamarin.Forms.StackOrientation.Vertical);
            __EmptyListControl_7_17 = new global::Symelix.NFP.App.Controls.EmptyListControl();
            __EmptyListControl_7_17.SetValue(global::Xamarin.Forms.VisualElement.IsVisibleProperty, new global::Xamarin.Forms.VisualElement.VisibilityConverter().ConvertFromInvariantString("False"));
            __EmptyListControl_7_17.RefreshTapped += this.ReloadList;
            __BindingExtension_8_20 = new global::Xamarin.Forms.Xaml.BindingExtension();
            __BindingExtension_8_20.Path = "TextMessage";
            global::Xamarin.Forms.BindingBase __BindingBase_8_20 = ((global::Xamarin.Forms.Xaml.IMarkupExtension<global::Xamarin.Forms.BindingBase>)(__BindingExtension_8_20)).ProvideValue(null);
            __EmptyListControl_7_17.SetBinding(global::Symelix.NFP.App.Controls.EmptyListControl.TextoProperty, __BindingBase_8_20);
            __MultiTrigger_6_17 = new global::Xamarin.Forms.MultiTrigger(typeof(global::Symelix.NFP.App.Controls.EmptyListControl));
            __BindingExtension_8_24 = new global::Xamarin.Forms.Xaml.BindingExtension();
            __BindingExtension_8_24.Path = "IsLoading";
            global::Xamarin.Forms.BindingBase __BindingBase_8_24 = ((global::Xamarin.Forms.Xaml.IMarkupExtension<global::Xamarin.Forms.BindingBase>)(__BindingExtension_8_24)).ProvideValue(null);
            __Condition_8_15 = new global::Xamarin.Forms.BindingCondition();
            __Condition_8_15.Binding = __BindingBase_8_24;
            __Condition_8_15.Value = "False";
            __MultiTrigger_6_17.Conditions.Add(__Condition_8_15);
            __BindingExtension_9_24 = new global::Xamarin.Forms.Xaml.BindingExtension();
            __BindingExtension_9_24.Path = "IsListFilled";
            global::Xamarin.Forms.BindingBase __BindingBase_9_24 = ((global::Xamarin.Forms.Xaml.IMarkupExtension<global::Xamarin.Forms.BindingBase>)(__BindingExtension_9_24)).ProvideValue(null);
            __Condition_9_15 = new global::Xamarin.Forms.BindingCondition();
            __Condition_9_15.Binding = __BindingBase_9_24;
            __Condition_9_15.Value = "False";
            __MultiTrigger_6_17.Conditions.Add(__Condition_9_15);
            __Setter_10_15 = new global::Xamarin.Forms.Setter();
            __Setter_10_15.Property = global::Xamarin.Forms.VisualElement.IsVisibleProperty;
            __Setter_10_15.Value = "True";
            __Setter_10_15.Value = new global::Xamarin.Forms.VisualElement.VisibilityConverter().ConvertFromInvariantString("True");
            __MultiTrigger_6_17.Setters.Add(__Setter_10_15);
            ((global::System.Collections.Generic.ICollection<global::Xamarin.Forms.TriggerBase>)(__EmptyListControl_7_17.GetValue(global::Xamarin.Forms.VisualElement.TriggersProperty))).Add(__MultiTrigger_6_17);
            __StackLayout_3_13.Children.Add(__EmptyListControl_7_17);
            __ActivityListView_16_17 = new global::Symelix.NFP.App.Controls.ActivityListView();
            __BindingExtension_11_17 = new global::Xamarin.Forms.Xaml.BindingExtension();
            __BindingExtension_11_17.Path = "List";
            global::Xamarin.Forms.BindingBase __BindingBase_11_17 = ((global::Xamarin.Forms.Xaml.IMarkupExtension<global::Xamarin.Forms.BindingBase>)(__BindingExtension_11_17)).ProvideValue(null);
            __ActivityListView_16_17.SetBinding(global::Symelix.NFP.App.Controls.ActivityListView.ListSourceProperty, __BindingBase_11_17);
            __BindingExtension_13_17 = new global::Xamarin.Forms.Xaml.BindingExtension();
            __BindingExtension_13_17.Path = "IsLoading";
            global::Xamarin.Forms.BindingBase __BindingBase_13_17 = ((global::Xamarin.Forms.Xaml.IMarkupExtension<global::Xamarin.Forms.BindingBase>)(__BindingExtension_13_17)).ProvideValue(null);
            __ActivityListView_16_17.SetBinding(global::Symelix.NFP.App.Controls.ActivityListView.IsLoadingProperty, __BindingBase_13_17);
            __BindingExtension_14_21 = new global::Xamarin.Forms.Xaml.BindingExtension();
            __BindingExtension_14_21.Path = "IsLoadingMore";
            global::Xamarin.Forms.BindingBase __BindingBase_14_21 = ((global::Xamarin.Forms.Xaml.IMarkupExtension<global::Xamarin.Forms.BindingBase>)(__BindingExtension_14_21)).ProvideValue(null);
            __ActivityListView_16_17.SetBinding(global::Symelix.NFP.App.Controls.ActivityListView.IsLoadingMoreProperty, __BindingBase_14_21);
            __BindingExtension_15_25 = new global::Xamarin.Forms.Xaml.BindingExtension();
            __BindingExtension_15_25.Path = "LoadListCommand";
            global::Xamarin.Forms.BindingBase __BindingBase_15_25 = ((global::Xamarin.Forms.Xaml.IMarkupExtension<global::Xamarin.Forms.BindingBase>)(__BindingExtension_15_25)).ProvideValue(null);
            __ActivityListView_16_17.SetBinding(global::Symelix.NFP.App.Controls.ActivityListView.RefreshCommandProperty, __BindingBase_15_25);
            __ActivityListView_16_17.LoadMore += this.LoadMore;
            __ActivityListView_16_17.SetValue(global::Xamarin.Forms.View.VerticalOptionsProperty, global::Xamarin.Forms.LayoutOptions.FillAndExpand);
            __ActivityListView_16_17.SetValue(global::Xamarin.Forms.View.HorizontalOptionsProperty, global::Xamarin.Forms.LayoutOptions.FillAndExpand);
            __StackLayout_3_13.Children.Add(__ActivityListView_16_17);
            __rootParser.SetValue(global::Xamarin.Forms.ContentPage.ContentProperty, __StackLayout_3_13);
        }
        private void __InitComponentRuntime() {
            global::Xamarin.Forms.Xaml.Extensions.LoadFromXaml(this, typeof(ListaAtividadesPage));
            // The XAML-loaded path must look the ViewModel up by name, since the compiled path
            // that assigns the field was skipped.
            this.ViewModel = global::Xamarin.Forms.NameScopeExtensions.FindByName<Symelix.NFP.App.ViewModels.DocumentListViewModel>(this, "ViewModel");
        }
    }
}
