/*
 * Turns a bound list of spending summaries into an OxyPlot pie chart model, with one exploded
 * slice per item. It uses each item's sector as the slice label and its total as the slice value.
 * The conversion is one-way only.
 */
using OxyPlot;
using OxyPlot.Series;
using Symelix.NFP.App.ViewModels;
using System;
using System.Collections.Generic;
using System.Globalization;
using Xamarin.Forms;

namespace Symelix.NFP.App.Helpers
{
    public class PieChartConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var list = value as List<ResumoGastosViewModel>;

            // Null or any other type is rejected here, so the loop below never sees a null list.
            if (!(value is List<ResumoGastosViewModel>))
                throw new ArgumentException("O objeto não é do tipo List<ResumoGastosViewModel>.", nameof(value));

            var model = new PlotModel
            {
                Title = "Gastos Mensais"
            };

            // Looks for pure yellow in the default palette; if found, it is swapped in place for a
            // darker yellow, so slices picking that palette entry use the replacement.
            var amarelo = model.DefaultColors.IndexOf(OxyColor.FromArgb(255, 255, 255, 0));

            if(amarelo >= 0)
                model.DefaultColors[amarelo] = OxyColor.FromRgb(204, 204, 86);

            var serie = new PieSeries
            {
                StrokeThickness = 2.0,
                AreInsideLabelsAngled = true,
                InsideLabelPosition = 0.7,
                AngleSpan = 360,
                StartAngle = 0,
                RenderInLegend = false,
                InsideLabelFormat = null,
                OutsideLabelFormat = null
            };

            foreach (var item in list)
            {
                // The total is cast to double because PieSlice takes a double value.
                serie.Slices.Add(new PieSlice(item.Setor, (double)item.Total)
                {
                    IsExploded = true
                });
            }

            model.Series.Add(serie);

            return model;
        }

        /// <summary>
        /// Throws, so this converter only works in one-way bindings.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
