/*
 * Drives the app's account features through the hosted app, as a user would. The features covered
 * are the statement, credit transfer, activity history, financial manager chart and CPF automatic
 * donation. Start puts every test on the home page, whatever the previous test left behind. Each
 * test then pushes a page onto the detail navigation, or builds a view model directly, and polls
 * its state with AppFixture.WaitFor until the async loads finish. Reads and changes of app objects
 * go through Platform.Invoke or Platform.RunAsync. Commands that show dialogs run inside
 * AppFixture.Dialogs, which answers them in order and gives back the texts shown, so tests can
 * compare them.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using OxyPlot.Series;
using PhoneHost;
using Symelix.NFP.App;
using Symelix.NFP.App.Contracts;
using Symelix.NFP.App.Factories;
using Symelix.NFP.App.Helpers;
using Symelix.NFP.App.Models;
using Symelix.NFP.App.ViewModels;
using Symelix.NFP.App.Views;
using Symelix.NFP.Entity.Portable;
using Xamarin.Forms;
using Xunit;

namespace NFP.Tests
{
    /// <summary>Statement, credit transfer, activities history, financial manager and CPF automatic donation.</summary>
    [Collection("app")]
    public class AccountJobsTests : IClassFixture<AppFixture>
    {
        /// <summary>
        /// The fixture is not kept. Asking for it only makes xUnit build the shared AppFixture
        /// before the class's tests run, and its members are then used statically.
        /// </summary>
        public AccountJobsTests(AppFixture fixture) { }

        /// <summary>The app as the phone starts it with the stored session of a password login; its home page's navigation.</summary>
        static async Task<INavigation> Start(string cpf = AppFixture.Cpf)
        {
            await AppFixture.Login(cpf);
            // This is set before the app may be started below, because the wait that follows
            // expects MainPage to be the main page.
            Settings.SeenTutorial = true;
            // The app is only started when MainPage isn't already shown, so a test that runs after
            // another reuses the running app and its session.
            if (!(Platform.Invoke(() => Application.Current?.MainPage) is MainPage))
                Platform.StartApp();
            AppFixture.WaitFor(() => Application.Current.MainPage is MainPage);
            var nav = Platform.Invoke(() => ((MainPage)Application.Current.MainPage).Detail.Navigation);
            // This clears pages pushed by an earlier test, so NavigationStack and Top checks see
            // only what this test pushes.
            await Platform.RunAsync(() => nav.PopToRootAsync());
            return nav;
        }

        /// <summary>
        /// The page is built on the main thread. The test thread then blocks on the push task, so
        /// the page is on the stack when Push returns.
        /// </summary>
        static T Push<T>(INavigation nav, Func<T> page) where T : Page
        {
            var p = Platform.Invoke(page);
            Platform.RunAsync(() => nav.PushAsync(p)).Wait();
            return p;
        }

        /// <summary>
        /// Reads the last page of the stack on the main thread, which is the page the user sees.
        /// </summary>
        static Page Top(INavigation nav) => Platform.Invoke(() => nav.NavigationStack.Last());
        /// <summary>
        /// The command runs inside AppFixture.Dialogs, which answers each dialog in turn with the
        /// given texts and returns the messages that were shown.
        /// </summary>
        static Task<string[]> Run(Command command, object arg, params string[] answers) =>
            AppFixture.Dialogs(() => command.Execute(arg), answers);

        [Fact]
        public async Task StatementAsksThePasswordAgainThenShowsBalanceAndMovements()
        {
            var nav = await Start();
            // A password login an hour old makes the statement page hide the balance and
            // movements, and ask for the password first.
            ServiceFactory.GetService<IUserService>().CurrentUser.LastPasswordLogin = DateTime.Now.AddHours(-1);
            var page = Push(nav, () => new ExtratoPage());
            var vm = (TransferListViewModel)page.BindingContext;
            AppFixture.WaitFor(() => vm.ShowLoginInfo);
            Assert.False(vm.ShowTransfersInfo || vm.ShowUserBalance);

            // The login panel's only Entry is the password field. Tapping "Entrar" then loads the
            // transfers and the balance together.
            Platform.Invoke(() => page.LogicalDescendants().OfType<Entry>().Single().Text = AppFixture.Password);
            AppFixture.Tap(page, "Entrar");
            AppFixture.WaitFor(() => vm.ShowTransfersInfo && vm.TransactionsLoaded && vm.ShowUserBalance);
            Assert.False(vm.ShowLoginInfo);
            Assert.Contains(vm.List, t => t.Descricao == "Prêmio de sorteio NFP" && t.Valor == 15.50m);
            // The single floating action is the transfer button, which the next test runs through
            // ActionItems[0].
            Assert.Single(page.ActionItems);
        }

        [Fact]
        public async Task TransferFromTheStatementLowersTheBalanceAndReloadsIt()
        {
            var nav = await Start();
            var statement = Push(nav, () => new ExtratoPage());
            var list = (TransferListViewModel)statement.BindingContext;
            AppFixture.WaitFor(() => list.ShowUserBalance && list.TransactionsLoaded);
            var before = list.UserBalance;

            Platform.Invoke(() => statement.ActionItems[0].Command.Execute(null));
            // The wait lasts until Conta is filled, which means the last transfer has been loaded
            // into the form, not only that the page is shown.
            AppFixture.WaitFor(() => nav.NavigationStack.Last() is TransferenciaPage p && ((CreditTransferViewModel)p.BindingContext).Conta != null);
            var page = Top(nav);
            var vm = (CreditTransferViewModel)page.BindingContext;
            Assert.Contains("Bradesco", vm.BankString);
            Assert.Equal(("Banco do Brasil", "1234", "56789"), (vm.SelectedBank, vm.Agencia, vm.Conta));

            // The amount is typed in Brazilian form, with a decimal comma, into the field with the
            // "Valor" placeholder.
            Platform.Invoke(() => page.LogicalDescendants().OfType<Entry>().Single(e => e.Placeholder == "Valor").Text = "30,00");
            Assert.Equal(new[] { "Transferência efetuada." }, await AppFixture.Dialogs(() => AppFixture.Tap(page, "Transferir"), "OK"));
            // The statement's view model reloads even though its page has left the stack, because
            // the transfer ends on HomePage. A movement of -30 at the head of the list and a
            // finished balance load show that the reload is done.
            AppFixture.WaitFor(() => list.List?.FirstOrDefault()?.Valor == -30m && !list.LoadingUserBalance);
            Assert.Equal(before - 30m, list.UserBalance);
            Assert.IsType<HomePage>(Top(nav));
        }

        /// <summary>The transfer page's view model as it opens: permission, banks from the server, the last transfer.</summary>
        static async Task<CreditTransferViewModel> TransferForm(string cpf = AppFixture.Cpf)
        {
            await Start(cpf);
            return await Platform.RunAsync(async () =>
            {
                // The view model is built without its page, and the three steps the page runs as
                // it opens are called here in the same order.
                var vm = new CreditTransferViewModel();
                Assert.True(await vm.CheckUserPermission());
                await vm.LoadBanks();
                await vm.LoadDefault();
                return vm;
            });
        }

        static Task<string[]> Transfer(CreditTransferViewModel vm, Action change)
        {
            // The change is applied on the main thread, and only then does TransferCommand run.
            // Its dialog is answered with "OK".
            Platform.Invoke(change);
            return Run(vm.TransferCommand, null, "OK");
        }

        [Fact]
        public async Task TransferUnderTheBanksMinimumIsRefused()
        {
            var vm = await TransferForm();
            // An amount of 10 is under the bank minimum of 25, so the command shows only the
            // minimum message.
            Assert.Equal(new[] { $"Valor abaixo do limite minímo de {25m:N2}." }, await Transfer(vm, () => vm.Amount = 10));
        }

        [Fact]
        public async Task BanksStayWhenTheirRefreshFails()
        {
            var vm = await TransferForm();
            // LoadBanks runs while the server can't be reached. The bank list loaded earlier must
            // still be there afterwards.
            await AppFixture.Unreachable(() => Platform.RunAsync(vm.LoadBanks));
            Assert.Contains("Bradesco", vm.BankString);
        }

        [Fact]
        public async Task TransferWithAnEmptyFieldIsRefused()
        {
            var vm = await TransferForm();
            // An amount of 30 passes the minimum, so the emptied account digit alone causes the
            // refusal.
            Assert.Equal(new[] { "Preencha os campos para realizar a transferência." }, await Transfer(vm, () => { vm.Amount = 30; vm.DigitoConta = ""; }));
        }

        [Fact]
        public async Task TransferOverTheBalanceShowsTheServersMessage()
        {
            var vm = await TransferForm();
            var shown = await Transfer(vm, () => vm.Amount = 5000);
            // Only the start of the message is checked, because the server's text goes on after
            // it.
            Assert.StartsWith("Saldo insuficiente.", Assert.Single(shown));
        }

        [Fact]
        public async Task RestrictedUserIsHeldToTheBanksMinimum()
        {
            // This CPF belongs to a restricted user. Once the account fields are filled, the view
            // model sets the amount to exactly 50, so 55 is refused.
            var vm = await TransferForm("11144477735");
            Assert.True(vm.UsuarioRestrito);
            Platform.Invoke(() => { vm.SelectedAccountType = "Conta Corrente"; vm.SelectedBank = "Bradesco"; vm.Agencia = vm.DigitoAgencia = vm.Conta = vm.DigitoConta = "1"; });
            Assert.Equal(50m, vm.Amount);
            Assert.Equal(new[] { "Usuário com acesso restrito: só é permitido transferir R$ 50,00." }, await Transfer(vm, () => vm.Amount = 55));
        }

        [Fact]
        public async Task HistoryOfTheMonthWithDetailsFiltersRejectAndHide()
        {
            var nav = await Start();
            // A donation is cached on the device before the list opens. It appears in the list as
            // the item with note number 4242 and opens CachedDonationDetailPage.
            await Platform.RunAsync(() => ServiceFactory.GetService<IDonationService>().CacheDonation(new CupomModel
            { CNPJEntidade = "03456789000188", CNPJEstabelecimento = "44700123000100", NumeroNota = "4242", NomeEstabelecimento = "Supermercado Bom Preço", DataNota = DateTime.Today, Valor = 9.99m, Tipo = CupomTipoEnum.NFCE }));
            var page = Push(nav, () => new ListaAtividadesPage(DateTime.Today));
            var vm = (DocumentListViewModel)page.BindingContext;
            AppFixture.WaitFor(() => !vm.IsLoading && vm.IsListFilled);
            Assert.Equal(DateTime.Today.Month, vm.IDSelectedMonth);
            var receipt = vm.List.First(a => a.ActivityType == TipoAtividadeEnum.CompraComCPF && a.PermiteRejeicao == true);
            // UNKNOWN status marks the documents that came from the server, as opposed to the
            // cached one.
            var donation = vm.List.First(a => a.ActivityType == TipoAtividadeEnum.Doacao && a.Status == CupomStatusEnum.UNKNOWN);
            var queued = vm.List.Single(a => a.NumeroNota == "4242");

            // Each kind of item opens its own detail page. The loop waits until that page is not
            // busy, checks that the establishment name carried over, then pops the page.
            foreach (var (item, type) in new[] { (receipt, typeof(ReceiptDetailPage)), (donation, typeof(DonationDetailPage)), (queued, typeof(CachedDonationDetailPage)) })
            {
                await Platform.RunAsync(item.ShowDetail);
                AppFixture.WaitFor(() => nav.NavigationStack.Last().GetType() == type && !((BaseViewModel)nav.NavigationStack.Last().BindingContext).IsBusy);
                Assert.Equal(item.NomeEstabelecimento, ((ActivityViewModel)Top(nav).BindingContext).NomeEstabelecimento);
                await Platform.RunAsync(() => nav.PopAsync());
            }

            // Hiding asks for confirmation, answered with "Sim", and then confirms the change,
            // answered with "OK".
            Assert.Equal(new[] { "Confirma que esse cupom fiscal não será exibido no Gerenciador Financeiro?", "Visibilidade do documento alterada." },
                await Run(donation.OcultarDocumentoCommand, null, "Sim", "OK"));
            Assert.False(donation.VisivelGerenciador);
            Assert.Equal("Documento excluído.", (await Run(receipt.RejeitarDocumentoCommand, null, "Sim", "OK")).Last());
            AppFixture.WaitFor(() => !vm.IsLoading && vm.List.All(a => a.ID != receipt.ID));

            // The filter page shares the list's view model. The filters are changed there, and
            // popping the page triggers the reload that is waited for below.
            Push(nav, () => new FiltroAtividadesPage(vm));
            Platform.Invoke(() => { vm.ShowDonations = false; vm.SelectedSector = "Supermercado"; });
            await Platform.RunAsync(() => nav.PopAsync());
            AppFixture.WaitFor(() => !vm.IsLoading && vm.List.All(a => a.ActivityType == TipoAtividadeEnum.CompraComCPF));
            // Only server documents are checked for the sector, because the cached donation is
            // already excluded by ShowDonations being false.
            Assert.All(vm.List.Where(a => a.Status == CupomStatusEnum.UNKNOWN), a => Assert.Equal("Supermercado", a.RamoAtividade));
        }

        static async Task<DocumentListViewModel> History()
        {
            await Start();
            return await Platform.RunAsync(async () =>
            {
                var vm = new DocumentListViewModel();
                await vm.UpdateList();
                return vm;
            });
        }

        [Fact]
        public async Task LoadMoreContinuesAfterTheLastItem()
        {
            var vm = await History();
            // The first page from the server holds 20 documents out of a larger total. One
            // LoadMore call must fetch the rest.
            Func<int> fromServer = () => vm.List.Count(a => a.Status == CupomStatusEnum.UNKNOWN);
            Assert.True(fromServer() == 20 && vm.TotalRecords > 20);
            await Platform.RunAsync(vm.LoadMore);
            Assert.Equal(vm.TotalRecords, fromServer());
            // Identity is the pair of ID and ActivityType, so a repeat shows up even where two
            // kinds of document share an ID.
            Assert.Equal(vm.List.Count, vm.List.Select(a => (a.ID, a.ActivityType)).Distinct().Count());
        }

        [Fact]
        public async Task EveryYearWithAMonthListsEveryDocument()
        {
            var vm = await History();
            var all = vm.List.Count;
            Platform.Invoke(() => { vm.SelectedYear = "Todos"; vm.SelectedMonth = "Nov"; });
            await Platform.RunAsync(vm.UpdateList);
            Assert.Equal(all, vm.List?.Count);
        }

        [Fact]
        public async Task RejectIsRefusedForADonationAndALateReceipt()
        {
            var vm = await History();
            var donation = vm.List.First(a => a.ActivityType == TipoAtividadeEnum.Doacao);
            // A late receipt is any purchase whose PermiteRejeicao is false or null.
            var late = vm.List.First(a => a.ActivityType == TipoAtividadeEnum.CompraComCPF && a.PermiteRejeicao != true);
            Assert.Equal(new[] { "Doação não pode ser rejeitada." }, await Run(donation.RejeitarDocumentoCommand, null, "OK"));
            Assert.Equal(new[] { "Prazo para a exclusão do documento excedido." }, await Run(late.RejeitarDocumentoCommand, null, "OK"));
        }

        [Fact]
        public async Task FinancialManagerChartsTheMonthAndOpensASectorsActivities()
        {
            var nav = await Start();
            var page = Push(nav, () => new GerenciadorFinanceiroPage());
            var vm = (GerenciadorFinanceiroViewModel)page.BindingContext;
            AppFixture.WaitFor(() => !vm.IsBusy && vm.ShowGraph);
            Assert.Equal(DateTime.Now.Month, vm.IDMesSelecionado);

            var month = DateTime.Today.AddMonths(-1);
            // The year is set first and its reload is awaited, because the previous month can fall
            // in last year. For example, in January, month is December of the year before.
            Platform.Invoke(() => vm.AnoSelecionado = month.Year.ToString());
            AppFixture.WaitFor(() => !vm.IsBusy);
            // Meses is indexed from zero, so month 12 selects Meses[11].
            Platform.Invoke(() => vm.MesSelecionado = vm.Meses[month.Month - 1]);
            AppFixture.WaitFor(() => !vm.IsBusy && vm.ShowGraph && vm.Gastos.All(g => g.Mes.Month == month.Month));
            var slices = Platform.Invoke(() => ((PieSeries)page.LogicalDescendants().OfType<OxyPlot.Xamarin.Forms.PlotView>().Single().Model.Series.Single()).Slices.ToList());
            // The chart's slices must follow Gastos in the same order, with each total converted
            // to double.
            Assert.Equal(vm.Gastos.Select(g => (g.Setor, (double)g.Total)), slices.Select(s => (s.Label, s.Value)));
            Assert.Equal(vm.Gastos.Sum(g => g.Total), vm.Total);

            // The first button opens the activities of the first sector, with the chosen month and
            // year carried into the list's filters.
            Platform.Invoke(() => ((IButtonController)page.LogicalDescendants().OfType<Button>().First()).SendClicked());
            AppFixture.WaitFor(() => nav.NavigationStack.Last() is ListaAtividadesPage);
            var list = (DocumentListViewModel)Top(nav).BindingContext;
            Assert.Equal((vm.Gastos[0].Setor, month.Month, month.Year.ToString()), (list.SelectedSector, list.IDSelectedMonth, list.SelectedYear));
        }

        [Fact]
        public async Task CpfDonationIsChangedThenCancelled()
        {
            var nav = await Start();
            var page = Push(nav, () => new DoacaoCPFPage());
            var vm = (CPFDonationViewModel)page.BindingContext;
            AppFixture.WaitFor(() => !vm.IsBusy && vm.ShowCurrentDonation);
            // At the start there is an open-ended donation to one entity and no scheduled change.
            Assert.Equal(("Indeterminado", "11222333000181", false), (vm.CurrentDonationPeriod, vm.CurrentDonationEntity.CNPJ, vm.ShowNextDonation));
            Func<bool> cancelShown = () => Platform.Invoke(() => page.LogicalDescendants().OfType<Button>().First(b => b.Text == "Cancelar").IsVisible);
            Assert.True(cancelShown());

            AppFixture.Tap(page, "Alterar");
            AppFixture.WaitFor(() => nav.NavigationStack.Last() is EditDoacaoCPFPage);
            // The new organization is set directly on the shared view model instead of through the
            // list on the edit page.
            Platform.Invoke(() => vm.SelectedOrganization = new PhilanthropicOrganizationViewModel { CNPJ = "09345678000180", Status = true });
            var shown = await AppFixture.Dialogs(() => AppFixture.Tap(Top(nav), "Confirmar Doação Automática"), "OK");
            Assert.StartsWith("A doação automática de todos os cupons cadastrados no seu CPF passará a valer", Assert.Single(shown));
            AppFixture.WaitFor(() => Top(nav) == page);
            AppFixture.WaitFor(() => !vm.IsBusy && vm.ShowNextDonation);
            Assert.Equal("09345678000180", vm.NextDonationEntity.CNPJ);
            // The current donation now ends on the last day of this month. For example, on 15
            // March: 1 March plus one month is 1 April, and one day less is 31 March.
            Assert.EndsWith(new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1).AddMonths(1).AddDays(-1).ToString("dd/MM/yyyy"), vm.CurrentDonationPeriod);

            // The cancel command is given the scheduled donation as its argument, and its
            // confirmation is answered with "Sim".
            await Run(vm.CancelCommand, vm.NextDonation, "Sim");
            AppFixture.WaitFor(() => !vm.IsBusy && !vm.ShowNextDonation && vm.ShowCurrentDonation);
            Assert.False(cancelShown());     // the current donation ends this month: it can no longer be cancelled

            // With the server unreachable, loading the donation shows a failure message and leaves
            // the edit panel hidden.
            await AppFixture.Unreachable(async () => shown = await AppFixture.Dialogs(vm.GetAutomaticDonation, "OK"));
            Assert.Equal(new[] { "Não foi possível consultar a doação automática." }, shown);
            Assert.False(vm.ShowEditPanel);
        }
    }
}
