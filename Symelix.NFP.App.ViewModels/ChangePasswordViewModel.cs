/*
 * Drives the change-password screen: ChangePasswordCommand runs ChangePassword with the current,
 * new and confirmation passwords and a reminder. The account ID is taken from the current user
 * when the view model is built. After a successful update the flow depends on FromLogin. Coming
 * from login, it logs in again with the new password and replaces the main page; otherwise it pops
 * back to the previous page.
 */
using System;
using System.Threading.Tasks;
using Symelix.NFP.App.Contracts;
using Symelix.NFP.App.Models;
using Symelix.NFP.Entity.Portable;
using Xamarin.Forms;

namespace Symelix.NFP.App.ViewModels
{
    public class ChangePasswordViewModel : BaseViewModel
    {
        #region Propriedades
        private string _new_password;
        private string _confirm_password;
        private string _current_password;
        private string _reminder;
        private Command _change_password_command;
        private IUserService _user_service;

        public ChangePasswordViewModel() : base()
        {
            // The service is resolved once here; GetService throws if IUserService is not
            // registered, so construction fails as well.
            _user_service = GetService<IUserService>();
            _change_password_command = new Command(async () => { await ChangePassword(); });
            // Null when no user is logged in; the public setter lets the caller replace User
            // afterwards.
            User = _user_service.CurrentUser?.CPFCNPJ;
        }
        public string User { get; set; }
        public bool FromLogin { get; set; }
        public string CurrentPassword
        {
            get => _current_password;
            set => SetProperty(ref _current_password, value);
        }
        public string NewPassword
        {
            get => _new_password;
            set => SetProperty(ref _new_password, value);
        }
        public string ConfirmPassword
        {
            get => _confirm_password;
            set => SetProperty(ref _confirm_password, value);
        }
        public string Reminder
        {
            get => _reminder;
            set => SetProperty(ref _reminder, value);
        }

        public Command ChangePasswordCommand => _change_password_command;
        #endregion

        #region Métodos
        public async Task ChangePassword()
        {
            // IsBusy is set for the view but not checked here, so nothing stops a second run.
            IsBusy = true;
            try
            {
                // A mismatch is raised as an exception so the shared catch shows its message, and
                // nothing is sent to the service.
                if (NewPassword != ConfirmPassword)
                    throw new Exception("A nova senha está diferente da confirmação.");

                var pwd = new SenhaUsuarioEntity();
                pwd.Atual = CurrentPassword;
                pwd.Nova = NewPassword;
                pwd.Lembrete = Reminder;

                if (await _user_service.UpdatePassword(User, pwd))
                {
                    await ShowMessage("Senha alterada com sucesso.", "Mensagem", "OK");

                    if (FromLogin)
                    {
                        // Logs in with the password just set. If the result is null or not
                        // authenticated, no page change happens and the screen stays open.
                        var result = await _user_service.LoginAsync(User, pwd.Nova, false);
                        if (result != null && result.IsAuthenticated)
                        {
                            var page_model = new MainViewModel();
                            page_model.User = new UserViewModel();
                            page_model.User.UserName = result.CPFCNPJ;
                            page_model.User.Name = result.Nome;
                            page_model.User.IsUserLogged = true;
                            SetMainPage("MainPage", page_model);
                        }
                    }
                    else
                    {
                        await PopPage();
                    }
                }
                else
                {
                    await ShowMessage("Não foi possível alterar a senha.", "Mensagem", "OK");
                }
            }
            catch (Exception ex)
            {
                // Service and login exceptions also end here, and their message text is shown as
                // is.
                await ShowMessage(ex.Message, "Mensagem", "OK");
            }
            finally
            {
                IsBusy = false;
            }
        }
        #endregion
    }
}
