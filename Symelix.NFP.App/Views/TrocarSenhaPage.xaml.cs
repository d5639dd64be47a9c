/*
 * Runs a password-change page: pressing Enter in each entry moves focus down the form, and
 * completing the last entry runs the view model's change-password command. The constructor that
 * takes a user presets that user and sets FromLogin.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Symelix.NFP.App.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TrocarSenhaPage : ContentPage
    {
        public TrocarSenhaPage()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Runs InitializeComponent through this() before setting the ViewModel values.
        /// </summary>
        public TrocarSenhaPage(string usuario) : this()
        {
            ViewModel.User = usuario;
            ViewModel.FromLogin = true;
        }

        void Entry_Completed(object sender, EventArgs e)
        {
            if (sender.Equals(senhaAtual))
            {
                novaSenha.Focus();
            }
            if (sender.Equals(novaSenha))
            {
                confirmarSenha.Focus();
            }
            if (sender.Equals(confirmarSenha))
            {
                lembrete.Focus();
            }
            if (sender.Equals(lembrete))
            {
                confirmar.Focus();
                // Completing the last entry submits the form with a null parameter.
                ViewModel.ChangePasswordCommand.Execute(null);
            }
        }
    }
}
