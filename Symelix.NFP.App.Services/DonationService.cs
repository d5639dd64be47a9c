using Newtonsoft.Json;
using Symelix.NFP.App.Base;
using Symelix.NFP.App.Contracts;
using Symelix.NFP.App.Models;
using Symelix.NFP.Entity.Portable;
using System;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;

namespace Symelix.NFP.App.Services
{
    /// <summary>
    /// Serviços de doação.
    /// </summary>
    public class DonationService : BaseService, IDonationService
    {
        /// <summary>
        /// Salva uma doação em cache. Utilizado para enviar quando a conexão estiver disponível.
        /// </summary>
        /// <param name="receipt">The doação to be cached.</param>
        /// <returns>True if the data was saved|updated; otherwise, false.</returns>
        public async Task<bool> CacheDonation(CupomModel receipt)
        {
            // Queued receipts are always saved as Pending with today's date, overwriting any
            // earlier status.
            receipt.Status = CupomStatusEnum.QUEUED;
            receipt.DataCriacao = DateTime.Today;
            return await LocalDataContext.Instance.Save(receipt);
        }

        /// <summary>
        /// Sincroniza os cupons armazenados em cache.
        /// </summary>
        /// <returns>true|false</returns>
        public async Task<bool> SyncDonations()
        {
            // Returning true when offline or unauthenticated is the same result as a sync that
            // sent something, so callers cannot tell the cases apart.
            if (!IsNetworkAvailable)
            {
                return true;
            }
            // Tenta authenthicar o usuário.
            if (!IsUserAuthenticated)
            {
                bool result = await UserService.TryAuthenticate();
                if (!result)
                {
                    return true;
                }
            }

            // Recupera todos os cupons na fila de envio.
            var receipts = await LocalDataContext.Instance.Cupom.ToListAsync();
            var pendings = receipts?
                .Where(d => d.Status == CupomStatusEnum.QUEUED);
            bool processed = false;
            if (pendings != null && pendings.Count() > 0)
            {
                foreach (var pending in pendings)
                {
                    try
                    {
                        // Faz o envio da doação.
                        var item = new DoacaoEntity()
                        {
                            ChaveAcessoDocumento = pending.Chave ?? string.Empty,
                            CNPJEntidade = pending.CNPJEntidade?.Replace(".", string.Empty).Replace("-", string.Empty).Replace("/", string.Empty),
                            CNPJEstabelecimento = pending.CNPJEstabelecimento?.Replace(".", string.Empty).Replace("-", string.Empty).Replace("/", string.Empty),
                            DataDocumento = pending.DataNota,
                            ValorDocumento = pending.Valor,
                            TipoDocumento = pending.Tipo.ToTipoDocumento(),
                            IDEntidade = pending.IDEntidade,
                            NumeroDocumento = int.Parse(pending.NumeroNota),
                        };

                        var response = await InsertDonationAsync(item);
                        // Indica que a doaçao foi realizada corretamente
                        if (response?.StatusCode == HttpStatusCode.Created)
                        {
                            // Como foi realizada com sucesso, remove o item da lista de cache.
                            await LocalDataContext.Instance.Delete(pending);
                            processed = true;
                        }
                        // Indica que algum erro ocorreu no envio da doação
                        else if (response?.StatusCode == HttpStatusCode.BadRequest)
                        {
                            pending.Status = CupomStatusEnum.ERROR;
                            if (response.Errors != null && response.Errors.Count > 0) {
                                pending.Erro = response.Errors.FirstOrDefault().userMessage;
                            } else {
                                pending.Erro = "Não foi possível realizar a doação do cupom fiscal.";
                            }
                            processed = true;
                            await LocalDataContext.Instance.Save(pending);
                        }
                    }
                    catch (Exception ex)
                    {
                        Logger.WriteException(ex, nameof(SyncDonations), false);
                    }
                }
            }
            // True only if at least one receipt was sent or marked as failed.
            return processed;
        }

        internal async Task<ServiceResponse> InsertDonationAsync(DoacaoEntity donation)
        {
            var data = JsonConvert.SerializeObject(donation);
            return (await ExecuteRequest("/entidades/doacoes", data, HttpMethod.Post, null));   
        }
        
        /// <summary>
        /// Exclui um cupom doação do cache.
        /// </summary>
        /// <param name="receipt">The doação to be deleted.</param>
        /// <returns>True if the data was deleted; otherwise, false.</returns>
        public async Task<bool> DeleteDonation(CupomModel receipt)
        {
            return await LocalDataContext.Instance.Delete(receipt);
        }

        /// <summary>
        /// Recupera a doação de CPF ativa.
        /// </summary>
        /// <returns></returns>
        public async Task<CPFDonationModel> GetCurrentCPFDonation()
        {
            var response = await ExecuteRequest($"/users/doacao/ativa", null, HttpMethod.Get, null);
            if (response?.StatusCode == HttpStatusCode.OK)
            {
                return JsonConvert.DeserializeObject<CPFDonationModel>(response.Data);
            }
            else if (response?.StatusCode == HttpStatusCode.ServiceUnavailable)
            {
                throw new WebException("Não foi possível estabelecer uma conexão com o servidor.");
            }
            return null;
        }

        /// <summary>
        /// Recupera a doação de CPF que irá entra em vigor no próximo período.
        /// </summary>
        /// <returns></returns>
        public async Task<CPFDonationModel> GetNextCPFDonation()
        {
            var response = await ExecuteRequest($"/users/doacao/futura", null, HttpMethod.Get, null);
            if (response?.StatusCode == HttpStatusCode.OK)
            {
                return JsonConvert.DeserializeObject<CPFDonationModel>(response.Data);
            }
            else if (response?.StatusCode == HttpStatusCode.ServiceUnavailable)
            {
                throw new WebException("Não foi possível estabelecer uma conexão com o servidor.");
            }
            return null;
        }

        /// <summary>
        /// Registra o usuário como doador automático de CPF.
        /// </summary>
        /// <param name="doacao">CPFDonationModel</param>
        /// <returns>true|false</returns>
        public async Task<bool> RegisterAutomaticDonation(CPFDonationModel doacao, int periodo)
        {
            var data = JsonConvert.SerializeObject(doacao);
            var response = await ExecuteRequest($"/users/doacao/registrar/{periodo}", data, HttpMethod.Post, null);
            // Only 204 counts as success; this dereferences response without a null check.
            return response.StatusCode == HttpStatusCode.NoContent;
        }

        /// <summary>
        /// Cancela a doação de CPF ativa para o próximo período.
        /// </summary>
        /// <param name="doacao">CPFDonationModel.</param>
        /// <returns></returns>
        public async Task<bool> CancelCPFDonation(CPFDonationModel doacao)
        {
            var data = JsonConvert.SerializeObject(doacao);
            var response = await ExecuteRequest($"/users/doacao/cancelar", data, HttpMethod.Post, null);
            return response.StatusCode == HttpStatusCode.NoContent;
        }
    }

    /// <summary>
    /// Property names are lowercase to match the JSON keys of the API's error array.
    /// </summary>
    internal class ErrorMessageBody
    {
        public long code { get; set; }
        public string userMessage { get; set; }
        public string internalMessage { get; set; }
        public string moreInfo { get; set; }
    }
}
