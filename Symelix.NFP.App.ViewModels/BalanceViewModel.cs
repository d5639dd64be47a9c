/*
 * Base for view models that show the user's account balance, which is fetched only when the last
 * password login is recent. LoadUserBalance sets LoadingUserBalance while it runs. It sets
 * ShowUserBalance only when a balance actually comes back, so a view can bind these properties to
 * show a spinner, the amount, or nothing.
 */
using System;
using System.Threading.Tasks;
using Symelix.NFP.App.Base;
using Symelix.NFP.App.Contracts;

namespace Symelix.NFP.App.ViewModels
{
    public abstract class BalanceViewModel : BaseViewModel
    {
        #region Propriedades

        private decimal _user_balance;
        private bool _show_userbalance;
        private bool _loading_user_balance;

        public decimal UserBalance
        {
            get => _user_balance;
            set => SetProperty(ref _user_balance, value);
        }

        public bool ShowUserBalance
        {
            get => _show_userbalance;
            set => SetProperty(ref _show_userbalance, value);
        }

        public bool LoadingUserBalance
        {
            get => _loading_user_balance;
            set => SetProperty(ref _loading_user_balance, value);
        }
        #endregion

        #region Métodos
        public async Task LoadUserBalance()
        {
            // A call made while a load is running returns at once.
            if (LoadingUserBalance)
                return;

            LoadingUserBalance = true;

            // Hides the old amount during the load; it shows again only if this load returns a
            // balance.
            ShowUserBalance = false;

            var user = GetService<IUserService>().CurrentUser;
            var minuteCheck = DateTime.Now.AddMinutes(-30);
            // Skips the load when the last password login is more than 30 minutes old. A login at
            // 10:00 checked at 10:31 gives a cutoff of 10:01, so the method returns. A null user
            // makes the lifted comparison false, so the load goes ahead.
            if (user?.LastPasswordLogin < minuteCheck)
            {
                LoadingUserBalance = false;
                return;
            }

            decimal? balance = null;

            try
            {
                using (var vm = new TransferViewModel())
                {
                    balance = await vm.GetBalanceAsync();
                    // A null balance shows as zero, but the finally block leaves ShowUserBalance
                    // false.
                    UserBalance = balance ?? 0.0m;
                }
            }
            catch (Exception ex)
            {
                Logger.WriteException(ex, nameof(LoadUserBalance));
            }
            finally
            {
                LoadingUserBalance = false;
                ShowUserBalance = balance != null;
            }
        }
        #endregion
    }
}
