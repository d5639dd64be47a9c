extern alias api;
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using PhoneHost;
using Symelix.NFP.App;
using Symelix.NFP.App.Base;
using Symelix.NFP.App.Helpers;
using Symelix.NFP.App.ViewModels;
using Symelix.NFP.App.Views;
using Symelix.NFP.Entity.Portable;
using Xamarin.Forms;
using Xunit;

namespace NFP.Tests
{
    [Collection("app")]
    public class UserJobsTests : IClassFixture<AppFixture>
    {
        readonly AppFixture _fixture;

        /// <summary>
        /// Kept to restore the fixture's API address after the maintenance test swaps it.
        /// </summary>
        public UserJobsTests(AppFixture fixture) => _fixture = fixture;

        static Page Main => Platform.Invoke(() => Application.Current.MainPage);

        /// <summary>
        /// Starting the app decides the first page asynchronously. The caller gets that page and
        /// fails unless it is LoginPage.
        /// </summary>
        static LoginPage StartOnLogin()
        {
            Platform.StartApp();
            AppFixture.WaitFor(() => Application.Current.MainPage != null);
            return Assert.IsType<LoginPage>(Main);
        }

        static MainPage LogInOnPage(LoginPage login, string cpf = AppFixture.Cpf, string password = AppFixture.Password)
        {
            login.ViewModel.User.UserName = cpf;
            login.ViewModel.User.Password = password;
            AppFixture.Tap(login, "Entrar");
            // A login either reaches MainPage or leaves an alert pending. In the second case this
            // returns null, through the `as` cast.
            AppFixture.WaitFor(() => Application.Current.MainPage is MainPage || Platform.Pending.Length > 0);
            return Main as MainPage;
        }

        static string AnswerAlert()
        {
            AppFixture.WaitFor(() => Platform.Pending.Length > 0);
            var message = Platform.Pending[0].Message;
            // Answers with the last button and returns the alert's text for the test to check.
            Platform.AnswerPending(Platform.Pending[0].Buttons.Last());
            return message;
        }

        /// <summary>
        /// Clears the stored user, so the next start opens on LoginPage.
        /// </summary>
        void LogOff() => Platform.Invoke(() => new UserViewModel().Logoff());

        [Fact]
        public void LoginPageLogsInAndWrongPasswordStays()
        {
            LogOff();
            var login = StartOnLogin();
            // A wrong password leaves an alert pending. Answering it keeps the same login page,
            // which is then reused for the right password.
            Assert.Null(LogInOnPage(login, password: "wrong"));
            Assert.Equal("CPF ou senha inválidos.", AnswerAlert());
            Assert.IsType<LoginPage>(Main);

            var main = LogInOnPage(login);
            Assert.Equal("Maria da Silva", main.ViewModel.User.Name);
        }

        [Fact]
        public async Task StoredUserStartsLoggedInAndBiometricsAskFirst()
        {
            var user = await AppFixture.Login();
            // With biometrics off, a stored user starts straight on MainPage.
            user.UseBiometrics = false;
            Platform.StartApp();
            Assert.IsType<MainPage>(Main);

            user.UseBiometrics = true;
            Platform.FingerprintAvailable = true;
            try
            {
                // The fingerprint dialog takes its answer from the queue: "fail" leaves the app on
                // LoginPage, and "ok" on the next start reaches MainPage.
                Platform.Answers.Enqueue("fail");
                StartOnLogin();
                AppFixture.WaitFor(() => Platform.Shown.Last().Kind == "fingerprint");
                Assert.IsType<LoginPage>(Main);

                Platform.Answers.Enqueue("ok");
                Platform.StartApp();
                AppFixture.WaitFor(() => Application.Current.MainPage is MainPage);
            }
            finally
            {
                // Restored for the other tests, which expect no fingerprint.
                Platform.FingerprintAvailable = false;
            }
        }

        [Fact]
        public void ForcedPasswordChangeOpensTrocarSenhaThenMainPage()
        {
            LogOff();
            // This user's login doesn't reach MainPage. The alert is answered, and the root
            // becomes a NavigationPage holding TrocarSenhaPage.
            Assert.Null(LogInOnPage(StartOnLogin(), "52998224725", "provisoria1"));
            AnswerAlert();
            AppFixture.WaitFor(() => Platform.RootPage is NavigationPage);
            var page = (TrocarSenhaPage)((NavigationPage)Platform.RootPage).CurrentPage;
            var vm = (ChangePasswordViewModel)page.BindingContext;
            Assert.Equal("52998224725", vm.User);
            vm.CurrentPassword = "provisoria1";
            vm.NewPassword = vm.ConfirmPassword = "Nova1234";
            Platform.Invoke(() => vm.ChangePasswordCommand.Execute(null));
            Assert.Equal("Senha alterada com sucesso.", AnswerAlert());
            AppFixture.WaitFor(() => Application.Current.MainPage is MainPage);
            Assert.Equal("João Pereira", ((MainPage)Main).ViewModel.User.Name);
        }

        [Fact]
        public async Task ChangePasswordChecksConfirmationAndNextLoginTakesTheNewOne()
        {
            await AppFixture.Login("11144477735", "nfp12345");
            var vm = Platform.Invoke(() => new ChangePasswordViewModel { CurrentPassword = "nfp12345", NewPassword = "Abc12345", ConfirmPassword = "Abc12399" });
            // The view model is checked without a page. A mismatched confirmation gives one dialog
            // and changes nothing.
            var messages = await AppFixture.Dialogs(vm.ChangePassword, "OK");
            Assert.Equal("A nova senha está diferente da confirmação.", messages.Single());

            vm.ConfirmPassword = "Abc12345";
            messages = await AppFixture.Dialogs(vm.ChangePassword, "OK");
            Assert.Equal("Senha alterada com sucesso.", messages.Single());
            // Login asserts success, so this proves the server took the new password.
            await AppFixture.Login("11144477735", "Abc12345");
        }

        [Fact]
        public async Task HomeShowsUserAlertsRecentActivitiesAndMaintenance()
        {
            await AppFixture.Login();
            var home = Platform.Invoke(() => new HomeViewModel());
            // The list is loaded and the status checked before the alerts are read.
            await Platform.RunAsync(async () => { await home.LoadList(); await home.CheckStatus(); home.LoadAlerts(); });
            Assert.Equal("Maria da Silva", home.UserName);
            Assert.Equal("123.456.789-09", home.UserCode);
            Assert.Equal(3, home.List.Count);
            // Activities must come newest first.
            Assert.True(home.List.Select(a => a.DataNota).SequenceEqual(home.List.Select(a => a.DataNota).OrderByDescending(d => d)));
            Assert.Equal("Créditos liberados", Assert.Single(home.Alerts).Key);

            var seed = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".json");
            File.WriteAllText(seed, File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "seed.json")).Replace("\"online\": true", "\"online\": false"));
            using (var offline = api::ApiServer.ApiHost.Start(0, seed))
            {
                Platform.Init(offline.BaseUrl);
                await Platform.RunAsync(home.CheckStatus);
                Platform.Init(_fixture.Api.BaseUrl);
            }
            Assert.Equal("Sistema em Manutenção", home.Alerts.First().Key);
        }

        [Fact]
        public async Task MenuEntriesReachTheirPagesAndLogoffClearsTheUser()
        {
            await AppFixture.Login();
            Platform.StartApp();
            var main = Assert.IsType<MainPage>(Main);
            // Keeps the tutorial from opening by itself when "Início" shows the home page later.
            Settings.SeenTutorial = true;
            AppFixture.WaitFor(() => main.Detail.Navigation.NavigationStack.Count == 1);
            var menu = (ListView)main.Master.LogicalDescendants().OfType<ListView>().Single();
            var items = menu.ItemsSource.Cast<MenuItemViewModel>().ToList();
            Page Open(string description)
            {
                Platform.Invoke(() => items.Single(i => i.Description == description).ItemAction());
                Platform.WaitIdle();
                // Some entries open modally and others push onto the detail page. It returns
                // whichever page is now on top.
                return Platform.Invoke(() => main.Navigation.ModalStack.LastOrDefault() ?? ((NavigationPage)main.Detail).CurrentPage);
            }

            var card = Assert.IsType<CartaoNFPPage>(Open("Cartão NFP"));
            Assert.Equal("123.456.789-09", ((UserViewModel)card.BindingContext).FormattedUserName);
            Assert.IsType<DoacaoCPFPage>(Open("Doação com CPF"));
            Assert.IsType<GerenciadorFinanceiroPage>(Open("Gerenciador Financeiro"));
            Assert.IsType<ListaAtividadesPage>(Open("Atividades"));
            Assert.IsType<ExtratoPage>(Open("Extrato e Transferência"));
            Assert.IsType<TrocarSenhaPage>(Open("Alterar Senha"));
            Assert.IsType<ZXing.Net.Mobile.Forms.ZXingScannerPage>(Open("Doar Cupom"));
            Assert.IsType<HomePage>(Open("Início"));
            Assert.IsType<TutorialPage>(Open("Tutorial"));
            // The tutorial and "Sobre" are modal, so they are closed before the next entry.
            await Platform.RunAsync(() => main.Navigation.PopModalAsync());
            var about = Assert.IsType<NavigationPage>(Open("Sobre"));
            Assert.Equal(DependencyService.Get<IVersionService>().VersionName, about.CurrentPage.FindByName<Label>("lblVersao").Text);
            await Platform.RunAsync(() => main.Navigation.PopModalAsync());
            Open("Enviar Feedback");
            Assert.StartsWith("feedback", Platform.Notices.Last());

            Open("Sair");
            AppFixture.WaitFor(() => Application.Current.MainPage is LoginPage);
            // After "Sair" no stored user is left to log in automatically.
            Assert.False(Platform.Invoke(() => new UserViewModel()).CanAutoLogin);
        }

        [Fact]
        public void TutorialOpensOnceOnFirstRun()
        {
            // With the flag cleared, showing HomePage must push the tutorial and set the flag.
            Settings.SeenTutorial = false;
            var home = Platform.Invoke(() => new HomePage());
            Platform.Invoke(() => Application.Current = new Application { MainPage = new NavigationPage(home) });
            AppFixture.WaitFor(() => Platform.RootPage is TutorialPage);
            Assert.True(Settings.SeenTutorial);
        }

        [Fact]
        public async Task PermissionRefusedShowsTheServersMessages()
        {
            await AppFixture.Login("11144477735", "nfp12345");
            var vm = Platform.Invoke(() => new TransferViewModel());
            // Starts true, so the assertion shows that HasPermission really returned false.
            bool allowed = true;
            var messages = await AppFixture.Dialogs(async () => allowed = await vm.HasPermission(AutorizacaoEnum.VisualizarExtrato), "OK");
            Assert.False(allowed);
            Assert.NotEmpty(Assert.Single(messages));
        }
    }
}
