using Newtonsoft.Json;
using Symelix.NFP.App.Base;
using Symelix.NFP.App.Contracts;
using Symelix.NFP.App.Models;
using Symelix.NFP.Entity.Portable;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace Symelix.NFP.App.Services
{
    public class ActivitiesService : BaseService, IActivitiesService
    {
        /// <summary>
        /// Retrieve the Donation object by its ID.
        /// </summary>
        /// <param name="ID">The primary key of the donation.</param>
        /// <returns>A data instance of the donation.</returns>
        public async Task<DoacaoEntity> GetDonationByID(long ID)
        {
            // Null covers offline, failed authentication and any non-200 response alike, so
            // callers cannot tell these cases apart.
            if (!IsNetworkAvailable)
                return null;

            if (!IsUserAuthenticated)
            {
                var auth = await UserService.TryAuthenticate();

                if (!auth)
                    return null;
            }

            var url = $"/doacoes/{ID}";
            var response = await ExecuteRequest(url, null, HttpMethod.Get);

            // Only 200 counts as success. Any other status, or no response at all, yields null.
            if (response?.StatusCode == HttpStatusCode.OK)
            {
                return JsonConvert.DeserializeObject<DoacaoEntity>(response.Data);
            }

            return null;
        }

        public async Task<DoacaoEntity> GetCachedDonationByID(long ID)
        {
            DoacaoEntity output = null;

            var cupom = await LocalDataContext.Instance.Cupom.Where(c => c.ID == ID).FirstOrDefaultAsync();

            if (cupom is not null)
            {
                // This maps a locally stored receipt awaiting upload into the donation shape used
                // by the detail screen.
                output = new DoacaoEntity()
                {
                    CodigoAtividade = cupom.ID.GetValueOrDefault(),
                    CNPJEntidade = cupom.CNPJEntidade,
                    CNPJEstabelecimento = cupom.CNPJEstabelecimento,
                    DataDocumento = cupom.DataNota,
                    NomeEntidade = cupom.NomeEntidade,
                    NomeEstabelecimento = string.IsNullOrWhiteSpace(cupom.NomeEstabelecimento) ? cupom.CNPJEstabelecimento : cupom.NomeEstabelecimento,
                    NumeroDocumento = int.Parse(cupom.NumeroNota),
                    TipoAtividade = TipoAtividadeEnum.Doacao,
                    TipoDocumento = cupom.Tipo.ToTipoDocumento(),
                    RamoAtividadeEstabelecimento = RamoAtividadeEnum.INDEFINIDO,
                    ValorDocumento = cupom.Valor,
                    DescricaoResumida = cupom.Status == CupomStatusEnum.ERROR ? cupom.Erro : "Aguardando conexão com a internet."
                };
            }

            return output;
        }

        public async Task<List<ResumoGastoEntity>> GetExpenses(DateTime reference)
        {
            var output = new List<ResumoGastoEntity>();

            if (!IsNetworkAvailable)
                return output;

            if (!IsUserAuthenticated)
            {
                var auth = await UserService.TryAuthenticate();

                if (!auth)
                    return output;
            }

            // Any failure during the request or deserialization leaves the list empty rather than
            // throwing.
            try
            {
                // The reference date is sent as yyyy-MM-dd in the path, so any time part is
                // dropped.
                var url = $"/expenses/{reference.ToString("yyyy-MM-dd")}";
                var response = await ExecuteRequest(url, null, HttpMethod.Get);

                if (response?.Success == true)
                {
                    var documents = JsonConvert.DeserializeObject<List<ResumoGastoEntity>>(response.Data);

                    if (documents?.Count > 0)
                        foreach (var doc in documents)
                            output.Add(doc);
                }
            }
            catch
            { }

            return output;
        }

        /// <summary>
        /// Retrieve the Receipt object by its ID.
        /// </summary>
        /// <param name="ID">The primary key of the receipt.</param>
        /// <returns>A data instance of the receipt.</returns>
        public async Task<DocumentoFiscalEntity> GetReceiptByID(long ID)
        {
            // As with donations, being offline or failing authentication returns null instead of
            // throwing.
            if (!IsNetworkAvailable)
                return null;

            if (!IsUserAuthenticated)
            {
                var auth = await UserService.TryAuthenticate();

                if (!auth)
                    return null;
            }

            var url = $"/documentos/{ID}";
            var response = await ExecuteRequest(url, null, HttpMethod.Get);

            if (response?.StatusCode == HttpStatusCode.OK)
            {
                return JsonConvert.DeserializeObject<DocumentoFiscalEntity>(response.Data);
            }

            return null;
        }

        /// <summary>
        /// Asynchronous task that fetches a listing of fiscal receipts and donation records.
        /// </summary>
        /// <param name="reference">The date from which to start fetching the listing.</param>
        /// <param name="atividades">The types of activities to be fetched: receipts, donations, or both.</param>
        /// <param name="last_activity">A weak reference to a certain point in the listing, meaning the server beginning point.</param>
        public async Task<ActivitiesOutput> ListAsync(string reference, List<TipoAtividadeEnum> atividades, RamoAtividadeEnum ramo, CancellationToken token, AtividadeEntity last_activity = null, int page = 1, int limit = 20)
        {
            ActivitiesOutput output = null;

            try
            {
                output = new ActivitiesOutput();

                // Retrieving cached object listing
                if (atividades.Contains(TipoAtividadeEnum.Doacao) && last_activity == null)
                {
                    output.List = await GetCachedDonations(reference);
                }

                // Pagination starts at page 1 so that the offline and unauthenticated early
                // returns still carry usable paging info alongside the cached list.
                output.Pagination = new PaginationInfo() { CurrentPage = 1 };

                // First filter : network access availability
                if (!IsNetworkAvailable)
                    return output;

                // Second filter : authentication
                if (!IsUserAuthenticated)
                {
                    // TryAuthenticate is attempted once. If it fails, the cached donations
                    // gathered so far are returned without any server items.
                    if (!await UserService.TryAuthenticate())
                        return output;
                }

                // Composing the URL
                var url = $"/atividades?dtreferencia={reference}&pagina={page}&limite={limit}";

                if (atividades?.Count > 0)
                {
                    string aux_types = string.Empty;

                    foreach (var type in atividades)
                    {
                        // Both is a UI-only choice and is never sent. The remaining types are
                        // comma-joined, so [Doacao, Both] becomes "Doacao".
                        if (type != TipoAtividadeEnum.Both)
                        {
                            if (string.IsNullOrWhiteSpace(aux_types))
                                aux_types = type.ToString();
                            else
                                aux_types += $",{type}";
                        }
                    }

                    url += $"&atividades={aux_types}";
                }

                if (ramo != RamoAtividadeEnum.INDEFINIDO)
                {
                    url += $"&ramo={ramo}";
                }

                // Creating the special header that tells the server where to continue the listing
                List<KeyValuePair<string, string>> headers = null;

                if (last_activity != null)
                {
                    // The continuation header is a small JSON literal, so braces are doubled to
                    // escape them in string.Format. For example, an activity with CodigoAtividade
                    // 42 produces { "id" : 42, "tpatividade": N }, where N is the activity type
                    // cast to int. The server resumes the listing after that item.
                    string last_ref = string.Format("{{ \"id\" : {0}, \"tpatividade\": {1} }}", last_activity.CodigoAtividade, (int)last_activity.TipoAtividade);

                    headers = new List<KeyValuePair<string, string>>{
                        new KeyValuePair<string, string>("X-LastRef", last_ref)
                    };
                }
                else
                {
                    // The first page must have a list to append server results to, even when the
                    // cache held nothing.
                    if (output?.List == null)
                        output.List = new List<ActivityModel>();
                }

                var response = await ExecuteRequest(url, null, HttpMethod.Get, headers, token);

                // If a cancellation has been invoked, return null to avoid UI refresh
                if (token.IsCancellationRequested)
                    return null;

                if (response?.Success == true)
                {
                    var activities = JsonConvert.DeserializeObject<List<ActivityModel>>(response.Data);

                    output.Pagination = response.Pagination;

                    if (activities?.Count > 0)
                    {
                        foreach (var activity in activities)
                            output.List.Add(activity);
                    }
                    return output;
                }
                else
                {
                    // On a failed response, the cached donations are still returned if there are
                    // any; otherwise the method falls through to null.
                    if (output?.List?.Count > 0)
                        return output;
                }
            }
            catch (OperationCanceledException)
            {
                // A cancellation raised inside the request behaves the same way: cached items are
                // returned if present, otherwise null.
                if (output?.List?.Count > 0)
                    return output;
            }
            catch (WebException)
            {
                // WebException propagates to the caller. Every other exception is logged and
                // results in null.
                throw;
            }
            catch (Exception ex)
            {
                Logger.WriteException(ex, nameof(ListAsync));
            }

            return null;
        }


        /// <summary>
        /// Asynchronous task that fetches a listing of the most recent documents, used as preview on the home page, together with the donations held in cache.
        /// </summary>
        public async Task<List<ActivityModel>> ListMostRecentDocuments(int limite = 3)
        {
            var localDonations = await GetCachedDonations(DateTime.Now.ToString("O"));
            // The null from an empty cache is replaced here so that server documents can be
            // appended.
            var output = localDonations ?? new List<ActivityModel>();

            // First filter : network access availability
            if (!IsNetworkAvailable)
                return output;

            // Second filter : authentication
            if (!IsUserAuthenticated)
            {
                // An authentication failure returns null, unlike the offline path, which still
                // returns the cached donations.
                if (!await UserService.TryAuthenticate())
                    return null;
            }

            var url = $"/atividades/ultimas?limite={limite}";
            var response = await ExecuteRequest(url, null, HttpMethod.Get);

            if (response?.StatusCode == HttpStatusCode.OK)
            {
                var documents = JsonConvert.DeserializeObject<List<ActivityModel>>(response.Data);

                output.AddRange(documents);

                // Cached donations come first, so they take priority in the returned preview.
                return output.Take(limite).ToList();
            }
            return output;
        }

        private async Task<List<ActivityModel>> GetCachedDonations(string reference)
        {
            List<ActivityModel> output = null;
            // The reference must be parseable by DateTime.Parse, such as the round-trip "O" string
            // passed by ListMostRecentDocuments. Only records created at or before that instant
            // are included.
            var dataref = DateTime.Parse(reference);

            var receipts = await LocalDataContext.Instance.Cupom.Where(c => c.DataCriacao <= dataref).ToListAsync();

            foreach (var receipt in receipts)
            {
                // The list is created lazily, so the result is null rather than empty when no
                // cached records match. Callers must handle null.
                output ??= new List<ActivityModel>();

                output.Add(new ActivityModel()
                {
                    CodigoAtividade = receipt.ID.GetValueOrDefault(),
                    CNPJEstabelecimento = receipt.CNPJEstabelecimento,
                    DataDocumento = receipt.DataNota,
                    NomeEstabelecimento = receipt.NomeEstabelecimento,
                    NumeroDocumento = int.Parse(receipt.NumeroNota),
                    TipoAtividade = TipoAtividadeEnum.Doacao,
                    ValorDocumento = receipt.Valor,
                    DescricaoResumida = receipt.Status == CupomStatusEnum.ERROR ? receipt.Erro : "Aguardando conexão com a internet.",
                    Status = receipt.Status
                });
            }

            return output;
        }
        /// <summary>
        /// Asynchronous task that attempts to reject a fiscal receipt.
        /// </summary>
        public async Task<bool> RejectDocument(long ID, DateTime data_nota)
        {
            var url = $"/documentos/{ID}";
            // The document date is passed as a yyyy-MM-dd string with the DELETE request.
            var response = await ExecuteRequest(url, data_nota.ToString("yyyy-MM-dd"), HttpMethod.Delete);

            // Only 204 No Content counts as a successful rejection. Every other outcome returns
            // false.
            if (response?.StatusCode == HttpStatusCode.NoContent)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Asynchronous task that attempts to show or hide a fiscal document from the historic listings.
        /// </summary>
        /// <param name="show">A flag specifying whether the document should be shown or hidden.</param>
        public async Task<bool> ShowDocument(long ID, DateTime data_nota, bool show)
        {
            var url = $"/documentos/{ID}/exibir";
            // The body is serialized as {"exibir": bool, "data": date}, and the same shape is used
            // for donations.
            dynamic data = new { exibir = show, data = data_nota };
            var response = await ExecuteRequest(url, JsonConvert.SerializeObject(data), HttpMethod.Put, null);

            // Success requires exactly 204. A 200 with a body is reported as false.
            if (response?.StatusCode == HttpStatusCode.NoContent)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Asynchronous task that attempts to show or hide a donation record from the historic listings.
        /// </summary>
        /// <param name="ID">The unique ID of the donation record.</param>
        /// <param name="show">A flag specifying whether the donation should be shown or hidden.</param>
        public async Task<bool> ShowDonation(long ID, DateTime data_nota, bool show)
        {
            var url = $"/doacoes/{ID}/exibir";
            dynamic data = new { exibir = show, data = data_nota };
            // The donation visibility request uses the same body and success rule as the document
            // one; only the route differs.
            var response = await ExecuteRequest(url, JsonConvert.SerializeObject(data), HttpMethod.Put, null);

            if (response?.StatusCode == HttpStatusCode.NoContent)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
    }
}
