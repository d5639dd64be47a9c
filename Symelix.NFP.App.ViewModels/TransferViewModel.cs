using System.Threading;
using System.Threading.Tasks;
using Symelix.NFP.App.Contracts;

namespace Symelix.NFP.App.ViewModels
{
    /// <summary>
    /// Reads the user's balance for the pages that show it.
    /// </summary>
    public class TransferViewModel : BaseViewModel
    {
        public Task<decimal?> GetBalanceAsync() => GetService<IUserService>().GetBalance(CancellationToken.None);
    }
}
