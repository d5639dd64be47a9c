/*
 * Sets up the Xamarin.Forms application: it registers navigation pages, builds one shared
 * MainViewModel and picks the first page from the user's auto-login and biometric settings.
 * MessagingCenter wires the rest together: regaining internet access broadcasts "donate" and
 * "updateDomains", "do_feedback" runs a static callback, and "app_logoff" resets the user and
 * returns to login. The "donate" handler runs one donation sync at a time and announces
 * "update_donation_list" when the sync reports success. OnStart starts App Center analytics and
 * crash reporting.
 */
using System;
using Symelix.NFP.App.Views;
using Microsoft.AppCenter;
using Microsoft.AppCenter.Crashes;
using Microsoft.AppCenter.Analytics;
using Symelix.NFP.App.ViewModels;

using Xamarin.Forms;

using Xamarin.Essentials;
using Symelix.NFP.App.Base;

namespace Symelix.NFP.App
{
    public partial class App : Application
    {
        /// <summary>
        /// The do_feedback handler reads this field when the message arrives, so a value stored
        /// after the handler is subscribed still takes effect; while it is null the message does
        /// nothing.
        /// </summary>
        public static System.Action FeedbackAction = null;



        static MainViewModel _main_vm;

        public App()
        {
            InitializeComponent();

            // Navigation Service Register can go here

            var nav = DependencyService.Get<INavigationService>();
            // With no navigation service registered, page registration is skipped and the first
            // page is still created directly below.
            if (nav != null)
            {
                nav.RegisterPage<LoginPage>();
                nav.RegisterPage<MainPage>();
                nav.RegisterPage<CartaoNFPPage>();
                nav.RegisterPage<ExtratoPage>();
                nav.RegisterPage<DadosCupomManualPage>();
                nav.RegisterPage<DadosCupomPage>();
                nav.RegisterPage<DonationResultPage>();
                nav.RegisterPage<TransferenciaPage>();
                nav.RegisterPage<FiltrarEntidadesPage>();
                nav.RegisterPage<SobrePage>();
                nav.RegisterPage<ListarDoacaoManualPage>();
                nav.RegisterPage<DoacaoManualChaveAcessoPage>();
                nav.RegisterPage<ExemploDocumentoPage>();
                nav.RegisterPage<DonationDetailPage>();
                nav.RegisterPage<CachedDonationDetailPage>();
                nav.RegisterPage<TrocarSenhaPage>();
                nav.RegisterPage<GerenciadorFinanceiroPage>();
                nav.RegisterPage<ReceiptDetailPage>();
                nav.RegisterPage<ListaAtividadesPage>();
                nav.RegisterPage<DoacaoCPFPage>();
                nav.RegisterPage<EditDoacaoCPFPage>();
            }

            _main_vm = new MainViewModel();

            RegisterDonateEvent();

            // Auto-login with biometrics available and enabled goes to LoginPage, auto-login
            // otherwise goes straight to MainPage, and no auto-login always goes to LoginPage.
            if (_main_vm.User.CanAutoLogin)
            {
                if (_main_vm.User.IsBioAuthAvailable && _main_vm.User.UseBiometrics)
                    this.MainPage = new LoginPage(_main_vm);
                else
                    this.MainPage = new MainPage(_main_vm);
            }
            else
                this.MainPage = new LoginPage(_main_vm);


            Connectivity.ConnectivityChanged += (s, e) =>
            {
                if (e.NetworkAccess == NetworkAccess.Internet)
                {
                    MessagingCenter.Send<BaseViewModel>(_main_vm, "donate");
                    MessagingCenter.Send<BaseViewModel>(_main_vm, "updateDomains");
                }
            };

            MessagingCenter.Subscribe<BaseViewModel>(this, "do_feedback", (BaseViewModel vm) => {FeedbackAction?.Invoke();});
            MessagingCenter.Subscribe<BaseViewModel>(this, "app_logoff", (BaseViewModel vm) => {

                // Replacing MainPage is a UI change, so it is marshalled to the main thread
                // whichever thread sent the message.
                Device.BeginInvokeOnMainThread(() => {


                    _main_vm.User = new ViewModels.UserViewModel();
                    this.MainPage = new LoginPage(_main_vm);
                    
                });
                
            });
        }

        private static object _lock_sync = new object();

        bool _syncing_donations;
        public void RegisterDonateEvent()
        {
            // Removing the old subscription first keeps repeated calls from stacking several
            // "donate" handlers.
            MessagingCenter.Unsubscribe<BaseViewModel>(this, "donate");
            MessagingCenter.Subscribe<BaseViewModel>(this, "donate", async (BaseViewModel b) => {

                bool acquired = false;
                try
                {
                    lock (_lock_sync)
                    {


                        // The check and set happen under the lock so two "donate" messages cannot
                        // both start a sync; the loser returns with acquired still false.
                        if (_syncing_donations == true)
                            return;
                        _syncing_donations = true;
                        acquired = true;
                    }

                    // The await sits outside the lock because C# does not allow await inside a
                    // lock block.
                    var result = await _main_vm.SyncDonations();
                    if (result)
                    {
                        MessagingCenter.Send<BaseViewModel>(_main_vm, "update_donation_list");
                    }
                }
                catch(Exception x)
                {
                    ; Logger.WriteException(x, "RegisterDonateEvent");
                }
                finally
                {
                    // Only the run that set the flag clears it, so an early return cannot release
                    // a sync that is still running.
                    if (acquired)
                        _syncing_donations = false;
                }
            });
        }

        protected override void OnStart()
        {
            base.OnStart();

            // Handle when your app starts

            AppCenter.Start("android={android-app-secret};" +
                   "ios={ios-app-secret}",
                   typeof(Analytics), typeof(Crashes));
        }

        /// <summary>
        /// The chained this() does all setup first, then the callback is stored for the do_feedback
        /// handler.
        /// </summary>
        public App(System.Action feedback) : this()
        {
            FeedbackAction = feedback;
        }
    }
}
