/*
 * Declares an asynchronous call that opens a given URL in a browser.
 */
using System.Threading.Tasks;

namespace Symelix.NFP.App.Base
{
    public interface IPlugins
    {
        Task OpenBrowser(string url);
    }
}
