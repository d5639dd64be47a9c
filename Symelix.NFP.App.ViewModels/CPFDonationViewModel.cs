/*
 * Backs the screen for automatic donation of the user's CPF-registered receipts to a philanthropic
 * organization, through the donation and organization services. GetAutomaticDonation loads the
 * current and the next scheduled donation, formats their validity periods, resolves each recipient
 * organization by CNPJ and decides which panels are visible. When neither donation exists, the
 * edit panel opens instead. Registering or cancelling goes through RegisterAutomaticDonation or
 * CancelDonation, and then reloads both donations through RefreshDonations. IsBusy is shared by
 * all three operations, and each returns early while another holds it.
 */
using System;
using Xamarin.Forms;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Linq;

using Symelix.NFP.App.Base;
using Symelix.NFP.App.Models;
using Symelix.NFP.App.Contracts;

namespace Symelix.NFP.App.ViewModels
{
	/// <summary>
	/// view model para a doação automatica de cupons com cpf
	/// </summary>
	public class CPFDonationViewModel : RegisterDonationViewModel
	{
		/// <summary>
		/// Holds the period chosen in the edit panel, taken from PeriodList; GetAutomaticDonation
		/// sets it to ANUAL when it opens the panel.
		/// </summary>
		private string _selected_period;
		private const string TRIMESTRAL = "Trimestral";
		private const string SEMESTRAL = "Semestral";
		private const string ANUAL = "Anual";

		/// <summary>
		/// implementa a classe <see cref="T:Symelix.NFP.App.ViewModels.CPFDonationViewModel"/>
		/// </summary>
		public CPFDonationViewModel()
		{
			// Every panel starts hidden; GetAutomaticDonation decides which ones to show once the
			// donations are loaded.
			this.CanDonate = false;
			this.ShowNextDonation = false;
			this.ShowCurrentDonation = false;
			this.ShowEditPanel = false;
		}

		#region PROPRIEDADES 

		public CPFDonationModel CurrentDonation
		{
			get => _current_donation;

			// CanCancelCurrent is computed from CurrentDonation, so a change notification for it
			// is raised here to make bindings re-read it.
			set => SetProperty(ref _current_donation, value, nameof(CurrentDonation), () =>
			{
				this.OnPropertyChanged(nameof(CanCancelCurrent));
			});
		}

		public CPFDonationModel NextDonation
		{
			get => _next_donation;

			// CanEditCurrent is computed from NextDonation, so a change notification for it is
			// raised whenever NextDonation changes.
			set => SetProperty(ref _next_donation, value, nameof(NextDonation), () =>
			{
				this.OnPropertyChanged(nameof(CanEditCurrent));
			});
		}

		/// <summary>
		/// Builds a new list on every read, ordered annual, semiannual, quarterly.
		/// </summary>
		public List<string> PeriodList => new List<string> { ANUAL, SEMESTRAL, TRIMESTRAL };

		public string SelectedPeriod
		{
			get => _selected_period;
			set => SetProperty(ref _selected_period, value, nameof(SelectedPeriod));
		}

		/// <summary>
		/// Comando para a confirmação do registro da doação
		/// </summary>
		public Command ConfirmDonationCommand
		{
			get
			{
				return new Command(async () =>
				{
					await RegisterAutomaticDonation();
				});
			}
		}

		/// <summary>
		/// Comando para a confirmação do registro da doação
		/// </summary>
		public Command ConfirmEditDonationCommand
		{
			// Passes true so that the edit page is popped after a successful registration.
			get
			{
				return new Command(async () =>
				{
					await RegisterAutomaticDonation(true);
				});
			}
		}

		public string CurrentDonationPeriod
		{
			get => _current_donation_period;

			set => SetProperty(ref _current_donation_period, value);
		}

		public string NextDonationPeriod
		{
			get => _next_donation_period;

			set => SetProperty(ref _next_donation_period, value);
		}

		public bool ShowCurrentDonation
		{
			get => _show_current_donation;

			set => SetProperty(ref _show_current_donation, value);
		}

		public bool ShowNextDonation
		{
			get => _show_next_donation;

			set => SetProperty(ref _show_next_donation, value);
		}

		public PhilanthropicOrganizationViewModel CurrentDonationEntity
		{
			get => _current_donation_entity;

			set => SetProperty(ref _current_donation_entity, value);
		}

		public PhilanthropicOrganizationViewModel NextDonationEntity
		{
			get => _next_donation_entity;

			set => SetProperty(ref _next_donation_entity, value);
		}

		public string CancelIcon => '\uF405'.ToString();

		public string EditIcon => '\uF2BF'.ToString();

		public bool ShowEditPanel
		{
			get => _show_edit_panel;

			set => SetProperty(ref _show_edit_panel, value);
		}

		public bool CanCancelCurrent
		{
			get
			{
				// Computes the first day of the next month. For example, if now is the 15th of
				// some month, next lands on the 15th of the following month and first on day 1 of
				// that month. In December, AddMonths rolls over into January of the next year.
				DateTime next = DateTime.Now.AddMonths(1);
				DateTime first = new DateTime(next.Year, next.Month, 1);

				// The comparison is lifted to nullable, so a null CurrentDonation compares as
				// false. Cancelling is only offered when the donation is still valid after the
				// start of next month.
				return CurrentDonation?.FimVigencia > first;
			}
		}

		public bool CanEditCurrent => NextDonation == null;

		/// <summary>
		/// implementa o command para editar uma entidade
		/// </summary>
		/// <value>o command para editar</value>
		public Command EditCommand
		{
			get
			{
				return new Command(async () =>
				{
					// Pushes the edit page and passes this same view model along with it, so the
					// edit page works on the same state.
					await PushPageAsync("EditDoacaoCPFPage", this);
				});
			}
		}

		/// <summary>
		/// implementa o command para cancelar uma doacao
		/// </summary>
		/// <value>o command para cancelar</value>
		public Command CancelCommand
		{
			get
			{
				// The command parameter is cast with as. Anything other than a CPFDonationModel
				// becomes null, CancelDonation then returns false, and the failure message is
				// shown.
				return new Command(async (donation) =>
				{
					bool confirmation = await ShowConfirmation("Confirma a exclusão da doação automática de cupons com CPF?", "Mensagem", "Sim", "Não");

					if (confirmation)
					{
						bool result = await CancelDonation(donation as CPFDonationModel);

						if (result)
						{
							// On success, both donations are cleared and reloaded so the panels
							// reflect the cancellation.
							await RefreshDonations();

						}
						else
							await ShowMessage("Não foi possível cancelar a doação automática de cupons com CPF.", "Mensagem", "OK");
					}
				});
			}
		}
		#endregion

		private async Task RefreshDonations()
		{
			// Clears both donations before the reload. GetAutomaticDonation returns early while
			// IsBusy is set, and in that case the donations simply stay cleared.
			this.CurrentDonation = null;
			this.NextDonation = null;

			await this.GetAutomaticDonation();
		}

		protected override void OnPropertyChanged([CallerMemberName] string property_name = null)
		{
			base.OnPropertyChanged(property_name);

			switch (property_name)
			{
				case nameof(SelectedOrganization):
					{
						// Keeps CanDonate in step with the organization choice inherited from the
						// base view model.
						this.CanDonate = IsOrganizationSelected;
					}
					break;
			}
		}

		/// <summary>
		/// implementa o metodo que le do banco as doaçẽos automáticas
		/// </summary>
		public async Task GetAutomaticDonation()
		{
			// Returns without loading when another operation holds IsBusy, so calls to this method
			// do not overlap.
			if (IsBusy)
				return;

			IsBusy = true;

			CurrentDonation = null;
			NextDonation = null;
			bool failed = false;

			try
			{
				var donation_service = GetService<IDonationService>();
				var philantropic_service = GetService<IPhilanthropicOrganizationService>();

				CurrentDonation = await donation_service.GetCurrentCPFDonation();
				// The visibility flags are reset only after the current donation has loaded. Each
				// flag is set back to true below only for a donation that exists.
				ShowCurrentDonation = false;
				ShowNextDonation = false;
				ShowEditPanel = false;

				if (this.CurrentDonation != null)
				{
					// A fixed sentinel end date is shown as an open-ended period instead of a date
					// range.
					if (CurrentDonation.FimVigencia.ToString("dd/MM/yyyy") == "06/06/2079")
						this.CurrentDonationPeriod = "Indeterminado";

					else this.CurrentDonationPeriod =
						  $"{CurrentDonation.InicioVigencia.ToString("dd/MM/yyyy")} a " +
						  $"{CurrentDonation.FimVigencia.ToString("dd/MM/yyyy")}";

					var result = await philantropic_service.SearchByCNPJ(CurrentDonation.CNPJEntidade, System.Threading.CancellationToken.None);

					// Only the first organization returned for the CNPJ is used. If the search
					// finds nothing, CurrentDonationEntity keeps its previous value.
					if (result?.List?.Count > 0)
					{
						CurrentDonationEntity = PhilanthropicOrganizationViewModel.FromModel(result.List.First());
					}

					ShowCurrentDonation = true;
				}

				NextDonation = await donation_service.GetNextCPFDonation();

				if (this.NextDonation != null)
				{
					if (NextDonation.FimVigencia.ToString("dd/MM/yyyy") == "06/06/2079")
						this.NextDonationPeriod = "Indeterminado";

					else this.NextDonationPeriod =
						  $"{NextDonation.InicioVigencia.ToString("dd/MM/yyyy")} a " +
						  $"{NextDonation.FimVigencia.ToString("dd/MM/yyyy")}";

					// The recipient of the next donation is resolved the same way as the current
					// one, by CNPJ, using the first match.
					var result = await philantropic_service.SearchByCNPJ(NextDonation.CNPJEntidade, System.Threading.CancellationToken.None);

					if (result?.List?.Count > 0)
					{
						NextDonationEntity = PhilanthropicOrganizationViewModel.FromModel(result.List.First());
					}

					ShowNextDonation = true;
				}
			}
			catch (Exception ex)
			{
				Logger.WriteException(ex, nameof(GetAutomaticDonation));
				// Recording the failure prevents the finally block from opening the edit panel
				// after an error.
				failed = true;
				await ShowMessage("Não foi possível consultar a doação automática.", "Mensagem", "OK");
			}
			finally
			{
				// With no current or next donation shown, and none failed to load, the edit panel
				// opens with the annual period preselected.
				if (!failed && ShowCurrentDonation == false && ShowNextDonation == false)
				{
					ShowEditPanel = true;
					SelectedPeriod = ANUAL;
				}

				IsBusy = false;
			}
		}

		/// <summary>
		/// automaticamente registr doacao
		/// </summary>
		/// <returns>The automatic donation.</returns>
		public async Task RegisterAutomaticDonation(bool pop_page = false)
		{
			// The busy guard is shared with GetAutomaticDonation and CancelDonation.
			if (IsBusy)
				return;

			IsBusy = true;

			// The edit panel is hidden up front. It is shown again only on failure, and the
			// finally block uses its state as the success flag.
			this.ShowEditPanel = false;

			var donation_service = GetService<IDonationService>();

			int period = 0;

			try
			{
				var user_service = GetService<IUserService>();
				var cpf = user_service.CurrentUser.CPFCNPJ;

				// The current user's CPF is recorded both as the donor and as the person who made
				// the registration. The recipient is SelectedOrganization, which must be set
				// before this runs.
				var donation_model = new CPFDonationModel
				{
					CNPJEntidade = this.SelectedOrganization.CNPJ,
					CPFUsuario = cpf,
					ResponsavelCadastro = cpf

				};

				bool result = await donation_service.RegisterAutomaticDonation(donation_model, period);

				if (result)
				{
					await ShowMessage("A doação automática de todos os cupons cadastrados no seu CPF passará a valer " +
					"a partir do primeiro dia do mês subsequente. Os cupons doados ainda serão contabilizados " +
					"para a geração de bilhetes para participação do consumidor no sorteio, e os créditos " +
					"serão gerados para a entidade, bem como os cupons doados também serão considerados para a geração de bilhetes a entidade concorrer em seu sorteio específico. " +
					"A doação dos créditos à entidade selecionada valerá por período indeterminado. " +
					"Para interromper a doação ou alterar a entidade beneficiada, o consumidor deverá " +
					"fazer esta opção pelo site ou pelo aplicativo oficial da NFP.",
					"Mensagem", "OK");
				}
				else
				{
					// Cancelling the pop keeps the user on the edit page, where the panel is shown
					// again so they can retry.
					pop_page = false;
					await ShowMessage("Não foi possível registrar a doação automática.", "Mensagem", "OK");
					ShowEditPanel = true;
				}

			}
			catch
			{
				await ShowMessage("Ocorreu um erro ao executar a operação.", "Mensagem", "OK");
				ShowEditPanel = true;
				pop_page = false;
			}
			finally
			{
				// IsBusy must be cleared before RefreshDonations runs. Otherwise the busy guard in
				// GetAutomaticDonation would return without reloading.
				IsBusy = false;

				if (pop_page)
				{
					await PopPage();
				}

				// se a requisição foi um sucesso, faz um novo request para carregar os dados atualizados
				if (!ShowEditPanel)
				{
					await this.RefreshDonations();
				}
			}
		}

		/// <summary>
		/// cancela uma doação 
		/// </summary>
		/// <param name="model">filantropica</param>
		public async Task<bool> CancelDonation(CPFDonationModel model)
		{
			// Returns false, without calling the service, for a null model or while another
			// operation holds IsBusy.
			if (IsBusy || model == null)
				return false;

			IsBusy = true;

			try
			{
				var donation_service = GetService<IDonationService>();
				// Any exception from the service is swallowed, and the method returns false.
				return await donation_service?.CancelCPFDonation(model);
			}
			catch { }
			finally
			{
				IsBusy = false;
			}

			return false;
		}

		private CPFDonationModel _current_donation;
		private CPFDonationModel _next_donation;
		private string _current_donation_period;
		private bool _show_current_donation;
		private PhilanthropicOrganizationViewModel _current_donation_entity;
		private PhilanthropicOrganizationViewModel _next_donation_entity;
		private bool _show_next_donation;
		private bool _show_edit_panel;
		private string _next_donation_period;
	}
}
