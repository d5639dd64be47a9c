/*
 * Rebuilds a stack of alert cards in this header each time the bound HomeViewModel reports a
 * change to "Alerts". The tracked view model lets the change handler follow the binding context.
 * Each key and value pair becomes a framed card with a title, a separator and a body, and the
 * layout is shown with a fade or hidden when there are no alerts.
 */
using Symelix.NFP.App.ViewModels;
using System;
using System.Collections.Generic;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Symelix.NFP.App.Controls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class HomeHeaderView : ContentView
    {
        /// <summary>
        /// The view model whose PropertyChanged is currently subscribed, kept so the handler can be
        /// detached later.
        /// </summary>
        HomeViewModel _view_model;

        public HomeHeaderView()
        {
            InitializeComponent();
        }

        protected override void OnBindingContextChanged()
        {
            // The handler moves from the previous view model to the new one, so it is attached
            // once, to the current one only.
            if (_view_model != null)
                _view_model.PropertyChanged -= ViewModel_PropertyChanged;
            // A binding context that is not a HomeViewModel leaves this null, so no handler is
            // attached.
            _view_model = BindingContext as HomeViewModel;
            if (_view_model != null)
                _view_model.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(ViewModel_PropertyChanged);

            base.OnBindingContextChanged();
        }

        void ViewModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            HomeViewModel viewModel = sender as HomeViewModel;

            if(viewModel != null && e.PropertyName.Equals("Alerts"))
            {
                // Clearing first makes each notification replace the cards instead of appending to
                // them.
                alertLayout.Children.Clear();

                // A null Alerts yields null, and null > 0 is false, so null and empty both hide
                // the layout.
                if(viewModel.Alerts?.Count > 0)
                {
                    foreach (KeyValuePair<string, string> item in viewModel.Alerts)
                    {
                        var alertStackLayout = new StackLayout() { Orientation = StackOrientation.Vertical };

                        var frame = new Frame()
                        {
                            Padding = new Thickness(15),
                            Content = alertStackLayout,
                            HasShadow = !(Device.RuntimePlatform == Device.iOS)
                        };

                        // Looked up by resource key, so the frame restyles if that resource is
                        // replaced at runtime.
                        frame.SetDynamicResource(VisualElement.StyleProperty, "DefaultFrameStyle");

                        var titleLabel = new Label { Text = item.Key };
                        titleLabel.SetDynamicResource(VisualElement.StyleProperty, "LabelTitle");

                        alertStackLayout.Children.Add(titleLabel);
                        // Thin separator between the title and the body text.
                        alertStackLayout.Children.Add(new BoxView { Margin = new Thickness(2, 0, 2, 0) });
                        alertStackLayout.Children.Add(new Label { Text = item.Value });

                        alertLayout.Children.Add(frame);
                    }

                    alertLayout.IsVisible = true;
                    // Not awaited, so the handler returns while Opacity animates to 1 over 800 ms;
                    // if Opacity is already 1 there is no visible fade.
                    alertLayout.FadeTo(1, 800, Easing.BounceOut);
                }
                else
                    alertLayout.IsVisible = false;
            }
        }
    }
}
