/*
 * Declares async dialogs: a plain message and a confirmation whose task yields a bool, with
 * Portuguese default labels.
 */
using System.Threading.Tasks;

namespace Symelix.NFP.App.Base
{
    public interface IMessageService
    {
        Task ShowMessage(string message, string title = "Mensagem", string cancel = "OK");
        Task<bool> ShowConfirmation(string message, string title = "Mensagem", string accept = "Sim", string cancel = "Não");
    }
}
