/*
 * Exposes the commands of the manual-donation choice screen, all of which push pages. The three
 * help commands open ExemploDocumentoPage with a key that selects which example to show. The three
 * entry commands open the manual entry pages. Each getter builds a new Command on every read.
 */
using System;
using System.Threading.Tasks;
using Symelix.NFP.App.Base;
using Xamarin.Forms;

namespace Symelix.NFP.App.ViewModels
{
    public class ManualDonationListViewModel : BaseViewModel
    {
        #region Propriedades / Comandos

        public Command ChaveAcessoAjudaCommand
        {
            get
            {
                return new Command(async () => await ShowHelp("ExemploDocumentoPage", "ChaveAcessoExample"));
            }
        }

        public Command CupomFiscalAjudaCommand
        {
            get
            {
                return new Command(async () => await ShowHelp("ExemploDocumentoPage", "CupomFiscalExample"));
            }
        }

        public Command NotaFiscalAjudaCommand
        {
            get
            {
                return new Command(async () => await ShowHelp("ExemploDocumentoPage", "NotaFiscalExample"));
            }
        }

        public Command ChaveAcessoCommand
        {
            get
            {
                // This page gets an empty string as its parameter, while the other two entry
                // commands pass a label.
                return new Command(async () => await PushPageAsync("DoacaoManualChaveAcessoPage", string.Empty));
            }
        }

        public Command CupomFiscalCommand
        {
            get
            {
                // Cupom and nota share DadosCupomManualPage; only the parameter string tells that
                // page which document type is being entered.
                return new Command(async () => await PushPageAsync("DadosCupomManualPage", "Cupom Fiscal"));
            }
        }

        public Command NotaFiscalCommand
        {
            get
            {
                return new Command(async () => await PushPageAsync("DadosCupomManualPage", "Nota Fiscal"));
            }
        }

        #endregion

        /// <summary>
        /// Opens the page named by pagina with documento as its parameter.
        /// </summary>
        private async Task ShowHelp(string pagina, string documento)
        {
            await PushPageAsync(pagina, documento);
        }
    }
}
