using System.Linq;
using System.Net;
using System.Threading.Tasks;
using PhoneHost;
using Symelix.NFP.App;
using Symelix.NFP.App.Views;
using Xamarin.Forms;
using Xunit;

namespace NFP.Tests
{
    [Collection("app")]
    public class UserJobsTests : IClassFixture<AppFixture>
    {
        public UserJobsTests(AppFixture fixture) { }

        [Fact]
        public async Task LoginPageLogsInAndShowsMainPage()
        {
            Platform.StartApp();
            var login = Platform.Invoke(() => (LoginPage)Application.Current.MainPage);
            login.ViewModel.User.UserName = AppFixture.Cpf;
            login.ViewModel.User.Password = "wrong";
            AppFixture.Tap(login, "Entrar");
            AppFixture.WaitFor(() => Platform.Pending.Length > 0);
            Assert.Equal("CPF ou senha inválidos.", Platform.Shown.Last().Message);
            Assert.IsType<LoginPage>(Platform.Invoke(() => Application.Current.MainPage));
            Platform.AnswerPending("OK");

            login.ViewModel.User.Password = AppFixture.Password;
            AppFixture.Tap(login, "Entrar");
            AppFixture.WaitFor(() => Application.Current.MainPage is MainPage);
            var main = Assert.IsType<MainPage>(Platform.Invoke(() => Application.Current.MainPage));
            Assert.Equal("Maria da Silva", main.ViewModel.User.Name);
        }
    }
}
