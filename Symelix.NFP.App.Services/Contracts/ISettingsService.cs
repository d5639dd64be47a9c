using Symelix.NFP.App.Base;
using System.Threading.Tasks;

namespace Symelix.NFP.App.Contracts
{
    /// <summary>
    /// The server's own settings (SettingsService).
    /// </summary>
    public interface ISettingsService : IServiceContract
    {
        Task<bool> IsServiceOnline();
    }
}
