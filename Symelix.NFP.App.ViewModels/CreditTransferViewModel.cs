/*
 * Drives the form that transfers the user's credit balance to a bank account. At construction it
 * takes the user service and sets a default minimum amount. CheckUserPermission decides whether
 * transfers are allowed and pops the page when they are not. LoadBanks fills the bank list that
 * SelectedBank and FromEntity look names and IDs up in, so it should run before LoadDefault. Every
 * change to a form field re-runs ValidateFields through OnPropertyChanged, and TransferCommand
 * checks the minimum and that result before calling TransferAsync.
 */
using System;
using System.Linq;
using System.Net;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Collections.ObjectModel;

using Xamarin.Forms;

using Symelix.NFP.App.Base;
using Symelix.NFP.Entity.Portable;
using Symelix.NFP.App.Contracts;

namespace Symelix.NFP.App.ViewModels
{
	public class CreditTransferViewModel : BalanceViewModel
	{
		private IUserService _user_service;
		private ObservableCollection<BankViewModel> _banks;
		private decimal _amount;
		private string _amount_text;
		private bool _can_execute;
		private string _selected_account_type;
		private string _selected_bank;
		private string _agencia;
		private string _agencia_div;
		private string _conta;
		private string _conta_div;
		private bool _loading_banks;
		private ObservableCollection<string> _bank_string;
		private bool _checking_permission;
		private bool _can_transfer;
		private decimal _limite_minimo;
		private bool _usuario_restrito;

		public CreditTransferViewModel()
		{
			this._user_service = GetService<IUserService>();
			this.CanTransfer = false;
			// The default minimum of 25 applies until a bank is selected, which replaces it with
			// that bank's LimiteCIP.
			this.LimiteMinimo = 25;
		}

		public bool UsuarioRestrito
		{
			get => _usuario_restrito;
			set => SetProperty(ref _usuario_restrito, value);
		}

		public string UserName => this._user_service.CurrentUser.Nome;

		public decimal LimiteMinimo
		{
			get => _limite_minimo;

			set => SetProperty(ref _limite_minimo, value);
		}

		public string CPF => UtilValidation.FormatCPF(this._user_service.CurrentUser.CPFCNPJ);

		public decimal Amount
		{
			get => this._amount;

			set
			{
				SetProperty(ref _amount, value);
				// The formatted text is refreshed on every assignment, even when the value is
				// unchanged. For example, 1234.5 is shown as 1,234.50 under an invariant-style
				// culture.
				this.AmountText = this.Amount.ToString("N2");
			}
		}

		public string AmountText
		{
			get => this._amount_text;

			set => SetProperty(ref _amount_text, value);
		}

		public string[] AccountTypeString =>

			new string[] { "Conta Corrente", "Conta Poupança" };

		public string SelectedAccountType
		{
			get => this._selected_account_type;

			set => SetProperty(ref _selected_account_type, value);
		}

		public ObservableCollection<string> BankString
		{
			get => this._bank_string;

			// Holds the bank names shown in the picker, in the same order as the bank list.
			set => SetProperty(ref _bank_string, value);
		}

		protected string BankID { get; set; }

		public string SelectedBank
		{
			get => this._selected_bank;
			set => SetProperty(ref _selected_bank, value, nameof(SelectedBank), () =>
			{
				// Banks are matched by display name, and the first match wins if two share a name.
				var bank = this._banks.FirstOrDefault((b) => (b.Name.Equals(this._selected_bank)));
				if (bank != null)
				{
					this.BankID = bank.ID;
					this.LimiteMinimo = bank.LimiteCIP;
					// Changing the bank resets the amount to zero. A restricted user is then fixed
					// at the bank's minimum, so their transfer is always exactly that limit.
					this.Amount = 0;

					if (this.UsuarioRestrito)
						this.Amount = this.LimiteMinimo;
				}

			});
		}

		public string Agencia
		{
			get => this._agencia;

			set => SetProperty(ref _agencia, value);
		}

		public string DigitoAgencia
		{
			get => this._agencia_div;

			set => SetProperty(ref _agencia_div, value);
		}

		public string Conta
		{
			get => this._conta;

			set => SetProperty(ref _conta, value);
		}

		public string DigitoConta
		{
			get => this._conta_div;

			set => SetProperty(ref _conta_div, value);
		}

		public string WarningIcon => FontAwesomeIcons.FaExclamationCircle;

		public bool CanExecute
		{
			get => this._can_execute;

			set => SetProperty(ref _can_execute, value);
		}

		public bool LoadingBanks
		{
			get => this._loading_banks;

			set => SetProperty(ref _loading_banks, value);
		}

		/// <summary>
		/// implementa o command para a transferência dos créditos
		/// </summary>
		/// <value>o command da transferência</value>
		public Command TransferCommand
		{
			get
			{
				return new Command(async () =>
				{
					// The minimum is checked before the completeness check so the user sees the
					// more specific message. For example, with LimiteMinimo 25 and Amount 24.99
					// the transfer is refused here.
					if (this.Amount < this.LimiteMinimo)
					{
						await ShowMessage($"Valor abaixo do limite minímo de {this.LimiteMinimo.ToString("N2")}.", "Mensagem", "OK");
						return;
					}

					if (!this.CanExecute)
					{
						await ShowMessage("Preencha os campos para realizar a transferência.", "Mensagem", "OK");
						return;
					}

					this.IsBusy = true;

					try
					{
						var transfer_entity = new TransferenciaEntity
						{
							AgenciaDIV = this.DigitoAgencia,
							AgenciaNumero = this.Agencia,
							Banco = this.BankID,
							ContaDIV = this.DigitoConta,
							ContaNumero = this.Conta,
							ContaPoupanca = this.SelectedAccountType.Equals("Conta Poupança"),
							Valor = this.Amount
						};

						bool result = await this._user_service.TransferAsync(transfer_entity);

						if (result)
						{
							await PopToRoot();

							// Tells subscribers to refresh their transaction lists after the
							// navigation back to the root page.
							MessagingCenter.Send<BaseViewModel>(this, "update_transactions");

							await ShowMessage("Transferência efetuada.", "Mensagem", "OK");
						}
						else
						{
							await ShowMessage("Não foi possível efetuar a transferência.", "Mensagem", "OK");
						}
					}
					catch (InvalidOperationException e)
					{
						// The message of an InvalidOperationException is shown to the user as it
						// is. Any other exception is logged and replaced with a generic message.
						await ShowMessage(e.Message, "Mensagem", "OK");
					}
					catch (Exception e)
					{
						Logger.WriteException(e, nameof(TransferCommand));
						await ShowMessage("Não foi possível efetuar a transferência.", "Mensagem", "OK");
					}
					finally
					{
						this.IsBusy = false;
					}
				});
			}
		}

		public bool CheckingPermission
		{
			get => this._checking_permission;

			set => SetProperty(ref _checking_permission, value);
		}

		public bool CanTransfer
		{
			get => this._can_transfer;

			set => SetProperty(ref _can_transfer, value);
		}

		public async Task<bool> CheckUserPermission()
		{
			if (this.CheckingPermission)
			{
				// A call made while a check is already running reports false without checking
				// again.
				this.CanTransfer = false;
				return this.CanTransfer;
			}

			this.CheckingPermission = true;

			try
			{
				// The restriction flag is stored before the permission check. SelectedBank later
				// uses it to fix the amount at the minimum.
				this.UsuarioRestrito = await this._user_service.IsRestricted();

				if (await this.HasPermission(AutorizacaoEnum.UtilizarCredito))
				{
					this.CanTransfer = true;
				}
				else
				{
					// Without the credit-use permission the page is closed, and CanTransfer stays
					// false.
					await this.PopPage();
				}
			}
			catch (WebException e)
			{
				await ShowMessage(e.Message, "Mensagem", "OK");
				await this.PopPage();
			}
			catch
			{
				await ShowMessage("Não foi possível verificar a permissão do usuário para a realização da transferência.", "Mensagem", "OK");
				await this.PopPage();
			}
			finally
			{
				this.CheckingPermission = false;
			}

			return this.CanTransfer;
		}

		public async Task LoadBanks()
		{
			if (this.LoadingBanks)
				return;

			this.LoadingBanks = true;

			try
			{
				// Clears the existing collections in place before fetching. If the fetch returns
				// no banks, BankString is left as the emptied old collection.
				this._banks?.Clear();
				this.BankString?.Clear();

				using (var vm = new BankViewModel())
				{
					// The temporary BankViewModel is disposed once the list has been fetched.
					// Errors are only logged, and the lists remain cleared.
					this._banks = await vm.GetBanksAsync(true);

					if (this._banks?.Count > 0)
					{

						this.BankString = new ObservableCollection<string>(
							this._banks.Select((b) => b.Name)
						);
					}
				}
			}
			catch (Exception e)
			{
				Logger.WriteException(e, nameof(LoadBanks));
			}
			finally
			{
				this.LoadingBanks = false;
			}
		}

		protected void ValidateFields()
		{
			// All fields must be non-blank and the amount must be at least the current minimum.
			// For example, with a minimum of 25, an amount of 30 and an empty DigitoConta,
			// CanExecute is false.
			this.CanExecute = this.Amount >= this.LimiteMinimo &&
			!string.IsNullOrWhiteSpace(this.SelectedAccountType) &&
			!string.IsNullOrWhiteSpace(this.SelectedBank) &&
			!string.IsNullOrWhiteSpace(this.Agencia) &&
			!string.IsNullOrWhiteSpace(this.DigitoAgencia) &&
			!string.IsNullOrWhiteSpace(this.Conta) &&
			!string.IsNullOrWhiteSpace(this.DigitoConta);
		}

		public override void Dispose()
		{
			this._user_service = null;
			base.Dispose();
		}

		protected override void OnPropertyChanged([CallerMemberName] string property_name = null)
		{
			base.OnPropertyChanged(property_name);

			switch (property_name)
			{
				// Any change to a transfer field re-runs validation, so CanExecute always reflects
				// the current form state.
				case nameof(Amount):
				case nameof(SelectedAccountType):
				case nameof(SelectedBank):
				case nameof(Agencia):
				case nameof(DigitoAgencia):
				case nameof(Conta):
				case nameof(DigitoConta):
					{
						this.ValidateFields();
					}
					break;
			}
		}


		/// <summary>
		/// pega os dados de transferencia padrão do usuario.
		/// </summary>
		/// <returns>verdadeiro se capaz de preencher os dados.</returns>
		public async Task<bool> LoadDefault()
		{
			try
			{
				// A null result, or any exception, makes the method return false and leaves the
				// form as it was.
				var transfer_entity = await this._user_service?.GetDefaultTransferInfo();

				if (transfer_entity != null)
				{
					this.FromEntity(transfer_entity);
					return true;
				}
			}
			catch (Exception e)
			{
				Logger.WriteException(e, nameof(LoadDefault));
			}

			return false;
		}

		/// <summary>
		/// Popula os dados para transferencia com transferencia entity.
		/// </summary>
		/// <param name="entity">Transferencia entity.</param>
		internal void FromEntity(TransferenciaEntity entity)
		{
			this.SelectedAccountType =
			entity.ContaPoupanca ? "Conta Poupança" : "Conta Corrente";
			// The bank ID can only be turned into a name once the bank list is loaded. Before
			// that, SelectedBank is left unchanged, and a match sets it to null if no bank has
			// that ID.
			if (this._banks != null)
			{
				// Setting SelectedBank runs its callback, which resets Amount and LimiteMinimo for
				// the chosen bank.
				this.SelectedBank = this._banks.FirstOrDefault((b) => b.ID.Equals(entity.Banco))?.Name;
			}
			this.Agencia = entity.AgenciaNumero;
			this.DigitoAgencia = entity.AgenciaDIV;
			this.Conta = entity.ContaNumero;
			this.DigitoConta = entity.ContaDIV;
		}
	}
}
