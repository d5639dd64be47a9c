/*
 * Displays a message for an empty list with an optional refresh icon: Texto and ShowRefresh are
 * copied onto the label and icon when they change, and a tap raises RefreshTapped.
 */
using System;
using System.Runtime.CompilerServices;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using Symelix.NFP.App.Base;

namespace Symelix.NFP.App.Controls
{
    [XamlCompilation (XamlCompilationOptions.Compile)]
	public partial class EmptyListControl : ContentView
	{		
		public static readonly BindableProperty TextoProperty = BindableProperty.Create("Texto", typeof(string), typeof(EmptyListControl), default(string), BindingMode.TwoWay);
		/// <summary>
		/// ShowRefresh reads true until something sets it.
		/// </summary>
		public static readonly BindableProperty ShowRefreshProperty = BindableProperty.Create("ShowRefresh", typeof(bool), typeof(EmptyListControl), true, BindingMode.TwoWay);

        public event EventHandler RefreshTapped;
        public string Texto
        {
            set { SetValue(TextoProperty, value); }
            get { return (string)GetValue(TextoProperty); }
        }

        public bool ShowRefresh
        {
            set { SetValue(ShowRefreshProperty, value); }
            get { return (bool)GetValue(ShowRefreshProperty); }
        }

        public EmptyListControl ()
		{
			InitializeComponent ();
			// The glyph is set after InitializeComponent, because iconeRefresh exists only once
			// the XAML has loaded.
			iconeRefresh.Text = FontAwesomeIcons.FaRefresh;
		}

		protected override void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            base.OnPropertyChanged(propertyName);

            // These strings must match the names passed to BindableProperty.Create, or the label
            // and icon stop updating.
            if (propertyName.Equals("Texto")) {
                lblTexto.Text = Texto;
            }
            if (propertyName.Equals("ShowRefresh")) {
                iconeRefresh.IsVisible = ShowRefresh;
            }
        }

		private void Refresh_Tapped(object sender, EventArgs e)
		{
            // Subscribers get null for both sender and event args.
            RefreshTapped?.Invoke(null, null);
		}
	}
}
