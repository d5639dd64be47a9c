/*
 * Drives the statement page. The "update_transactions" message reloads the balance and then sets
 * LoadingLastTransactions, whose setter loads the movements into List and clears the flag again. A
 * password typed in the login view runs a password login for the current user and raises
 * CredentialUpdated on success. The transfer page opens only after OpeningTransPage has been set
 * to true.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Symelix.NFP.App.Base;
using Symelix.NFP.App.Contracts;
using Symelix.NFP.Entity.Portable;
using Xamarin.Forms;

namespace Symelix.NFP.App.ViewModels
{
    /// <summary>
    /// The statement: the balance and the last movements, shown after a recent password login.
    /// </summary>
    public class TransferListViewModel : BalanceViewModel
    {
        private readonly IUserService _service;
        private ObservableCollection<TransactionViewModel> _list;
        private bool _show_transfers_info;
        private bool _show_login_info;
        private bool _loading_last_transactions;

        public TransferListViewModel() : base()
        {
            _service = GetService<IUserService>();
            // OpeningTransPage works as a one-shot gate: it is cleared before the push, so a
            // second tap while the page opens pushes nothing until someone sets it again.
            OpenTransferPageCommand = new Command(async () =>
            {
                if (!OpeningTransPage)
                    return;
                OpeningTransPage = false;
                await PushPageAsync("TransferenciaPage");
            });
            // Balance first, then the movements: setting LoadingLastTransactions to true is what
            // starts LoadTransactions through its setter.
            MessagingCenter.Subscribe<BaseViewModel>(this, "update_transactions", async (sender) =>
            {
                TransactionsLoaded = false;
                await LoadUserBalance();
                LoadingLastTransactions = true;
            });
        }

        public event Action CredentialUpdated;

        public ObservableCollection<TransactionViewModel> List
        {
            get => _list;
            // IsListFilled is derived from List, so it is raised together with it.
            set => SetProperty(ref _list, value, () => OnPropertyChanged(nameof(IsListFilled)));
        }

        /// <summary>
        /// A null List makes the lifted comparison false, so the list counts as not filled.
        /// </summary>
        public bool IsListFilled => List?.Count > 0;

        public bool ShowTransfersInfo
        {
            get => _show_transfers_info;
            set => SetProperty(ref _show_transfers_info, value);
        }

        public bool ShowLoginInfo
        {
            get => _show_login_info;
            set => SetProperty(ref _show_login_info, value);
        }

        public bool OpeningTransPage { get; set; }

        public bool TransactionsLoaded { get; set; }

        /// <summary>
        /// True only when the last password login was within 30 minutes; a login 25 minutes ago
        /// gives true, 31 minutes ago gives false, and a null user gives false.
        /// </summary>
        public bool RecentlyAuthenticated => _service.CurrentUser?.LastPasswordLogin >= DateTime.Now.AddMinutes(-30);

        /// <summary>
        /// Setting it to true loads the last movements; it falls back to false when they are in.
        /// </summary>
        public bool LoadingLastTransactions
        {
            get => _loading_last_transactions;
            // Only true starts a load; the false set in LoadTransactions' finally block does not
            // load again.
            set => SetProperty(ref _loading_last_transactions, value, async () =>
            {
                if (value)
                    await LoadTransactions();
            });
        }

        public Command OpenTransferPageCommand { get; }

        private async Task LoadTransactions()
        {
            try
            {
                var movements = await _service.GetLastTransactionsAsync(CancellationToken.None);
                // A null answer is treated as no movements; the rest are sorted newest first. For
                // two movements on one day and one on the day before, ShowDate comes out true,
                // false, true.
                var items = (movements ?? Enumerable.Empty<MovimentacaoEntity>()).OrderByDescending(m => m.TimeStamp)
                    .Select(m => new TransactionViewModel(m)).ToList();
                // The date is shown once, on the first movement of each day.
                for (int i = 0; i < items.Count; i++)
                    items[i].ShowDate = i == 0 || items[i].Data.Date != items[i - 1].Data.Date;
                // List is replaced even when empty, so the page sees IsListFilled turn false.
                List = new ObservableCollection<TransactionViewModel>(items);
                // Stays false when the service returned null, even though List was set to an empty
                // collection.
                TransactionsLoaded = movements != null;
            }
            catch (Exception ex)
            {
                await ShowMessage(ex.Message);
            }
            finally
            {
                // Clears the flag on success and on failure alike, so a later true can load again.
                LoadingLastTransactions = false;
            }
        }

        /// <summary>
        /// The password typed in the page's login view: a password login, then the statement.
        /// </summary>
        public async void UpdateCredentials(object sender, string password)
        {
            try
            {
                // Logs in again with the current user's CPFCNPJ; a null CurrentUser throws here
                // and the message is shown.
                var user = await _service.LoginAsync(_service.CurrentUser.CPFCNPJ, password);
                // A failed or unauthenticated login leaves the login view as it is.
                if (user?.IsAuthenticated != true)
                    return;
                ShowLoginInfo = false;
                CredentialUpdated?.Invoke();
            }
            catch (Exception ex)
            {
                await ShowMessage(ex.Message);
            }
        }

        public override void Dispose()
        {
            // Stops a disposed view model from reloading when the message is sent again.
            MessagingCenter.Unsubscribe<BaseViewModel>(this, "update_transactions");
            base.Dispose();
        }
    }

    /// <summary>
    /// One movement of the statement.
    /// </summary>
    public class TransactionViewModel
    {
        public TransactionViewModel(MovimentacaoEntity entity)
        {
            Data = entity.TimeStamp;
            Descricao = entity.DescricaoMovimentacao;
            Valor = entity.ValorMovimentacao;
        }

        public DateTime Data { get; }
        public bool ShowDate { get; set; }
        public string Descricao { get; }
        public decimal Valor { get; }
        /// <summary>
        /// Negative values are red; zero and positive values are green.
        /// </summary>
        public Color LabelColor => Valor < 0 ? Color.Red : Color.Green;
    }
}
