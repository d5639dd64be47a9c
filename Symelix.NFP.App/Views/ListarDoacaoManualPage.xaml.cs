/*
 * Loads the page from its XAML, then sets the Text of nine named elements to FontAwesomeIcons
 * glyphs, in three groups of three.
 */
using Symelix.NFP.App.ViewModels;
using Xamarin.Forms;

namespace Symelix.NFP.App.Views
{
    using Base;

    public partial class ListarDoacaoManualPage : ContentPage
    {
        public ListarDoacaoManualPage()
        {
            // Must run first because it loads the XAML and assigns the named elements, so the Text
            // assignments below would hit null fields before it.
            InitializeComponent();

            // Each group sets a leading icon, a question-circle icon and a chevron-right icon.
            iconeChaveAcesso.Text               = FontAwesomeIcons.FaQrcode;
            iconeAjudaChaveAcesso.Text          = FontAwesomeIcons.FaQuestionCircle;
            iconeChaveAcessoNext.Text           = FontAwesomeIcons.FaChevronRight;

            iconeCupomAcesso.Text               = FontAwesomeIcons.FaFileText;
            iconeAjudaCupom.Text                = FontAwesomeIcons.FaQuestionCircle;
            iconeCupomNext.Text                 = FontAwesomeIcons.FaChevronRight;

            iconeNotaFiscal.Text                = FontAwesomeIcons.FaFileTextO;
            iconeAjudaNotaFiscal.Text           = FontAwesomeIcons.FaQuestionCircle;
            iconeNotaFiscalNext.Text            = FontAwesomeIcons.FaChevronRight;
        }
    }
}
