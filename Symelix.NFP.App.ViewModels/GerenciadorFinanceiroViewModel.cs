/*
 * Drives a monthly spending summary. The user picks a month name and a year, and each change
 * reloads that month's summaries from IActivitiesService. The constructor selects the current
 * month, which sets IDMesSelecionado and starts the first load. LoadData resets Gastos, Total and
 * ShowGraph before filling them again, and while a load runs IsBusy makes any further request
 * return at once.
 */
using Symelix.NFP.App.Base;
using Symelix.NFP.App.Contracts;
using Symelix.NFP.Entity.Portable;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Threading.Tasks;

namespace Symelix.NFP.App.ViewModels
{
    public class GerenciadorFinanceiroViewModel : BaseViewModel
    {
        #region Members

        private string _mes_selecionado;
        private string _ano_selecionado;
        private int _id_mes_selecionado;
        private List<ResumoGastosViewModel> _gastos = new List<ResumoGastosViewModel>();
        private List<string> _list_meses;
        private bool _show_graph;
        private decimal _total;

        #endregion

        #region Constructors

        public GerenciadorFinanceiroViewModel()
        {
            // The pt-BR abbreviated month is capitalized to match the Meses entries, e.g. "mar"
            // (or "mar." where the culture data ends it with a period) becomes "Mar".
            var mes = new StringBuilder(DateTime.Now.ToString("MMM", new CultureInfo("pt-BR").DateTimeFormat).TrimEnd('.'));

            mes[0] = char.ToUpper(mes[0]);

            // Set on the field, not the property, so the year's reload callback does not fire
            // before the month is chosen.
            _ano_selecionado = DateTime.Now.ToString("yyyy");
            MesSelecionado = mes.ToString();
        }

        #endregion

        #region Properties

        public List<string> Meses
        {
            get
            {
                // Rebuilt whenever the cached list is null or does not hold 12 names. The order
                // fixes the month numbers, with Jan at index 0.
                if (_list_meses?.Count != 12)
                {
                    _list_meses = (new string[] { "Jan", "Fev", "Mar", "Abr", "Mai", "Jun", "Jul", "Ago", "Set", "Out", "Nov", "Dez" }).ToList();
                }

                return _list_meses;
            }
        }

        /// <summary>
        /// Built fresh on every read: four entries, from the current year down to three years
        /// before, newest first.
        /// </summary>
        public List<string> Anos
        {
            get
            {
                var anos = new List<string>();

                int anoFinal = DateTime.Now.AddYears(-3).Year;

                for (int i = DateTime.Now.Year; i >= anoFinal; i--)
                {
                    anos.Add(i.ToString());
                }

                return anos;
            }
        }

        public string MesSelecionado
        {
            get
            {
                return _mes_selecionado;
            }
            set
            {
                // A name not found in Meses gives IndexOf -1 and so month 0. That month makes the
                // DateTime in LoadData throw, which is logged and leaves the list empty.
                SetProperty(ref _mes_selecionado, value, async () =>
                {
                    IDMesSelecionado = Meses.IndexOf(_mes_selecionado) + 1;
                    await LoadData();
                });
            }
        }

        public int IDMesSelecionado
        {
            get
            {
                return _id_mes_selecionado;
            }
            set
            {
                SetProperty(ref _id_mes_selecionado, value);
            }
        }

        public string AnoSelecionado
        {
            get
            {
                return _ano_selecionado;
            }
            set
            {
                // Each year change reloads the currently selected month of that year.
                SetProperty(ref _ano_selecionado, value, async () =>
                {
                    await LoadData();
                });
            }
        }

        public List<ResumoGastosViewModel> Gastos
        {
            get { return _gastos; }
            set
            {
                SetProperty(ref _gastos, value);
            }
        }
        
        public bool ShowGraph
        {
            get { return _show_graph; }
            set { SetProperty(ref _show_graph, value); }
        }

        public decimal Total
        {
            get { return _total; }
            set { SetProperty(ref _total, value); }
        }

        #endregion

        #region Methods

        public async Task LoadData()
        {
            if (IsBusy)
                return;

            IsBusy = true;
            ShowGraph = false;
            Total = decimal.Zero;
            // Clears the current list in place, so a failed or empty load ends with nothing shown.
            Gastos?.Clear();

            try
            {
                var gastos = new List<ResumoGastoEntity>();
                var service = GetService<IActivitiesService>();

                // Day 1 of the chosen month, moved on a month and back a day, gives the month's
                // last day. For example, for Fev in a leap year the 1st of Mar minus one day is
                // the 29th. A non-numeric AnoSelecionado throws here and is handled by the catch.
                var proximoMes = new DateTime(int.Parse(AnoSelecionado), IDMesSelecionado, 1);
                proximoMes = proximoMes.AddMonths(1);
                var ultimoDiaMes = proximoMes.AddDays(-1);

                gastos = await service.GetExpenses(ultimoDiaMes);

                if ((gastos?.Count ?? 0) > 0)
                {
                    // A new list is assigned rather than filled, so the Gastos setter raises the
                    // change for bound views. Total is the sum of each item's Total.
                    Gastos = new List<ResumoGastosViewModel>(gastos.Select(e => ResumoGastosViewModel.FromModel(e)));
                    Total = Gastos.Sum(g => g.Total);
                    ShowGraph = true;
                }
                else
                {
                    Gastos = new List<ResumoGastosViewModel>();
                }
            }
            catch (Exception ex)
            {
                Logger.WriteException(ex, nameof(LoadData));
                Gastos = new List<ResumoGastosViewModel>();
            }
            finally
            {
                IsBusy = false;
            }
        }

        #endregion
    }
}
