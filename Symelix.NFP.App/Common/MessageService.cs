using Symelix.NFP.App.Base;
using System;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace Symelix.NFP.App.Common
{
	/// <summary>
	/// Serviço de mensagem
	/// </summary>
	public class MessageService : IMessageService
	{
		/// <summary>
		/// Método responsável por exibir mensagens ao usuário
		/// </summary>
		/// <param name="message">Mensagem a ser exibida</param>
		/// <param name="title">(opcional) Título da mensagem</param>
		/// <param name="cancel">(Opcional) Texto a ser exibido no botão cancelar</param>
		public async Task ShowMessage(string message, string title = "Mensagem", string cancel = "OK")
		{
			try
			{
				// If Current is null the awaited task is null and the throw lands in the catch
				// below, so a missing app only logs.
				await Application.Current?.MainPage.DisplayAlert(title, message, cancel);
			}
			catch (Exception ex)
			{
				Logger.WriteException(ex, "ShowMessage");
			}
		}

		/// <summary>
		/// Método responsável por exibir mensagem de confirmação ao usuário
		/// </summary>
		/// <param name="message">Mensagem a ser exibida</param>
		/// <param name="title">(opcional) Título da mensagem</param>
		/// <param name="accept">(Opcional) Texto a ser exibido no botão aceitar</param>
		/// <param name="cancel">(Opcional) Texto a ser exibido no botão cancelar</param>
		/// <returns>bool - Indica se o usuário aceitou ou não a mensagem de confirmação.</returns>
		public async Task<bool> ShowConfirmation(string message, string title = "Mensagem", string accept = "Sim", string cancel = "Não")
		{
			try
			{
				// Any failure, including no MainPage, is logged and read as the user declining.
				return await Application.Current?.MainPage.DisplayAlert(title, message, accept, cancel);
			}
			catch (Exception ex)
			{
				Logger.WriteException(ex, "ShowConfirmation");
				return false;
			}
		}
	}
}
