/*
 * Declares the asynchronous operations for the user's receipts, donations, expenses and activity
 * list, as a contract that also extends IServiceContract. Each receipt, donation, hiding or
 * rejecting call takes an ID, and the hiding and rejecting calls also take the receipt date.
 */
using Symelix.NFP.App.Base;
using Symelix.NFP.App.Models;
using Symelix.NFP.Entity.Portable;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace Symelix.NFP.App.Contracts
{
    /// <summary>
    /// Receipts and donations of the user, with their details (ActivitiesService).
    /// </summary>
    public interface IActivitiesService : IServiceContract
    {
        Task<DoacaoEntity> GetDonationByID(long ID);
        Task<DoacaoEntity> GetCachedDonationByID(long ID);
        Task<List<ResumoGastoEntity>> GetExpenses(DateTime reference);
        Task<DocumentoFiscalEntity> GetReceiptByID(long ID);
        /// <summary>
        /// Paging defaults to page 1 with 20 items; last_activity is null unless the caller passes
        /// the last item it already holds.
        /// </summary>
        Task<ActivitiesOutput> ListAsync(string reference, List<TipoAtividadeEnum> atividades, RamoAtividadeEnum ramo, CancellationToken token, AtividadeEntity last_activity = null, int page = 1, int limit = 20);
        /// <summary>
        /// Without an argument the list holds at most 3 items.
        /// </summary>
        Task<List<ActivityModel>> ListMostRecentDocuments(int limite = 3);
        Task<bool> RejectDocument(long ID, DateTime data_nota);
        Task<bool> ShowDocument(long ID, DateTime data_nota, bool show);
        Task<bool> ShowDonation(long ID, DateTime data_nota, bool show);
    }
}
