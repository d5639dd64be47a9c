/*
 * Declares one property reporting whether network access is currently available.
 */
namespace Symelix.NFP.App.Base
{
    public interface IServiceContract
    {
        bool IsNetworkAvailable { get; }
    }
}
