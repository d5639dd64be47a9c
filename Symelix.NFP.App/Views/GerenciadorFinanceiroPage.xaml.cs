/*
 * Shows a pie chart of spending and builds its legend in code. When the page appears, the view
 * model's data loads on a background task. Each time the plot's Model property changes, the legend
 * grid is rebuilt from the chart's slices. Each row has a colored percentage, the slice label, its
 * value and a transparent button over the row that opens the activity list for the matching Gastos
 * entry. Rows assume slice order matches Gastos order.
 */
using Symelix.NFP.App.Base;
using System;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Symelix.NFP.App.ViewModels;
using ZXing.Mobile;
using System.ComponentModel;
using OxyPlot;
using OxyPlot.Series;
using Symelix.NFP.App.Controls;

namespace Symelix.NFP.App.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class GerenciadorFinanceiroPage : ContentPage
    {
        Command _rowClicked;

        public GerenciadorFinanceiroPage()
        {
            InitializeComponent();

            // The command parameter is the row index, boxed as an int, cast back to index
            // ViewModel.Gastos.
            _rowClicked = new Command(async (r) =>
            {
                await ViewModel.PushPageAsync("ListaAtividadesPage", ViewModel.Gastos[(int)r]);
            });
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            // LoadData runs off the UI thread, so OnAppearing returns without waiting, and it
            // reruns on every appearance.
            Task.Run(async () =>
            {
                await ViewModel.LoadData();
            });
        }

        private void plot_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName.Equals("Model"))
            {
                Base.Logger.TrackEvent("Gerenciador Financeiro - Grafico Atualizado");
                var plotModel = plot.Model;
                // Clearing first keeps rows from doubling when the model is replaced.
                legenda.Children?.Clear();
                legenda.RowDefinitions?.Clear();

                // The legend is only built for a single-series chart; otherwise it stays empty.
                if (plotModel != null && plotModel.Series?.Count == 1)
                {
                    var serie = plotModel.Series.FirstOrDefault() as PieSeries;
                    if (serie != null && serie.Slices?.Count > 0)
                    {
                        var count = 0;
                        foreach (var slice in serie.Slices)
                        {
                            // Colors cycle through the palette, so with 12 default colors, row 12
                            // reuses color 0.
                            var colorIndex = count % plotModel.DefaultColors.Count;
                            var color = plotModel.DefaultColors[colorIndex];
                            legenda.RowDefinitions.Add(new RowDefinition { Height = 32 });
                            var item = ViewModel.Gastos[count];
                            // The percentage is rounded and padded to two digits, so 7.6 shows as
                            // "08%".
                            legenda.Children.Add(new Label { BackgroundColor = Color.FromRgb(color.R, color.G, color.B), Text = Math.Round(item.Percentual, 0).ToString("#00") + "%", TextColor = Color.White, HorizontalTextAlignment = TextAlignment.Center }, 0, count);
                            legenda.Children.Add(new Label { Text = slice.Label, LineBreakMode = LineBreakMode.TailTruncation }, 1, count);
                            legenda.Children.Add(new Label { Text = "R$ " + slice.Value.ToString("N2"), HorizontalTextAlignment = TextAlignment.End }, 2, count);

                            var button = new Button
                            {
                                BackgroundColor = Color.Transparent,
                                Command = _rowClicked,
                                CommandParameter = count
                            };

                            // Added after the labels, so the button sits on top of them in the
                            // same cells and catches taps.
                            legenda.Children.Add(button, 0, count);
                            Controls.AccessibilityEffect.SetInAccessibleTree(button, true);
                            Controls.AccessibilityEffect.SetAccessibilityLabel(button, $"{item.Percentual}% gasto com {item.Setor}");
                            // Spanning all three columns makes the whole row tappable.
                            Grid.SetColumnSpan(button, 3);

                            count++;

                        }
                    }
                }
            }
        }
    }
}
