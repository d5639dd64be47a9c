/*
 * Loads one fiscal document by ID and copies its fields into this class's properties and the ones
 * it inherits from ActivityViewModel. Along the way it formats the CNPJ and amount and maps the
 * sector code back to its key. Setting TipoCupom, which only GetByID can do, updates
 * DescricaoTipoCupom through the SetProperty callback.
 */
using Symelix.NFP.Entity.Portable;
using Symelix.NFP.App.Contracts;
using Symelix.NFP.App.Models;
using System;
using System.Linq;
using System.Threading.Tasks;
using Symelix.NFP.App.Base;

namespace Symelix.NFP.App.ViewModels
{
    public class ReceiptViewModel : ActivityViewModel
    {
        private long _codigo;
        private string _cnpj_estabelecimento;
        private string _desc_tipo_cupom;
        private TipoDocumentoEnum _tipo_cupom;

        public long Codigo
        {
            get { return _codigo; }
            set { SetProperty(ref _codigo, value); }
        }

        public string CNPJEstabelecimento
        {
            get { return _cnpj_estabelecimento; }
            set { SetProperty(ref _cnpj_estabelecimento, value); }
        }

        public string DateIcon
        {
            get { return FontAwesomeIcons.FaCalendarO; }
        }

        public TipoDocumentoEnum TipoCupom
        {
            get { return _tipo_cupom; }
            private set
            {
                SetProperty(ref _tipo_cupom, value, () =>
                {
                    // INDEFINIDO and CCFe have their own labels, and every other document type is
                    // labelled "Nota Fiscal".
                    switch (_tipo_cupom)
                    {
                        case TipoDocumentoEnum.INDEFINIDO:
                            DescricaoTipoCupom = "Indefinido";
                            break;
                        case TipoDocumentoEnum.CCFe:
                            DescricaoTipoCupom = "Cupom Fiscal";
                            break;
                        default:
                            DescricaoTipoCupom = "Nota Fiscal";
                            break;
                    }
                });
            }
        }

        public string DescricaoTipoCupom
        {
            get { return _desc_tipo_cupom; }
            set { SetProperty(ref _desc_tipo_cupom, value); }
        }

        public async Task GetByID(long id)
        {
            // A call made while another load is running returns at once without loading anything.
            if (IsBusy)
                return;

            IsBusy = true;

            try
            {
                var service = GetService<IActivitiesService>();

                DocumentoFiscalEntity output;
                // This inner catch swallows every error without logging, so on failure the
                // properties keep their previous values and only IsBusy is reset.
                try
                {
                    output = await service.GetReceiptByID(id);

                    if (output != null)
                    {
                        // Reverse lookup from the document's sector code to the matching entry's
                        // Key. With no match, FirstOrDefault yields the default pair, so the Key
                        // is its type's default.
                        var ramo = SectorViewModel.GetSectors()
                                                  .FirstOrDefault(s => s.Value == output.RamoAtividadeEstabelecimento)
                                                  .Key;

                        CNPJEstabelecimento = UtilValidation.FormatCNPJ(output.CNPJEstabelecimento);
                        Codigo = output.CodigoAtividade;
                        DataCriacao = output.DataRegistro;
                        DataNota = output.DataDocumento;
                        // When the establishment has no name, the formatted CNPJ is shown in its
                        // place.
                        NomeEstabelecimento = string.IsNullOrWhiteSpace(output.NomeEstabelecimento)
                                            ? UtilValidation.FormatCNPJ(output.CNPJEstabelecimento)
                                            : output.NomeEstabelecimento;
                        NumeroNota = output.NumeroDocumento.ToString();
                        RamoAtividade = ramo;
                        // "N2" formats with two decimals in the current culture; for example,
                        // 1234.5 gives "1.234,50" under pt-BR.
                        ValorDocumento = output.ValorDocumento.ToString("N2");
                        StatusDocumento = output.DescricaoResumida;
                        TipoCupom = output.TipoDocumento;
                    }
                }
                catch
                {
                }
            }
            finally
            {
                IsBusy = false;
            }
        }
    }
}
