/*
 * Declares the asynchronous charity operations: favourites, searches by filters or by CNPJ, and
 * storing and reading the last charity chosen. It extends IServiceContract.
 */
using Symelix.NFP.App.Base;
using Symelix.NFP.App.Models;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace Symelix.NFP.App.Contracts
{
    /// <summary>
    /// Charities: search, favourites and the last one chosen (PhilanthropicOrganizationService).
    /// </summary>
    public interface IPhilanthropicOrganizationService : IServiceContract
    {
        /// <summary>
        /// force_update defaults to false.
        /// </summary>
        Task<List<EntidadeFilantropicaModel>> GetFavorites(CancellationToken token, bool force_update = false);
        Task<bool> AddToFavorites(int id);
        Task<bool> RemoveFromFavorites(int id);
        /// <summary>
        /// Both searches page from pagina 1 with 20 items unless the caller asks otherwise, and
        /// both take a token so a search can be cancelled.
        /// </summary>
        Task<EntidadeFilantropicaOutput> SearchByFilters(string municipio, string area, string razao_social, CancellationToken token, int pagina = 1, int limite = 20);
        Task<EntidadeFilantropicaOutput> SearchByCNPJ(string cnpj, CancellationToken token, int pagina = 1, int limite = 20);
        Task<bool> CacheLastSelectedOrganization(LastSelectedOrganizationModel organization);
        Task<LastSelectedOrganizationModel> GetLastSelectedOrganization();
    }
}
