/*
 * Runs the password and fingerprint logins through one Login helper. The helper blocks re-entry
 * with IsBusy, swaps the main page on success, and opens the password change page when the server
 * asks for one. It shows any other error as an alert.
 */
using System;
using System.Net;
using Symelix.NFP.App.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Symelix.NFP.App.Views
{
    /// <summary>
    /// Login with CPF and password, or with the fingerprint of the stored user.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LoginPage : ContentPage
    {
        /// <summary>
        /// Without an argument the page makes its own MainViewModel.
        /// </summary>
        public LoginPage() : this(new MainViewModel())
        {
        }

        public LoginPage(MainViewModel view_model)
        {
            InitializeComponent();
            ViewModel = view_model;
            // The page binds to the User view model, while the MainViewModel is handed on to
            // MainPage.
            BindingContext = ViewModel.User;
        }

        public MainViewModel ViewModel { get; set; }

        /// <summary>
        /// Per page instance, so a page shown again after a failed prompt does not ask for the
        /// fingerprint a second time.
        /// </summary>
        bool _bio_asked;

        protected override async void OnAppearing()
        {
            base.OnAppearing();

            // The fingerprint is asked once, when the stored user chose it; a failure leaves the
            // password login.
            var user = ViewModel.User;
            if (_bio_asked || !user.CanAutoLogin || !user.IsBioAuthAvailable || !user.UseBiometrics)
                return;
            // Set before the await, so an OnAppearing that runs again during the prompt does not
            // start a second one.
            _bio_asked = true;
            await Login(user.LoginWithBiometrics);
        }

        async void Login_Clicked(object sender, EventArgs e)
        {
            if (string.IsNullOrWhiteSpace(ViewModel.User.UserName) || string.IsNullOrWhiteSpace(ViewModel.User.Password))
            {
                await DisplayAlert("Mensagem", "Informe o CPF e a senha.", "OK");
                return;
            }
            // Login returns false only when the login itself failed; errors are already shown
            // inside it, so no second alert follows.
            if (!await Login(ViewModel.User.LoginWithPassword))
                await DisplayAlert("Mensagem", "Não foi possível realizar o login.", "OK");
        }

        async System.Threading.Tasks.Task<bool> Login(Func<System.Threading.Tasks.Task<bool>> login)
        {
            // A login already running returns true, so the caller shows no failure alert.
            if (ViewModel.User.IsBusy)
                return true;
            ViewModel.User.IsBusy = true;
            try
            {
                if (!await login())
                    return false;
                // MainPage gets the same MainViewModel, so the logged user carries over.
                Application.Current.MainPage = new MainPage(ViewModel);
            }
            catch (WebException ex) when (ex.Status == WebExceptionStatus.Success)
            {
                // The server asks for a new password before the login.
                await DisplayAlert("Mensagem", ex.Message, "OK");
                // The typed user name is passed to the password change page.
                await Navigation.PushModalAsync(new NavigationPage(new TrocarSenhaPage(ViewModel.User.UserName)));
            }
            catch (Exception ex)
            {
                await DisplayAlert("Mensagem", ex.Message, "OK");
            }
            finally
            {
                // Cleared on every path, including after an exception.
                ViewModel.User.IsBusy = false;
            }
            return true;
        }
    }
}
