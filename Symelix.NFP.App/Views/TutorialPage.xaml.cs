/*
 * Code-behind for a modal tutorial page. It fills a carousel with six pages built from named image
 * sources, binding to its own Paginas list. A tap anywhere wired to the recognizer closes the
 * modal.
 */
using System;
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Symelix.NFP.App.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TutorialPage : ContentPage
    {
        /// <summary>
        /// Never read; the carousel position is not tracked here.
        /// </summary>
        private int _posicao;
        /// <summary>
        /// Built once per page instance by the static factory below, before the constructor body
        /// runs.
        /// </summary>
        public List<TutorialSource> Paginas { get; set; } = ConstruirListaDePaginas();

        public TutorialPage ()
		{
			InitializeComponent ();
            // The page is its own binding context, so the carousel binding below resolves Paginas
            // by name on this instance.
            BindingContext = this;
            carousel.SetBinding(ItemsView.ItemsSourceProperty, nameof(Paginas));
        }

        private static List<TutorialSource> ConstruirListaDePaginas()
        {
            // The list order is the order the carousel shows the pages in.
            return new List<TutorialSource>
            {
                new TutorialSource
                {
                    ImageSource = "welcome"
                },
                new TutorialSource
                {
                    ImageSource = "verwenden_credits"
                },
                new TutorialSource
                {
                    ImageSource = "donations"
                },
                new TutorialSource
                {
                    ImageSource = "financial_manager",
                },
                new TutorialSource
                {
                    ImageSource = "activities"
                },
                new TutorialSource
                {
                    ImageSource = "menu"
                }
            };
        }

        private void TapGestureRecognizer_Tapped(object sender, EventArgs e)
        {
            // Assumes the page was pushed modally, and the returned task is not awaited.
            Navigation.PopModalAsync();
        }
    }
}
