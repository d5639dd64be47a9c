/*
 * Declares the session, account and balance operations of the logged user, as a contract that also
 * extends IServiceContract. CurrentUser and CanAutoLogin are read-only here, while UseBiometrics
 * can also be set.
 */
using Symelix.NFP.App.Base;
using Symelix.NFP.App.Models;
using Symelix.NFP.Entity.Portable;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace Symelix.NFP.App.Contracts
{
    /// <summary>
    /// The user's session, account and password (UserService).
    /// </summary>
    public interface IUserService : IServiceContract
    {
        UserModel CurrentUser { get; }
        bool CanAutoLogin { get; }
        bool UseBiometrics { get; set; }
        Task<bool> IsRestricted();
        /// <summary>
        /// auto_login defaults to false for a login typed by the user.
        /// </summary>
        Task<UserModel> LoginAsync(string user_name, string password, bool auto_login = false);
        /// <summary>
        /// from_bio defaults to false; a fingerprint login passes true.
        /// </summary>
        Task<UserModel> AutoLogin(bool from_bio = false);
        Task<AutorizacaoEntity> GetPermission(AutorizacaoEnum permission);
        void Logoff();
        Task<decimal?> GetBalance(CancellationToken token);
        /// <summary>
        /// Without a count, at most 5 transactions are asked for.
        /// </summary>
        Task<List<MovimentacaoEntity>> GetLastTransactionsAsync(CancellationToken token, int number_of_transactions = 5);
        Task<bool> TransferAsync(TransferenciaEntity transfer);
        void RemoveAlerts();
        Task<TransferenciaEntity> GetDefaultTransferInfo();
        Task<bool> UpdatePassword(string user, SenhaUsuarioEntity password);
    }
}
