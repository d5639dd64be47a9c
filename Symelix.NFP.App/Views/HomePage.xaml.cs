/*
 * Routes messages from view models to navigation for the root page of a Xamarin.Forms stack, and
 * refreshes that page's data each time it appears. The constructor subscribes the navigation
 * handlers once for the page's lifetime. OnAppearing adds the QR-scan handler, which
 * OnDisappearing removes, and re-subscribes the domain refresh. Each appearance reloads the
 * balance and status. At most once every five minutes it also logs in, reloads the list and
 * domains, and loads alerts the first time.
 */
using Symelix.NFP.App.Base;
using Symelix.NFP.App.Controls;
using Symelix.NFP.App.Helpers;
using Symelix.NFP.App.ViewModels;
using System;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace Symelix.NFP.App.Views
{
    public partial class HomePage : ContentPage
    {
        /// <summary>
        /// Set on the first reload cycle so alerts are fetched once per page instance.
        /// </summary>
        bool _alerts_loaded = false;
        /// <summary>
        /// MinValue makes the first appearance always pass the five-minute check.
        /// </summary>
        DateTime _lastLoaded = DateTime.MinValue;

        public HomePage()
        {
            InitializeComponent();
            // Done here rather than in OnAppearing, since OnDisappearing never removes these, so
            // they keep working while other pages are on top.
            SubscribeNavigations();
            ViewModel.Subscribe();

            Title = "Nota Fiscal Paulista";
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            try
            {
                // The flag is set before the push, so later appearances skip the tutorial.
                if (!Settings.SeenTutorial)
                {
                    Settings.SeenTutorial = true;

                    Navigation.PushModalAsync(new TutorialPage());
                }
            }
            catch (Exception ex)
            {
                Logger.WriteException(ex, nameof(OnAppearing));
            }

            // Removed in OnDisappearing, so the scanner only opens while this page is visible;
            // go_donation relies on this by popping to root before sending read_QRCode.
            MessagingCenter.Subscribe<BaseViewModel>(this, "read_QRCode", async (vm) =>
            {
                await ScannerHelper.Open(this);
            });

            // Kept while other pages are on top; unsubscribed first so it is subscribed only once.
            MessagingCenter.Unsubscribe<BaseViewModel>(this, "updateDomains");
            MessagingCenter.Subscribe<BaseViewModel>(this, "updateDomains", async (vm) => await ViewModel.LoadDomains());

            MessagingCenter.Send<BaseViewModel>(ViewModel, "donate");

            // Runs on every appearance, one after the other, regardless of the five-minute window
            // below.
            Device.BeginInvokeOnMainThread(async () =>
            {
                await ViewModel.LoadUserBalance();
                await ViewModel.CheckStatus();
            });

            // If the last load was at minute 0, appearing at minute 4 skips this block and
            // appearing at minute 6 reloads. The timestamp is set before the async work, so a
            // quick re-appearance won't start a second load.
            if (_lastLoaded < DateTime.Now.AddMinutes(-5))
            {
                // Carrega informações do Usuário, login
                _lastLoaded = DateTime.Now;

                // Carrega lista de atividades e domínios
                Device.BeginInvokeOnMainThread(async () =>
                {
                    // Realiza o login, caso não o tenha feito recentemente
                    var vm = new UserViewModel();
                    var last_login = vm.GetLastLogin();
                    // A missing last login forces a login; one within the last 20 seconds is
                    // reused.
                    if (!last_login.HasValue || last_login < DateTime.Now.AddSeconds(-20))
                    {
                        await vm.Login();
                    }

                    // The list and domains are loaded only after any login has finished.
                    await ViewModel.LoadList();
                    await ViewModel.LoadDomains();

                    LoadAlerts();
                });
            }
        }

        /// <summary>
        /// After the delay the action runs inside a continuation, which is not necessarily on the
        /// main thread.
        /// </summary>
        protected async Task WaitAndExecute(int milisec, Action actionToExecute)
        {
            await Task.Delay(milisec).ContinueWith(t =>
            {
                actionToExecute.Invoke();
            });
        }

        protected override void OnDisappearing()
        {
            // updateDomains and the navigation handlers stay subscribed.
            MessagingCenter.Unsubscribe<BaseViewModel>(this, "show_alerts");
            MessagingCenter.Unsubscribe<BaseViewModel>(this, "read_QRCode");
            base.OnDisappearing();
        }

        private void LoadAlerts()
        {
            if (!_alerts_loaded)
            {
                // apenas na primeira vez
                _alerts_loaded = true;

                ViewModel.LoadAlerts();
            }
        }

        private void SubscribeNavigations()
        {
            MessagingCenter.Subscribe<BaseViewModel>(this, "go_transfer", async (sender) =>
            {
                // Each handler hides the menu, then pops to root so the new page sits directly
                // above home.
                MessagingCenter.Send(this as Page, "hide_menu");
                await Navigation.PopToRootAsync();
                await Navigation.PushAsync(new ExtratoPage());
            });

            MessagingCenter.Subscribe<BaseViewModel>(this, "go_card", async (sender) =>
            {
                MessagingCenter.Send(this as Page, "hide_menu");
                await Navigation.PopToRootAsync();
                await Navigation.PushAsync(new CartaoNFPPage());
            });

            MessagingCenter.Subscribe<BaseViewModel>(this, "go_donation", async (sender) =>
            {
                MessagingCenter.Send(this as Page, "hide_menu");
                await Navigation.PopToRootAsync();


                // Instead of pushing a page, this reuses the read_QRCode handler, which is active
                // now that home is visible again.
                MessagingCenter.Send<BaseViewModel>(ViewModel, "read_QRCode");
            });

            MessagingCenter.Subscribe<BaseViewModel>(this, "go_donation_cpf", async (sender) =>
            {
                MessagingCenter.Send(this as Page, "hide_menu");
                await Navigation.PopToRootAsync();
                await Navigation.PushAsync(new DoacaoCPFPage());
            });

            MessagingCenter.Subscribe<BaseViewModel>(this, "go_fin_management", async (sender) =>
            {
                MessagingCenter.Send(this as Page, "hide_menu");
                await Navigation.PopToRootAsync();
                await Navigation.PushAsync(new GerenciadorFinanceiroPage());
            });

            MessagingCenter.Subscribe<BaseViewModel>(this, "show_list", async (sender) =>
            {
                MessagingCenter.Send(this as Page, "hide_menu");

                await Navigation.PopToRootAsync();

                // A sender that is not a HomeViewModel, or one with an empty list, opens the list
                // with no date. Otherwise the first item's DataNota is passed.
                var vm = sender as HomeViewModel;

                if (vm?.List?.Count > 0)
                    await Navigation.PushAsync(new ListaAtividadesPage(vm.List.FirstOrDefault().DataNota));
                else
                    await Navigation.PushAsync(new ListaAtividadesPage());
            });

            MessagingCenter.Subscribe<BaseViewModel>(this, "go_home", async (sender) =>
            {
                MessagingCenter.Send(this as Page, "hide_menu");
                await Navigation.PopToRootAsync();
            });

            MessagingCenter.Subscribe<BaseViewModel>(this, "about", async (sender) =>
            {
                MessagingCenter.Send(this as Page, "hide_menu");
                // Shown modally and wrapped in its own NavigationPage, without popping to root.
                await Navigation.PushModalAsync(new NavigationPage(new SobrePage()));
            });

            MessagingCenter.Subscribe<BaseViewModel>(this, "tutorial", async (sender) =>
            {
                MessagingCenter.Send(this as Page, "hide_menu");
                await Navigation.PushModalAsync(new TutorialPage());
            });

            MessagingCenter.Subscribe<BaseViewModel>(this, "change_password", async (sender) =>
            {
                MessagingCenter.Send(this as Page, "hide_menu");
                // Unlike most handlers, this one pushes onto the current stack without popping to
                // root.
                await Navigation.PushAsync(new TrocarSenhaPage());
            });
        }
    }
}
