/*
 * Shows the user's balance and recent transactions once they are authenticated, and otherwise
 * slides a login view over the page. When the page appears, a recent authentication leads to
 * CheckLastLogin; if there was none, the login view comes up and its credential check reaches the
 * view model. The view model's CredentialUpdated event then routes back into CheckLastLogin.
 */
using Symelix.NFP.App.ViewModels;
using System;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Symelix.NFP.App.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ExtratoPage : Controls.ActionPage
    {
        #region | Construtores |

        public ExtratoPage()
        {
            InitializeComponent();

            // Both handlers together close the loop from the login view back to this page's
            // CheckLastLogin.
            loginView.CheckCredentials += ViewModel.UpdateCredentials;
            ViewModel.CredentialUpdated += ViewModel_CredentialUpdated;

            if (Device.RuntimePlatform == Device.iOS)
            {
                Icon = "ic_receipt";
            }
        }

        #endregion | Construtores |

        #region | Eventos |

        private async void ViewModel_CredentialUpdated()
        {
            await CheckLastLogin();
        }

        private void ExtratoPage_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            // Clearing the selection right after a tap leaves no row highlighted and lets the same
            // row be tapped again.
            if (lstTransactions.SelectedItem != null)
                lstTransactions.SelectedItem = null;
        }

        protected override async void OnAppearing()
        {
            base.OnAppearing();

            // Both info flags are reset first so that only the branch taken below turns one back
            // on.
            ViewModel.ShowTransfersInfo = false;
            ViewModel.ShowLoginInfo = false;
            ViewModel.OpeningTransPage = true;

            if (ViewModel.RecentlyAuthenticated)
            {
                ViewModel.ShowTransfersInfo = true;

                await CheckLastLogin();
            }
            else
            {
                ClearItems();

                ViewModel.ShowLoginInfo = true;
                // Moving to (0,0) brings the login view into place; OnDisappearing pushes it down
                // by the layout's height.
                await loginView.TranslateTo(0, 0, 200); // Exibe p/ fazer o login
            }
        }

        protected override void OnDisappearing()
        {
            loginView.TranslateTo(0, mainLayout.Height, 200); // Oculta a tela de login

            base.OnDisappearing();
        }

        #endregion | Eventos |

        #region | Métodos privados |

        public async Task CheckLastLogin()
        {
            await ViewModel.LoadUserBalance();

            // The transfer button is added only when the toolbar is empty, so repeated logins
            // don't add duplicates.
            if (ActionItems == null || ActionItems.Count == 0)
            {
                ToolbarItem item = new ToolbarItem
                {
                    Icon = (Device.RuntimePlatform == Device.iOS ? "ic_add" : "ic_attach_money_black_24dp"),
                    Command = ViewModel.OpenTransferPageCommand
                };
                AddItems(item);
            }

            // Only requests a load when transactions aren't loaded yet, so reappearing doesn't
            // refetch.
            if (!ViewModel.TransactionsLoaded)
            {
                ViewModel.LoadingLastTransactions = true;
            }

            ViewModel.ShowTransfersInfo = true;
        }

        public void ReloadList(object sender, EventArgs e)
        {
            // Unlike CheckLastLogin, this ignores TransactionsLoaded and always requests a reload.
            ViewModel.LoadingLastTransactions = true;
        }

        #endregion | Métodos privados |
    }
}
