/*
 * Wraps an inner ListView named list and shows ActivityViewModel items flat or grouped by month.
 * When ListSource or Header change, OnPropertyChanged rebuilds the inner list's items or header.
 * The IsLoading and RefreshCommand callbacks copy their values to the inner list. When the last
 * item appears, the LoadMore event is raised, and the list is rebuilt if the item count changed.
 * Pull-to-refresh clears ListSource, awaits ReloadList, then stops the spinner.
 */
using Symelix.NFP.App.Helpers;
using Symelix.NFP.App.ViewModels;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Symelix.NFP.App.Controls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ActivityListView : ContentView
    {
        /// <summary>
        /// Raised with a null sender and null args when the last item of ListSource appears on
        /// screen.
        /// </summary>
        public event EventHandler LoadMore;
        /// <summary>
        /// Awaited during pull-to-refresh; with several handlers, the delegate returns only the
        /// last handler's Task, so only that one is awaited.
        /// </summary>
        public event Func<Task> ReloadList;

        /// <summary>
        /// Changes are handled in OnPropertyChanged rather than through a propertyChanged callback.
        /// </summary>
        public static readonly BindableProperty ListSourceProperty = BindableProperty.CreateAttached("ListSource", typeof(IEnumerable<ActivityViewModel>), typeof(ActivityListView),
                new List<ActivityViewModel>(), BindingMode.OneWay);

        /// <summary>
        /// Each change is copied to the inner list's IsRefreshing by OnIsLoadingChanged.
        /// </summary>
        public static readonly BindableProperty IsLoadingProperty = BindableProperty.CreateAttached("IsLoading",
            typeof(bool), typeof(ActivityListView), false, BindingMode.OneWay, propertyChanged: OnIsLoadingChanged);

        public static readonly BindableProperty IsLoadingMoreProperty = BindableProperty.CreateAttached("IsLoadingMore",
            typeof(bool), typeof(ActivityListView), false, BindingMode.OneWay);

        /// <summary>
        /// Read only while ListSource is being applied, so changing it alone does not regroup the
        /// items already shown.
        /// </summary>
        public static readonly BindableProperty IsGroupingEnabledProperty = BindableProperty.CreateAttached("IsGroupingEnabled",
            typeof(bool), typeof(ActivityListView), true, BindingMode.TwoWay);
        /// <summary>
        /// Copied to the inner list's HeaderTemplate in OnPropertyChanged.
        /// </summary>
        public static readonly BindableProperty HeaderProperty = BindableProperty.CreateAttached("Header",
            typeof(DataTemplate), typeof(ActivityListView), null, BindingMode.TwoWay);
        public static readonly BindableProperty RefreshCommandProperty =
            BindableProperty.CreateAttached("RefreshCommand",
                typeof(ICommand), typeof(ActivityListView), null, BindingMode.TwoWay, propertyChanged: OnRefreshCommandChanged);

        private DataTemplate _android_header;

        public ActivityListView()
        {
            InitializeComponent();

            // The lambda runs once per header cell, so each cell gets its own 25-high header view
            // from GetGroupHeaderTemplate.
            _android_header = new DataTemplate(() =>
            {
                return new ViewCell()
                {
                    Height = 25,
                    View = GetGroupHeaderTemplate()
                };
            });
        }

        public bool IsLoading
        {
            get => (bool)GetValue(IsLoadingProperty);
            set => SetValue(IsLoadingProperty, value);
        }

        public ICommand RefreshCommand
        {
            get => (ICommand)GetValue(RefreshCommandProperty);
            set => SetValue(RefreshCommandProperty, value);
        }

        public bool IsLoadingMore
        {
            get => (bool)GetValue(IsLoadingMoreProperty);
            set => SetValue(IsLoadingMoreProperty, value);
        }

        public IEnumerable<ActivityViewModel> ListSource
        {
            get => (IEnumerable<ActivityViewModel>)GetValue(ListSourceProperty);
            set => SetValue(ListSourceProperty, value);
        }


        public bool IsGroupingEnabled
        {
            get => (bool)GetValue(IsGroupingEnabledProperty);
            set => SetValue(IsGroupingEnabledProperty, value);
        }

        public DataTemplate Header
        {
            get => (DataTemplate)GetValue(HeaderProperty);
            set => SetValue(HeaderProperty, value);
        }

        protected override void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            base.OnPropertyChanged(propertyName);

            // Values set through SetValue raise this method with the registered name, which
            // matches the property names here.
            if (propertyName.Equals(HeaderProperty.PropertyName))
            {
                this.list.HeaderTemplate = Header;
            }

            if (propertyName.Equals(ListSourceProperty.PropertyName))
            {
                // A null or empty source leaves the inner list with no items; Count() walks the
                // whole sequence.
                if (ListSource?.Count() > 0)
                {
                    if (IsGroupingEnabled)
                    {
                        var culture = new CultureInfo("pt-BR").DateTimeFormat;
                        // The key is the pt-BR month name, a slash and the four-digit year.
                        // GroupBy keeps groups in the order each month first appears, and it runs
                        // lazily when the list enumerates it.
                        var listGrouped = ListSource.GroupBy(a => a.DataNota.ToString("MMMM/yyyy", culture).UpperFirstLetter());
                        list.IsGroupingEnabled = true;
                        // The group header text shows each IGrouping's Key.
                        this.list.GroupDisplayBinding = new Binding("Key");

                        // Only Android gets the code-built header template; other platforms keep
                        // whatever the inner list already has.
                        if (Device.RuntimePlatform == Device.Android)
                        {
                            list.GroupHeaderTemplate = this._android_header;
                        }

                        this.list.ItemsSource = listGrouped;
                    }
                    else
                    {
                        list.IsGroupingEnabled = false;
                        this.list.ItemsSource = ListSource;
                    }
                }
                else
                {
                    this.list.ItemsSource = null;
                }
            }
        }

        private async void List_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            // The selected item is used rather than e.Item. It is cleared only after ShowDetail
            // completes.
            var listView = (sender as ListView);
            if (listView?.SelectedItem != null)
            {
                await (listView?.SelectedItem as ActivityViewModel).ShowDetail();
                listView.SelectedItem = null;
            }
        }

        private async void List_ItemAppearing(object sender, ItemVisibilityEventArgs e)
        {
            // Compared by reference with the last item of the flat ListSource, even when the list
            // shows groups.
            if (e.Item == ListSource?.LastOrDefault())
            {
                // The count is taken before LoadMore so a change made by the handler can be
                // detected.
                var count = ListSource.Count();

                if (LoadMore != null)
                {
                    LoadMore.Invoke(null, null);

                    // This only catches changes made before LoadMore returns. If items were added
                    // to the same collection, the list is rebuilt here, because no setter call
                    // raised OnPropertyChanged.
                    if (ListSource == null || ListSource.Count() != count)
                    {
                        OnPropertyChanged(nameof(ListSource));
                    }
                }
            }
        }

        private async void List_Refreshing(object sender, EventArgs e)
        {
            if (ReloadList != null)
            {
                // Setting null empties the inner list through OnPropertyChanged before the reload
                // starts.
                ListSource = null;
                await ReloadList?.Invoke();

                // The reload is over, so the spinner stops; IsLoading keeps its binding.
                this.list.IsRefreshing = false;
            }
            else
            {
                // With no reload handler there is nothing to await, so the spinner stops at once.
                this.list.IsRefreshing = false;
            }
        }

        private StackLayout GetGroupHeaderTemplate()
        {
            var headerTemplate = new StackLayout();
            headerTemplate.HeightRequest = 25;
            headerTemplate.HorizontalOptions = LayoutOptions.FillAndExpand;
            headerTemplate.Padding = 5;
            // A dynamic resource, so the header background follows later changes to
            // "BackgroundLight".
            headerTemplate.SetDynamicResource(StackLayout.BackgroundColorProperty, "BackgroundLight");

            var label = new Label()
            {
                FontSize = Font.SystemFontOfSize(NamedSize.Small).FontSize,
                TextColor = Color.White,
                VerticalOptions = LayoutOptions.Center,
                HorizontalTextAlignment = TextAlignment.Start,
                FontAttributes = FontAttributes.Bold
            };

            // Binds to the Key of the group this header belongs to.
            label.SetBinding(Label.TextProperty, new Binding("Key"));

            headerTemplate.Children.Add(label);

            return (headerTemplate);
        }

        private static void OnRefreshCommandChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = (ActivityListView)bindable;
            // Forwarded so that pull-to-refresh on the inner list runs the bound command.
            control.list.RefreshCommand = (ICommand)newValue;
        }

        private static void OnIsLoadingChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = (ActivityListView)bindable;
            // True shows the inner list's refresh spinner and false hides it.
            control.list.IsRefreshing = (bool)newValue;
        }
    }
}
