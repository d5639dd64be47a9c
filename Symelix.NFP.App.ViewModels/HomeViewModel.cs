/*
 * Loads the user's most recent documents into List, keeps an Alerts collection, and routes the
 * screen's commands either to page pushes or to MessagingCenter messages. LoadList wraps
 * ReloadList with an IsLoadingList guard and sets IsListFilled once the fetch ends. Subscribe
 * links the "update_donation_list" message to LoadList, and Unsubscribe drops that link.
 * CheckStatus keeps one maintenance alert at index 0 of Alerts and creates Alerts if it is null.
 * LoadAlerts then appends the current user's alerts, so it expects CheckStatus to have run first.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Symelix.NFP.App.Base;
using Symelix.NFP.App.Contracts;
using Symelix.NFP.App.Models;
using Symelix.NFP.Entity.Portable;
using Xamarin.Forms;

namespace Symelix.NFP.App.ViewModels
{
    public class HomeViewModel : BalanceViewModel
    {
        public HomeViewModel()
            : base()
        {
            // The empty-state text is set here so it shows before any load; ReloadList sets it
            // again before every fetch.
            TextMessage = "Não há documento registrado nos últimos 3 meses.";
        }

        private string _text_message;
        private ObservableCollection<ActivityViewModel> _list;
        private bool _is_loading_list;
        private bool _is_list_filled;
        private ObservableCollection<KeyValuePair<string, string>> _alerts;

        public ObservableCollection<ActivityViewModel> List
        {
            get { return _list; }
            set { SetProperty(ref _list, value); }
        }

        /// <summary>
        /// Each read builds a new Command. This one calls ReloadList directly, so it skips the
        /// IsLoadingList guard and leaves IsListFilled unchanged.
        /// </summary>
        public Command LoadListCommand
        {
            get
            {
                return new Command(async () => await ReloadList());
            }
        }

        public Command CartaoNFPCommand
        {
            get
            {
                return new Command(async () => await PushPageAsync("CartaoNFPPage"));
            }
        }

        public Command GerenciadorCommand
        {
            get
            {
                return new Command(async () => await PushPageAsync("GerenciadorFinanceiroPage"));
            }
        }

        /// <summary>
        /// The message is sent with this instance as sender, typed as BaseViewModel, so only
        /// subscribers registered for BaseViewModel and "go_transfer" receive it.
        /// </summary>
        public Command SaldoCommand
        {
            get
            {
                return new Command(() => MessagingCenter.Send<BaseViewModel>(this, "go_transfer"));
            }
        }

        public Command ShowListCommand
        {
            get
            {
                return new Command(() => MessagingCenter.Send<BaseViewModel>(this, "show_list"));
            }
        }

        public Command AbrirTelaScannerCommand
        {
            get
            {
                return new Command(async () =>
                {
                    // The permission check runs first; when it returns false, no message is sent.
                    if (!await HasPermission(AutorizacaoEnum.EfetuarDoacao))
                        return;

                    MessagingCenter.Send<BaseViewModel>(this, "read_QRCode");
                });
            }
        }

        public bool IsLoadingList
        {
            get { return _is_loading_list; }
            set { SetProperty(ref _is_loading_list, value); }
        }

        public bool IsListFilled
        {
            get { return _is_list_filled; }
            set { SetProperty(ref _is_list_filled, value); }
        }

        public ObservableCollection<KeyValuePair<string, string>> Alerts
        {
            get { return _alerts; }
            set { SetProperty(ref _alerts, value); }
        }

        public string TextMessage
        {
            get { return _text_message; }
            set { SetProperty(ref _text_message, value); }
        }

        /// <summary>
        /// The user service is looked up on every read; with no current user, the ?. yields null.
        /// </summary>
        public string UserName
        {
            get
            {
                var user_service = GetService<IUserService>();

                return user_service.CurrentUser?.Nome;
            }
        }

        public string UserCode
        {
            get
            {
                var user_service = GetService<IUserService>();

                return UtilValidation.FormatCPF(user_service.CurrentUser?.CPFCNPJ);
            }
        }

        /// <summary>
        /// The handler goes through LoadList, not ReloadList, so a message that arrives while a
        /// load is running is dropped by the IsLoadingList guard.
        /// </summary>
        public void Subscribe()
        {
            MessagingCenter.Subscribe<BaseViewModel>(
                this,
                "update_donation_list",
                async vm => await LoadList()
            );
        }

        public void Unsubscribe()
        {
            MessagingCenter.Unsubscribe<BaseViewModel>(this, "update_donation_list");
        }

        /// <summary>
        /// Each call assigns a brand-new collection to List, so bindings see a new instance. A null
        /// or empty result gives an empty collection, never null. Exceptions are not caught here
        /// and reach the caller.
        /// </summary>
        private async Task ReloadList()
        {
            var service = GetService<IActivitiesService>();

            TextMessage = "Não há documento registrado nos últimos 3 meses.";

            var list = await service.ListMostRecentDocuments(3);

            if (list?.Count > 0)
            {
                List = new ObservableCollection<ActivityViewModel>(
                    list.Select(a => ActivityViewModel.FromModel(a))
                );
            }
            else
            {
                List = new ObservableCollection<ActivityViewModel>();
            }
        }

        public async Task LoadList()
        {
            // A second call while a load is running returns at once rather than starting a
            // parallel fetch.
            if (IsLoadingList)
                return;

            IsLoadingList = true;

            try
            {
                await ReloadList();
            }
            catch (Exception ex)
            {
                Logger.WriteException(ex, "LoadList");
            }
            finally
            {
                IsLoadingList = false;
                // This is computed in finally from whatever List holds. If the fetch throws, the
                // previous list's state stands; for example, after an earlier load of 2 documents
                // it stays true.
                IsListFilled = List?.Count > 0;
            }
        }

        /// <summary>
        /// Refreshes the maintenance alert from the service's online check and raises a change for
        /// Alerts even when nothing moved.
        /// </summary>
        public async Task CheckStatus()
        {
            var service = GetService<ISettingsService>();

            var isOnline = await service.IsServiceOnline();

            if (Alerts == null)
                Alerts = new ObservableCollection<KeyValuePair<string, string>>();

            // Only index 0 is checked because this method only inserts there. Offline twice in a
            // row: the old entry is removed and a new one inserted, leaving one copy. Offline then
            // online: it is removed and nothing is added.
            if (Alerts.Count() > 0)
            {
                if (Alerts.First().Key == "Sistema em Manutenção")
                    Alerts.RemoveAt(0);
            }

            if (!isOnline)
            {
                Alerts.Insert(0, new KeyValuePair<string, string>("Sistema em Manutenção",
                                                                  "Sistema temporariamente indisponível."));
            }

            OnPropertyChanged(nameof(Alerts));
        }

        /// <summary>
        /// Alerts must already be non-null, because Add has no null check; CheckStatus creates the
        /// collection. Each call appends the user's alerts again, so calling twice duplicates them.
        /// </summary>
        public void LoadAlerts()
        {
            var user_service = GetService<IUserService>();

            if (user_service != null)
            {
                if (user_service.CurrentUser?.Alertas?.Count > 0)
                {
                    foreach (var item in user_service.CurrentUser.Alertas)
                    {
                        Alerts.Add(new KeyValuePair<string, string>(item.Titulo, item.Mensagem));
                        // A change notification is raised once per added item, not once after the
                        // loop.
                        OnPropertyChanged(nameof(Alerts));
                    }
                }
            }
        }

        public async Task LoadDomains()
        {
            // A WebException is ignored without logging, so a network failure here is silent. Any
            // other exception is logged and swallowed.
            try
            {
                var domain = GetService<IDomainService>();

                await domain.AddCitiesToCacheAsync(force_update: false);
            }
            catch (System.Net.WebException)
            {
            }
            catch (Exception ex)
            {
                Logger.WriteException(ex, "LoadDomains");
            }
        }

        public async Task ReadQRCodeData(string data)
        {
            // The raw QR code text is passed unchanged as the new page's parameter.
            await PushPageAsync("DadosCupomPage", param: data);
        }
    }
}
