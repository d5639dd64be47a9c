using System;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using PhoneHost;
using Symelix.NFP.App;
using Symelix.NFP.App.Base;
using Symelix.NFP.App.Behaviors;
using Symelix.NFP.App.Helpers;
using Symelix.NFP.App.Models;
using Symelix.NFP.App.Services;
using Symelix.NFP.App.ViewModels;
using Symelix.NFP.App.Views;
using Symelix.NFP.Entity.Portable;
using Xamarin.Forms;
using Xunit;

namespace NFP.Tests
{
    /// <summary>Donating receipts on the app started as a stored user (MainPage), against the API stand-in.</summary>
    [Collection("app")]
    public class DonationJobsTests : IClassFixture<AppFixture>, IDisposable
    {
        /// <summary>
        /// Static, so the count carries over from one test to the next. Each test pre-increments it
        /// to get a receipt number no earlier test used (101, 102, …). The refused-donation test
        /// reuses one number on purpose.
        /// </summary>
        static int _receipt = 100;

        public DonationJobsTests(AppFixture fixture)
        {
            // Dialogs that no test queues an answer for are closed with their first button.
            Platform.Answerer = p => p.Buttons[0];
            // The fixture and the running app live for the whole class, so login and start happen
            // only when the current main page isn't already a MainPage.
            if (!(Platform.Invoke(() => Application.Current?.MainPage) is MainPage))
            {
                Settings.SeenTutorial = true;
                AppFixture.Login().GetAwaiter().GetResult();
                Platform.StartApp();
                AppFixture.WaitFor(() => Application.Current.MainPage is MainPage);
                GC.Collect();     // earlier tests' App instances must not answer "donate" too
            }
            // Blocks until the detail stack is back at its root, so Top<T> in each test sees only
            // the pages that test opens.
            Platform.RunAsync(() => Nav.PopToRootAsync()).Wait();
        }

        /// <summary>
        /// Cleared so later classes in the "app" collection get their dialogs unanswered, as
        /// before.
        /// </summary>
        public void Dispose() => Platform.Answerer = null;

        /// <summary>
        /// Casts the current main page, so it throws unless the app is on MainPage.
        /// </summary>
        static INavigation Nav => ((MainPage)Application.Current.MainPage).Detail.Navigation;

        static T Top<T>() where T : Page
        {
            // Waits for the page type first, then reads it on the main thread. A page pushed
            // asynchronously is then never missed or read half-way.
            AppFixture.WaitFor(() => Nav.NavigationStack.Last() is T);
            return Platform.Invoke(() => (T)Nav.NavigationStack.Last());
        }

        /// <summary>An access key of this month with its check digit (model 65 NFC-e, 59 CF-e-SAT).</summary>
        static string Key(string cnpj, string model, int number)
        {
            // Both branches add 21 digits to the 22 of "35" + yyMM + CNPJ + model, giving 43
            // before the check digit. For model 65, number 101 sits at indices 25–33 as
            // "000000101", after the "001" at 22–24. For model 59 the number takes six digits
            // after "000123456".
            var k = "35" + DateTime.Today.ToString("yyMM") + cnpj + model + (model == "65" ? "001" + number.ToString("D9") + "112345678" : "000123456" + number.ToString("D6") + "123456");
            return k + DocumentoEletronicoUtil.RetornaDigito(k);
        }

        /// <summary>
        /// Reads the queued receipts synchronously. A donation that reached the server no longer
        /// appears here, which is why tests wait for an empty queue.
        /// </summary>
        static CupomModel[] Queue() => LocalDataContext.Instance.Cupom.ToListAsync().Result.ToArray();

        static async Task<DocumentListViewModel> Activities()
        {
            var list = new DocumentListViewModel();
            // UpdateList runs on the main thread and is awaited, so the returned list is already
            // filled.
            await Platform.RunAsync(() => list.UpdateList());
            return list;
        }

        static bool DoarEnabled(Page page) => Platform.Invoke(() =>
            page.LogicalDescendants().OfType<Button>().Single(b => b.Text == "Doar").IsEnabled);

        static void Type(Page page, string placeholder, string text) => Platform.Invoke(() =>
            page.LogicalDescendants().OfType<Entry>().First(e => e.Placeholder == placeholder).Text = text);

        /// <summary>ListarDoacaoManualPage's choice, then the page's view model once its favourites are in.</summary>
        static (T, RegisterDonationViewModel) Open<T>(Func<ManualDonationListViewModel, Command> choice) where T : Page
        {
            // Runs the chosen command of a fresh ManualDonationListViewModel, which pushes the
            // page found next by Top<T>.
            Platform.Invoke(() => choice(new ManualDonationListViewModel()).Execute(null));
            var page = Top<T>();
            var vm = Platform.Invoke(() => (RegisterDonationViewModel)page.BindingContext);
            // Favourites load asynchronously. Waiting for at least one lets callers index
            // Favorites[0] without a race.
            AppFixture.WaitFor(() => vm.Favorites?.Count > 0);
            return (page, vm);
        }

        /// <summary>Types a Cupom Fiscal / Nota Fiscal on DadosCupomManualPage with the first favourite.</summary>
        static (DadosCupomManualPage, RegisterDonationViewModel) Typed(string tipo, string cnpj, int number, string valor = "1234")
        {
            // Any tipo other than "Nota Fiscal" takes the Cupom Fiscal route, where the number
            // field is labelled "COO".
            var (page, vm) = Open<DadosCupomManualPage>(m => tipo == "Nota Fiscal" ? m.NotaFiscalCommand : m.CupomFiscalCommand);
            Type(page, "CNPJ do Estabelecimento", cnpj);
            Type(page, tipo == "Nota Fiscal" ? "Número do Documento" : "COO", number.ToString());
            // Valor is typed as digits without a separator. As the Nota Fiscal test asserts,
            // "15090" becomes 150.90.
            Type(page, "Valor do Documento", valor);
            Platform.Invoke(() => vm.SelectedOrganization = vm.Favorites[0]);
            return (page, vm);
        }

        [Fact]
        public async Task ScannedNfceQrCodeIsDonatedAndReachesTheServer()
        {
            var key = Key("33214567000110", "65", ++_receipt);
            // The emission date goes in as hex of its UTF-8 text, with a fixed total of 32.10.
            var qr = "https://www.nfce.fazenda.sp.gov.br/qrcode?chNFe=" + key + "&nVersao=100&tpAmb=1&dhEmi="
                + Convert.ToHexString(Encoding.UTF8.GetBytes(DateTime.Today.ToString("yyyy-MM-dd'T'00:00:00"))) + "&vNF=32.10&cIdToken=000001";
            await Platform.RunAsync(() => new DonationListViewModel().ReadQRCodeData(qr));
            var page = Top<DadosCupomPage>();
            var vm = (RegisterDonationViewModel)page.BindingContext;
            // The page fills in asynchronously. It waits for the nine-digit number at indices
            // 25–33 of the key and for the favourites.
            AppFixture.WaitFor(() => vm.NumeroNota == key.Substring(25, 9) && vm.Favorites?.Count > 0);
            Assert.Equal(("NFC-e", "33.214.567/0001-10", 32.10m), (vm.TipoCupom, vm.CNPJEstabelecimento, vm.ValorNota));

            Platform.Invoke(() => vm.SelectedOrganization = vm.Favorites[0]);
            AppFixture.Tap(page, "Doar");
            Top<DonationResultPage>();
            // An empty queue means the donation was sent, not just stored locally.
            AppFixture.WaitFor(() => Queue().Length == 0);
            // The activities show the number without leading zeros, so "000000101" is looked up as
            // "101".
            var sent = (await Activities()).List.Single(a => a.NumeroNota == key.Substring(25, 9).TrimStart('0'));
            Assert.Equal(TipoAtividadeEnum.Doacao, sent.ActivityType);
            Assert.Equal("Aguardando envio do documento pelo estabelecimento", sent.StatusDocumento);
        }

        [Fact]
        public async Task UnreadableQrCodeIsToldAndClosesItsPageOnly()
        {
            await Platform.RunAsync(() => Nav.PushAsync(new ListaAtividadesPage()));
            Top<ListaAtividadesPage>();
            // The payload starts with a valid CF-e key, but its other fields are malformed. Both
            // resulting dialogs are answered by the first-button answerer.
            var messages = await AppFixture.Dialogs(() => new DonationListViewModel().ReadQRCodeData("CFe" + Key("44700123000100", "59", 1) + "|2026XX01|1.00||x"));
            // Only the QR code's page closes, leaving the activities page that was pushed
            // beforehand on top.
            AppFixture.WaitFor(() => Nav.NavigationStack.Last() is ListaAtividadesPage);
            Assert.Equal(new[] { "O QR code apresentado contém dados inválidos.", "Dados lidos não correspondem a um QR Code válido." }, messages);
        }

        [Fact]
        public async Task TypedNotaFiscalIsDonatedAndItsCharityOfferedNextTime()
        {
            var (page, vm) = Typed("Nota Fiscal", "33112244000115", ++_receipt, "15090");
            Assert.Equal((CupomTipoEnum.NF, 150.90m, true), (vm.Tipo, vm.ValorNota, vm.CanDonate));
            // Kept so the next manual donation page can be checked to preselect this charity, even
            // for a different document type.
            var chosen = vm.SelectedOrganization.ID;
            AppFixture.Tap(page, "Doar");
            Top<DonationResultPage>();
            AppFixture.WaitFor(() => Queue().Length == 0);

            await Platform.RunAsync(() => Nav.PopToRootAsync());
            var (_, next) = Open<DadosCupomManualPage>(m => m.CupomFiscalCommand);
            AppFixture.WaitFor(() => next.SelectedOrganization?.ID == chosen);
        }

        [Fact]
        public async Task AccessKeyWithAWrongCheckDigitIsRefused()
        {
            var (page, vm) = Open<DoacaoManualChaveAcessoPage>(m => m.ChaveAcessoCommand);
            var key = Key("33214567000110", "65", ++_receipt);
            // Index 43 is the check digit. It is replaced by a different digit (9 wraps to 0), and
            // the first 43 digits are kept.
            Platform.Invoke(() => { vm.Chave = key.Substring(0, 43) + (key[43] == '9' ? '0' : (char)(key[43] + 1)); vm.SelectedOrganization = vm.Favorites[0]; });
            Assert.Equal(new[] { "Chave de Acesso inválida." }, await AppFixture.Dialogs(() => vm.DonateChaveAcessoCommand.Execute(null)));
            // Nothing is queued when the key is refused.
            Assert.Empty(Queue());
        }

        [Fact]
        public async Task EmptyRequiredFieldIsMarkedAndRefused()
        {
            var (page, vm) = Typed("Cupom Fiscal", "69874512000183", ++_receipt);
            Type(page, "COO", "");
            var coo = Platform.Invoke(() => page.LogicalDescendants().OfType<Entry>().First(e => e.Placeholder == "COO"));
            // The emptied field is flagged, and Doar is disabled, yet the command itself still
            // answers with a message.
            Assert.True(coo.Behaviors.OfType<RequiredFieldBehavior>().Single().ShowNotification);
            Assert.False(DoarEnabled(page));
            Assert.Equal(new[] { "Preencha os campos destacados." }, await AppFixture.Dialogs(() => vm.DonateCommand.Execute(null)));
        }

        [Fact]
        public void DateOrCnpjTurnedInvalidDisablesDoar()
        {
            var (page, _) = Typed("Cupom Fiscal", "69874512000183", ++_receipt);
            Assert.True(DoarEnabled(page));
            var date = Platform.Invoke(() => page.LogicalDescendants().OfType<DatePicker>().Single());
            // A date three months back makes the receipt undonatable. Returning to today enables
            // Doar again.
            Platform.Invoke(() => date.Date = DateTime.Today.AddMonths(-3));
            Assert.False(DoarEnabled(page));
            Platform.Invoke(() => date.Date = DateTime.Today);
            Assert.True(DoarEnabled(page));
            // This CNPJ is refused by the page, and Doar turns off again.
            Type(page, "CNPJ do Estabelecimento", "47586912000151");
            Assert.False(DoarEnabled(page));
        }

        [Fact]
        public async Task CharityIsFoundByCnpjAndMadeFavourite()
        {
            var (page, vm) = Open<DadosCupomManualPage>(m => m.CupomFiscalCommand);
            Assert.Contains(vm.Favorites, f => f.Name == "Amigos do Bem");
            Platform.Invoke(() => vm.SearchOrganizationCommand.Execute(null));
            // The fourth tab of the filter page is the search by CNPJ.
            var tab = (ListarEntidadeCNPJPage)Top<FiltrarEntidadesPage>().Children[3];
            var listSetOnMain = new System.Collections.Generic.List<bool>();
            // Records, for each change of the bound List, whether it happened on the main thread.
            tab.ViewModel.PropertyChanged += (s, e) => { if (e.PropertyName == "List") listSetOnMain.Add(Platform.IsMainThread); };
            Platform.Invoke(() => tab.ViewModel.CNPJ = "0890");
            AppFixture.WaitFor(() => tab.ViewModel.List?.Count == 1);
            Assert.True(listSetOnMain.Count > 0 && listSetOnMain.All(m => m));     // the bound list changes on the main thread
            // Selecting the result returns to the donation page with that charity selected.
            Platform.Invoke(() => tab.LogicalDescendants().OfType<ListView>().Single().SelectedItem = tab.ViewModel.List[0]);
            Top<DadosCupomManualPage>();
            var org = vm.SelectedOrganization;
            Assert.Equal(("Lar São Vicente", false), (org.Name, org.IsFavorite));

            // The favourite flag changes asynchronously. After each toggle the favourites are
            // reloaded to check the server's side.
            Platform.Invoke(() => org.ChangeFavoriteCommand.Execute(null));
            AppFixture.WaitFor(() => org.IsFavorite);
            await Platform.RunAsync(() => vm.GetFavorites(true));
            Assert.Contains(vm.Favorites, f => f.ID == org.ID);
            Platform.Invoke(() => org.ChangeFavoriteCommand.Execute(null));
            AppFixture.WaitFor(() => !org.IsFavorite);
            await Platform.RunAsync(() => vm.GetFavorites(true));
            Assert.DoesNotContain(vm.Favorites, f => f.ID == org.ID);
        }

        [Fact]
        public async Task InactiveCharityIsRefused()
        {
            // Added as a favourite so it is offered on the page. The test then expects it to be
            // the one favourite whose Status is false.
            var inactive = new PhilanthropicOrganizationViewModel { ID = 7 };
            await Platform.RunAsync(() => inactive.AddToFavorites());
            try
            {
                var (page, vm) = Typed("Cupom Fiscal", "69874512000183", ++_receipt);
                await Platform.RunAsync(() => vm.GetFavorites(true));
                Platform.Invoke(() => vm.SelectedOrganization = vm.Favorites.Single(f => !f.Status));
                Assert.Equal(new[] { "A entidade selecionada está inativa na NFP." }, await AppFixture.Dialogs(() => AppFixture.Tap(page, "Doar")));
                Assert.Empty(Queue());
            }
            finally { await Platform.RunAsync(() => inactive.RemoveFromFavorites()); }
        }

        [Fact]
        public async Task QueuedDonationWaitsForTheServer()
        {
            // With the server unreachable, the donation stays in the queue as QUEUED, and the
            // activities say so.
            await AppFixture.Unreachable(async () =>
            {
                var (page, _) = Typed("Cupom Fiscal", "47586912000150", ++_receipt);
                AppFixture.Tap(page, "Doar");
                Top<DonationResultPage>();
                Assert.Equal(CupomStatusEnum.QUEUED, Queue().Single().Status);
                Assert.Contains((await Activities()).List, a => a.StatusDocumento == "Aguardando conexão com a internet.");
            });
            // After the URL is restored, the "donate" message makes the running app send the
            // queue. The queue then empties.
            Platform.Invoke(() => MessagingCenter.Send<BaseViewModel>(new MainViewModel(), "donate"));
            AppFixture.WaitFor(() => Queue().Length == 0);
        }

        [Fact]
        public async Task RefusedDonationIsMarkedErrorAndDeleted()
        {
            var number = ++_receipt;
            // The same number twice: the first donation is accepted and leaves the queue. The
            // server refuses the second as already donated.
            for (var i = 0; i < 2; i++)
            {
                await Platform.RunAsync(() => Nav.PopToRootAsync());
                var (page, _) = Typed("Cupom Fiscal", "60123456000170", number);
                AppFixture.Tap(page, "Doar");
                Top<DonationResultPage>();
                // Waits until the queued entry has an outcome, instead of waiting for an empty
                // queue, because a refused entry stays.
                AppFixture.WaitFor(() => Queue().All(c => c.Status != CupomStatusEnum.QUEUED));
            }
            // Only the refused receipt remains, marked ERROR with the server's message.
            var refused = Queue().Single();
            Assert.Equal((CupomStatusEnum.ERROR, "Este documento fiscal já foi doado."), (refused.Status, refused.Erro));

            await Platform.RunAsync(() => Nav.PopToRootAsync());
            var item = (await Activities()).List.Single(a => a.Status == CupomStatusEnum.ERROR);
            Assert.Equal(refused.Erro, item.StatusDocumento);
            await Platform.RunAsync(() => item.ShowDetail());
            var detail = (DonationViewModel)Top<CachedDonationDetailPage>().BindingContext;
            AppFixture.WaitFor(() => detail.ErrorMessage == refused.Erro);
            // Deleting from the cached detail page removes the receipt from the local queue.
            Platform.Invoke(() => detail.DeleteDonationCommand.Execute(null));
            AppFixture.WaitFor(() => Queue().Length == 0);
        }

        [Fact]
        public async Task DonationIsShared()
        {
            // Needs an earlier donation with UNKNOWN status among the activities, otherwise First
            // throws.
            var donation = (await Activities()).List.First(a => a.ActivityType == TipoAtividadeEnum.Doacao && a.Status == CupomStatusEnum.UNKNOWN);
            await Platform.RunAsync(() => donation.ShowDetail());
            var vm = (DonationViewModel)Top<DonationDetailPage>().BindingContext;
            AppFixture.WaitFor(() => vm.NomeEntidade != null);
            Platform.Invoke(() => vm.ShareDonationCommand.Execute(null));
            // Shared text is recorded among the platform's notices with a "share: " prefix.
            Assert.Contains("share: Doei meu cupom fiscal para o(a) " + vm.NomeEntidade + " pelo app oficial da Nota Fiscal Paulista.\r\nDoe você também!", Platform.Notices);
        }
    }
}
