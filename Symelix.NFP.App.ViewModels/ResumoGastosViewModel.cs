/*
 * Holds one row of a spending summary for binding: month, percentage, total and sector, with the
 * sector kept both as its numeric code and as a display name.
 */
using Symelix.NFP.Entity.Portable;
using System;
using System.Linq;

namespace Symelix.NFP.App.ViewModels
{
    public class ResumoGastosViewModel : BaseViewModel
    {
        DateTime _mes;
        decimal _percentual;
        string _setor;
        int _id_setor;
        decimal _total;

        public ResumoGastosViewModel()
        {

        }

        public DateTime Mes
        {
            get { return _mes; }
            set { SetProperty(ref _mes, value); }
        }

        public decimal Percentual
        {
            get { return _percentual; }
            set { SetProperty(ref _percentual, value); }
        }

        public string Setor
        {
            get { return _setor; }
            set { SetProperty(ref _setor, value); }
        }

        public int CodigoSetor
        {
            get { return _id_setor; }
            set { SetProperty(ref _id_setor, value); }
        }

        public decimal Total
        {
            get { return _total; }
            set { SetProperty(ref _total, value); }
        }

        internal static ResumoGastosViewModel FromModel(ResumoGastoEntity model)
        {
            // Looks the sector up by value in the shared sector dictionary. If no entry matches,
            // FirstOrDefault yields a default pair whose Key is null, so Setor is null while
            // CodigoSetor still holds the number.
            string nomeSetor = SectorViewModel.GetSectors().FirstOrDefault(s => s.Value == model.Setor).Key;

            return new ResumoGastosViewModel
            {
                CodigoSetor = (int)model.Setor,
                Mes = model.Mes,
                Percentual = model.Percentual,
                Setor = nomeSetor,
                Total = model.Total
            };
        }
    }
}
