/*
 * Declares navigation to pages named by string, with pages registered by type, optional
 * parameters, and separate stack and modal push and pop operations.
 */
using System.Threading.Tasks;

namespace Symelix.NFP.App.Base
{
    public interface INavigationService
    {
        void RegisterPage<T>();
        Task Navigate(string page, object param = null);
        void SetMainPage(string page, object param = null);
        Task PopToRoot();
        Task PopPage();
        Task PushModal(string page, object param = null);
        Task PopModal();
    }
}
