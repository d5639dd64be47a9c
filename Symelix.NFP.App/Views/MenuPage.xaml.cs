/*
 * Builds the side menu from a fixed table. Each entry becomes a MenuItemViewModel whose action
 * sends its ActionID through MessagingCenter with the user as sender, for the page or action that
 * subscribes to it. The logoff entry sends "do_logoff" and then calls the user's Logoff. A tap
 * clears the selection and runs the entry's action.
 */
using System.Linq;
using Symelix.NFP.App.Base;
using Symelix.NFP.App.Models;
using Symelix.NFP.App.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Symelix.NFP.App.Views
{
    /// <summary>
    /// The side menu: the user's name and the entries, each sending the message its page or
    /// action subscribes to.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MenuPage : ContentPage
    {
        /// <summary>
        /// The order of this array is the order of the menu, and each ActionID is the message name
        /// its subscriber listens for.
        /// </summary>
        static readonly MenuItemModel[] Items =
        {
            new MenuItemModel { ActionID = "go_home", Icone = FontAwesomeIcons.FaHome, Descricao = "Início" },
            new MenuItemModel { ActionID = "go_card", Icone = FontAwesomeIcons.FaCreditCard, Descricao = "Cartão NFP" },
            new MenuItemModel { ActionID = "go_donation", Icone = FontAwesomeIcons.FaQrcode, Descricao = "Doar Cupom" },
            new MenuItemModel { ActionID = "go_donation_cpf", Icone = FontAwesomeIcons.FaHeart, Descricao = "Doação com CPF" },
            new MenuItemModel { ActionID = "go_fin_management", Icone = FontAwesomeIcons.FaPieChart, Descricao = "Gerenciador Financeiro" },
            new MenuItemModel { ActionID = "show_list", Icone = FontAwesomeIcons.FaList, Descricao = "Atividades" },
            new MenuItemModel { ActionID = "go_transfer", Icone = FontAwesomeIcons.FaExchange, Descricao = "Extrato e Transferência" },
            new MenuItemModel { ActionID = "change_password", Icone = FontAwesomeIcons.FaKey, Descricao = "Alterar Senha" },
            new MenuItemModel { ActionID = "tutorial", Icone = FontAwesomeIcons.FaQuestionCircle, Descricao = "Tutorial" },
            new MenuItemModel { ActionID = "about", Icone = FontAwesomeIcons.FaInfoCircle, Descricao = "Sobre" },
            new MenuItemModel { ActionID = "do_feedback", Icone = FontAwesomeIcons.FaComment, Descricao = "Enviar Feedback" },
            new MenuItemModel { ActionID = "app_logoff", Icone = FontAwesomeIcons.FaSignOut, Descricao = "Sair" },
        };

        public MenuPage(UserViewModel user)
        {
            InitializeComponent();
            BindingContext = user;
            // Each item's action is a lambda over its own entry. The logoff entry sends
            // "do_logoff" before Logoff, which in turn sends "app_logoff", so "do_logoff"
            // subscribers hear first. The cast gives the conditional a delegate type that two
            // lambdas alone lack.
            menu.ItemsSource = Items.Select(i => new MenuItemViewModel
            {
                IconText = i.Icone,
                Description = i.Descricao,
                ItemAction = i.ActionID == "app_logoff"
                    ? () => { MessagingCenter.Send<BaseViewModel>(user, "do_logoff"); user.Logoff(); }
                    : (System.Action)(() => MessagingCenter.Send<BaseViewModel>(user, i.ActionID))
            }).ToList();
        }

        void Menu_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            // Clearing the selection leaves no row highlighted after a tap.
            menu.SelectedItem = null;
            (e.Item as MenuItemViewModel)?.ItemAction?.Invoke();
        }
    }
}
