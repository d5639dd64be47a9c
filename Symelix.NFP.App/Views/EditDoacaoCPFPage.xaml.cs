/*
 * Builds a Xamarin.Forms page from compiled XAML and, when given a CPF donation view model, binds
 * the page to it.
 */
using Symelix.NFP.App.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Symelix.NFP.App.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class EditDoacaoCPFPage : ContentPage
    {
        public EditDoacaoCPFPage()
        {
            InitializeComponent();
        }

        public EditDoacaoCPFPage(CPFDonationViewModel view_model) 
            : this()
        {
            ViewModel = view_model;
            // Runs after this() has called InitializeComponent, so the XAML bindings resolve
            // against the stored view model.
            BindingContext = ViewModel;
        }
    }
}
