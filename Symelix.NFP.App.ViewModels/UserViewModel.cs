using System;
using System.Threading.Tasks;
using Symelix.NFP.App.Base;
using Symelix.NFP.App.Contracts;
using Symelix.NFP.App.Models;
using Xamarin.Forms;

namespace Symelix.NFP.App.ViewModels
{
    /// <summary>
    /// The user of the app: the stored login, the password and biometric logins, and the logoff.
    /// </summary>
    public class UserViewModel : BaseViewModel
    {
        private readonly IUserService _service;
        private string _user_name;
        private string _name;
        private string _password;
        private bool _is_user_logged;

        public UserViewModel() : base()
        {
            _service = GetService<IUserService>();
            FromModel(_service.CurrentUser);
        }

        public string UserName
        {
            get => _user_name;
            set => SetProperty(ref _user_name, value, () => OnPropertyChanged(nameof(FormattedUserName)));
        }

        public string FormattedUserName => UtilValidation.FormatCPF(UserName);

        public string Name
        {
            get => _name;
            set => SetProperty(ref _name, value);
        }

        public string Password
        {
            get => _password;
            set => SetProperty(ref _password, value);
        }

        public bool IsUserLogged
        {
            get => _is_user_logged;
            set => SetProperty(ref _is_user_logged, value);
        }

        public bool CanAutoLogin => _service.CanAutoLogin;

        public bool IsBioAuthAvailable => DependencyService.Get<IBioAuthenticationService>()?.IsAvailable() ?? false;

        public bool UseBiometrics
        {
            get => _service.UseBiometrics;
            set { _service.UseBiometrics = value; OnPropertyChanged(); }
        }

        public DateTime? GetLastLogin() => _service.CurrentUser?.LastLogin;

        /// <summary>
        /// Logs the stored user in again; without a connection the stored user stays as it is.
        /// </summary>
        public async Task<bool> Login()
        {
            try
            {
                return FromModel(await _service.AutoLogin());
            }
            catch (Exception ex)
            {
                Logger.WriteException(ex, nameof(Login));
                return false;
            }
        }

        /// <summary>
        /// Logs in with the CPF and password typed; the service's exceptions reach the caller.
        /// </summary>
        public async Task<bool> LoginWithPassword() => FromModel(await _service.LoginAsync(UserName, Password));

        /// <summary>
        /// Asks for the fingerprint, then logs the stored user in.
        /// </summary>
        public async Task<bool> LoginWithBiometrics()
        {
            var result = await DependencyService.Get<IBioAuthenticationService>().Authenticate(UserName);
            return result == BiometricsAuthenticationResult.Success && FromModel(await _service.AutoLogin(true));
        }

        public void Logoff()
        {
            _service.Logoff();
            MessagingCenter.Send<BaseViewModel>(this, "app_logoff");
        }

        private bool FromModel(UserModel user)
        {
            if (user == null)
                return false;

            UserName = user.CPFCNPJ;
            Name = user.Nome;
            IsUserLogged = user.IsAuthenticated;
            return IsUserLogged;
        }
    }
}
