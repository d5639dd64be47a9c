using Symelix.NFP.App.Base;
using Symelix.NFP.App.Models;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Symelix.NFP.App.Contracts
{
    /// <summary>
    /// Banks and cities, kept in the local cache (DomainService).
    /// </summary>
    public interface IDomainService : IServiceContract
    {
        Task<List<BankModel>> GetBanksAsync(bool force_update = false);
        Task<bool> AreCitiesUpToDate();
        Task<List<MunicipioModel>> GetCitiesByNameAsync(string name);
        Task AddCitiesToCacheAsync(bool force_update = false);
    }
}
