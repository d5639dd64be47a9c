/*
 * Fills a page label with the version name from the registered IVersionService, and its handler
 * pops the top modal page off the navigation stack.
 */
using Symelix.NFP.App.Base;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;

namespace Symelix.NFP.App.Views
{
    public partial class SobrePage : ContentPage
    {
        public SobrePage()
        {
            InitializeComponent();
            // This must follow InitializeComponent, which loads the XAML that creates lblVersao.
            this.lblVersao.Text = DependencyService.Get<IVersionService>().VersionName;
        }

        async public void CloseAboutPage_clicked(object sender, EventArgs e)
        {
            await Navigation.PopModalAsync();
        }
    }
}
