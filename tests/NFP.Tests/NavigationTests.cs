/*
 * Opens every page the app's navigation service knows by name, each with a parameter of the kind
 * its callers pass, and checks that the page lands on top of MainPage's detail stack. After each
 * page the stack goes back to the root. Any dialog is answered with its last button. The test ends
 * by checking that no crash notice was recorded and that switching the main page to LoginPage
 * works.
 */
using System.Linq;
using System.Threading.Tasks;
using PhoneHost;
using Symelix.NFP.App;
using Symelix.NFP.App.Base;
using Symelix.NFP.App.ViewModels;
using Xamarin.Forms;
using Xunit;

namespace NFP.Tests
{
    [Collection("app")]
    public class NavigationTests : IClassFixture<AppFixture>
    {
        public NavigationTests(AppFixture fixture) { }

        [Fact]
        public async Task EveryRegisteredPageOpensWithItsCallersParameter()
        {
            await AppFixture.Login();
            Platform.StartApp();
            var main = Assert.IsType<MainPage>(Platform.Invoke(() => Application.Current.MainPage));
            Platform.Answerer = p => p.Buttons.Last();
            try
            {
                // Pairs of page name and parameter. The same page may appear twice with different
                // parameter types, such as DonationDetailPage with an id or with a view model.
                var pages = new (string, object)[]
                {
                    ("CartaoNFPPage", null), ("ExtratoPage", null), ("DadosCupomManualPage", "Cupom Fiscal"),
                    ("DadosCupomPage", "35|x"), ("TransferenciaPage", null), ("SobrePage", null),
                    ("ListarDoacaoManualPage", null), ("DoacaoManualChaveAcessoPage", string.Empty),
                    ("ExemploDocumentoPage", "CupomFiscalExample"), ("DonationDetailPage", 5001L),
                    ("DonationDetailPage", Platform.Invoke(() => new DonationViewModel())),
                    ("CachedDonationDetailPage", 1L), ("TrocarSenhaPage", null), ("GerenciadorFinanceiroPage", null),
                    ("ReceiptDetailPage", 1001L), ("ListaAtividadesPage", Platform.Invoke(() => new ResumoGastosViewModel())),
                    ("DoacaoCPFPage", null), ("EditDoacaoCPFPage", Platform.Invoke(() => new CPFDonationViewModel())),
                    ("FiltrarEntidadesPage", Platform.Invoke(() => new RegisterDonationViewModel())),
                    ("DonationResultPage", Platform.Invoke(() => new RegisterDonationViewModel())),
                };
                foreach (var (name, param) in pages)
                {
                    await Platform.RunAsync(() => DependencyService.Get<INavigationService>().Navigate(name, param));
                    // Lets any asynchronous work the page starts settle before the top of the
                    // stack is read.
                    Platform.WaitIdle();
                    Assert.Equal(name, Platform.Invoke(() => main.Detail.Navigation.NavigationStack.Last().GetType().Name));
                    await Platform.RunAsync(() => main.Detail.Navigation.PopToRootAsync());
                }
                // A page that fails while loading shows up as a notice starting with "crash", not
                // as a thrown exception.
                Assert.DoesNotContain(Platform.Notices, n => n.StartsWith("crash"));
                DependencyService.Get<INavigationService>().SetMainPage("LoginPage");
                AppFixture.WaitFor(() => Application.Current.MainPage.GetType().Name == "LoginPage");
            }
            finally
            {
                Platform.Answerer = null;
            }
        }
    }
}
