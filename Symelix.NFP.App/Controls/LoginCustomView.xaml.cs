using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Symelix.NFP.App.Controls
{
    /// <summary>
    /// Asks the logged user's password again; CheckCredentials hands the typed password on.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LoginCustomView : ContentView
    {
        public event EventHandler<string> CheckCredentials;

        public LoginCustomView()
        {
            InitializeComponent();
        }

        void Login_Clicked(object sender, EventArgs e)
        {
            CheckCredentials?.Invoke(this, password.Text);
            password.Text = string.Empty;
        }
    }
}
