using System;
using Symelix.NFP.App.Behaviors;
using Symelix.NFP.App.Base;
using Symelix.NFP.App.Controls;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Symelix.NFP.App.Views
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class TransferenciaPage : ContentPage
	{
		public TransferenciaPage()
		{
			InitializeComponent();
		}

		protected override async void OnAppearing()
		{
			base.OnAppearing();

            // Banks, defaults and the balance load only when the permission check passes;
            // otherwise the loading layout stays visible.
            if (await ViewModel.CheckUserPermission())
            {
    			//Libera a visualização da lista de Bancos
                loadingLayout.IsVisible = false;

    			//Carrega a lista de Bancos
    			await ViewModel.LoadBanks();
    
    			try
    			{
    				// The picker handlers are removed while LoadDefault fills in the saved
    				// account, so those selections do not fire ItemSelected; finally reattaches
    				// them even if loading fails.
    				accountType.ItemSelected -= this.BindablePicker_ItemSelected;
    				bank.ItemSelected -= this.BindablePicker_ItemSelected;
    
    				if (await ViewModel.LoadDefault())
    					valor.Focus();
    			}
    			catch (Exception ex)
    			{
    				Logger.WriteException(ex, "OnAppearing");
    			}
    			finally
    			{
    				accountType.ItemSelected += this.BindablePicker_ItemSelected;
    				bank.ItemSelected += this.BindablePicker_ItemSelected;
    			}

                await ViewModel.LoadUserBalance();
            }
		}

		/// <summary>
		/// Evento disparado sempre que foi digitado algo no campo Valor
		/// </summary>
		/// <param name="sender">Campo valor</param>
		/// <param name="e">argumentos do evento TextChanged</param>
		private void Valor_TextChanged(object sender, TextChangedEventArgs e)
		{
			decimal parsedValue = 0;

			// Both separators are stripped, so the digits are read as cents: "1.234,56" becomes
			// "123456", which is 1234.56 after the division by 100. Empty text counts as zero.
			string temp = e.NewTextValue.Replace(".", string.Empty)
				.Replace(",", string.Empty);

			/// Primeiro procura o Behavior anexado ao campo para atualizar o valor mínimo (necessário para utilizar o Data Binding)
			if (valorDecimal.MinValue != (float)ViewModel.LimiteMinimo)
			{
				// The behavior's minimum is copied from the view model on every keystroke, before
				// validation, so it always uses the current LimiteMinimo.
				valorDecimal.MinValue = (float)ViewModel.LimiteMinimo;
			}

			/// Converte o campo em um decimal
			temp = string.IsNullOrWhiteSpace(temp) ? "0" : temp;

			// When parsing fails, parsedValue stays 0, so the amount becomes zero instead of an
			// exception being raised.
			decimal.TryParse(temp, out parsedValue);

			/// Define o valor a ser utilizado nas validações
			ViewModel.Amount = parsedValue / 100;
		}

		/// <summary>
		/// Controla a navegação de campo nas telas
		/// </summary>
		/// <param name="sender">Campo que foi completado</param>
		/// <param name="e">argumentos do evento</param>
		private void Entry_Completed(object sender, EventArgs e)
		{
			if (sender == agencia)
			{
				agenciaDiv.Focus();
			}
			if (sender == agenciaDiv)
			{
				conta.Focus();
			}
			if (sender == conta)
			{
				contaDiv.Focus();
			}
			if (sender == contaDiv)
			{
				valor.Focus();
			}
		}

		/// <summary>
		/// Evento disparado sempre que é selecionado um item diferente
		/// </summary>
		/// <param name="sender">Lista de opções disponíveis</param>
		/// <param name="e">argumentos do evento</param>
		private void BindablePicker_ItemSelected(object sender, SelectedItemChangedEventArgs e)
		{
		}

		private void Button_Clicked(object sender, EventArgs e)
		{
			// This only records usage; the transfer itself runs through TransferCommand.
			Logger.TrackEvent("Utilizacao de Credito");
		}
	}
}
