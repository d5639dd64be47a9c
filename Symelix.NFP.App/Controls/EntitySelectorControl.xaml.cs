/*
 * Code-behind for a view whose layout is defined in compiled XAML.
 */
using Symelix.NFP.App.Models;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Symelix.NFP.App.Controls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class EntitySelectorControl : ContentView
    {
        public EntitySelectorControl()
        {
            // Builds the XAML-declared children; without this call the view stays empty.
            InitializeComponent();
        }
    }
}
