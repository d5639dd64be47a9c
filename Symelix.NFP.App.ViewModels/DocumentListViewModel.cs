/*
 * Backs a page that lists fiscal activity records (complaints, donations and purchases with CPF),
 * with filter switches, month, year and sector pickers, and paging. Every filter setter raises
 * FiltersUpdated, and the month and year setters keep each other in step. UpdateList blocks
 * overlapping runs and calls ReloadList. ReloadList clears the list and paging counters, fetches
 * through ListDocuments, and picks the message to show when nothing comes back. ListDocuments
 * turns the filters into a type list and a cut-off date for the activities service, and LoadMore
 * appends the next batch after the last loaded item.
 */
using Symelix.NFP.App.Base;
using Symelix.NFP.App.Contracts;
using Symelix.NFP.App.Factories;
using Symelix.NFP.App.Models;
using Symelix.NFP.Entity.Portable;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace Symelix.NFP.App.ViewModels
{
	/// <summary>
	/// Classe responsável pelos serviços relacionados à página DocumentListPage.
	/// </summary>
	public class DocumentListViewModel : BaseViewModel
	{
		#region Constructors
		public DocumentListViewModel()
		{
			// All four type switches start on, so the first load asks for every type.
			ShowComplaints = true;
			ShowDocQuery = true;
			ShowDonations = true;
			ShowReceipts = true;
			// Maps sector display names to RamoAtividadeEnum values; Sectors lists its keys and
			// SelectedSector looks values up in it.
			_sectors = SectorViewModel.GetSectors();
			TextMessage = "Não há documento registrado nos últimos 3 meses.";
		}
		#endregion

		#region Fields
		private bool _is_loading;
		private ObservableCollection<ActivityViewModel> _list;
		private bool _is_list_filled;
		private bool _loaded;
		private bool _is_loading_more;
		private string _text_message;
		private bool _show_receipts;
		private bool _show_docs_query;
		private bool _show_donations;
		private bool _show_complaints;
		/// <summary>
		/// Set by every filter setter; nothing in this class clears it.
		/// </summary>
		private bool _filters_updated;
		private string _selected_month;
		private string _selected_year;
		private string _selected_sector;
		private Dictionary<string, RamoAtividadeEnum> _sectors;
		/// <summary>
		/// Sector passed to the activities service; it keeps the enum's default value until a
		/// sector is chosen.
		/// </summary>
		private RamoAtividadeEnum _ramo_selecionado;
		private List<string> _list_months;
		private int _id_selected_month;
		/// <summary>
		/// Item count of the last result rejected by ListDocuments, which ReloadList reads to
		/// explain a period that is too large.
		/// </summary>
		private int _document_list_count = 0;
		#endregion

		#region Properties

		public bool IsLoading
		{
			get => _is_loading;
			set => SetProperty(ref _is_loading, value);
		}

		public ObservableCollection<ActivityViewModel> List
		{
			get => _list;
			set => SetProperty(ref _list, value);
		}

		public bool IsListFilled
		{
			get => _is_list_filled;
			set => SetProperty(ref _is_list_filled, value);
		}

		public bool Loaded
		{
			get => _loaded;
			set => SetProperty(ref _loaded, value);
		}

		public bool IsLoadingMore
		{
			get => _is_loading_more;
			set => SetProperty(ref _is_loading_more, value);
		}

		public string TextMessage
		{
			get => _text_message;
			set => SetProperty(ref _text_message, value);
		}

		#region "Filters"

		public bool ShowReceipts
		{
			get => _show_receipts;
			set => SetProperty(ref _show_receipts, value,
				onChanged: () =>
				{
					FiltersUpdated = true;
				});
		}

		public bool ShowDocQuery
		{
			get => _show_docs_query;
			set => SetProperty(ref _show_docs_query, value,
				onChanged: () =>
				{
					FiltersUpdated = true;
				});
		}
		public bool ShowDonations
		{
			get => _show_donations;
			set => SetProperty(ref _show_donations, value,
				onChanged: () =>
				{
					FiltersUpdated = true;
				});
		}

		public bool ShowComplaints
		{
			get => _show_complaints;
			set => SetProperty(ref _show_complaints, value,
				onChanged: () =>
				{
					FiltersUpdated = true;
				});
		}

		public bool FiltersUpdated
		{
			get => _filters_updated;
			set => SetProperty(ref _filters_updated, value);
		}

		public List<string> Months
		{
			get
			{
				if (_list_months?.Count != 12)
				{
					_list_months = new string[] { "Todos", "Jan", "Fev", "Mar", "Abr", "Mai", "Jun", "Jul", "Ago", "Set", "Out", "Nov", "Dez" }.ToList();
				}
				return _list_months;
			}
		}

		public int IDSelectedMonth
		{
			get => _id_selected_month;
			set => SetProperty(ref _id_selected_month, value);
		}

		public int DocumentListCount
		{
			get => _document_list_count;
			set => SetProperty(ref _document_list_count, value);
		}

		public List<string> Years
		{
			get
			{ 
				var list =new List<string>() { "Todos" };
				int fimPeriodo = DateTime.Now.AddYears(-3).Year;
				var inicioPeriodo = DateTime.Now.Year;
				for(int ano = inicioPeriodo;ano >= fimPeriodo;ano--)
				{
					list.Add(ano.ToString());
				}
				
				return list;
			}
		}

		public List<string> Sectors
		{
			// Builds a new list on each read, in the dictionary's key order.
			get => new List<string>(_sectors.Keys);
		}

		public string SelectedMonth
		{
			get => _selected_month;
			set => SetProperty(ref _selected_month, value,
				onChanged: () =>
				{
					FiltersUpdated = true;
					if (_selected_month == "Todos")
					{
						SelectedYear = "Todos";
						IDSelectedMonth = 0;
					}
					else
					{
						IDSelectedMonth = Months.IndexOf(_selected_month);
					}
				});
		}

		public string SelectedYear
		{
			get => _selected_year;
			set => SetProperty(ref _selected_year, value,
				onChanged: () =>
				{
					FiltersUpdated = true;

					if (_selected_year == "Todos")
					{
						SelectedMonth = "Todos";
					}
				});
		}

		public string SelectedSector
		{
			get => _selected_sector;
			set => SetProperty(ref _selected_sector, value,
				onChanged: () =>
				{
					// The value must be a key of _sectors, as offered by Sectors; any other string
					// makes the dictionary indexer throw.
					_ramo_selecionado = _sectors[_selected_sector];
					FiltersUpdated = true;
				});
		}
		#endregion
		#endregion

		#region Methods

		public void Subscribe()
		{
			// Unsubscribing first stops repeated calls from registering the handler more than
			// once.
			MessagingCenter.Unsubscribe<BaseViewModel>(this, "update_donation_list");
			MessagingCenter.Subscribe<BaseViewModel>(this, "update_donation_list", async (vm) => await UpdateList());
		}
		#endregion

		#region Commands

		/// <summary>
		/// Comando responsável por carregar a lista inicial.
		/// </summary>
		public Command LoadListCommand => new Command(async () => await UpdateList());

		public Command EnterDataManuallyCommand => new Command(async () =>
		{
			if (await HasPermission(AutorizacaoEnum.EfetuarDoacao))
			{
				await PushPageAsync("ListarDoacaoManualPage", null);
			}
		});


		#endregion

		#region Private Methods

		/// <summary>
		/// Método responsável por carregar a lista de atividades.
		/// </summary>
		/// <param name="lastActivity">Ultima atividade carregada na lista, usado para paginação.</param>
		public async Task<ObservableCollection<ActivityViewModel>> ListDocuments(AtividadeEntity lastActivity = null, int page = 1)
		{
			// Each enabled switch adds one type; if all of them are off, the empty list is still
			// sent.
			var types = new List<TipoAtividadeEnum>();
			if (ShowComplaints)
			{
				types.Add(TipoAtividadeEnum.Reclamacao);
			}
			if (ShowDonations)
			{
				types.Add(TipoAtividadeEnum.Doacao);
			}
			if (ShowReceipts)
			{
				types.Add(TipoAtividadeEnum.CompraComCPF);
			}

			// Without a month and year, the cut-off is tomorrow's date in yyyy-MM-dd form.
			var date = DateTime.Today.AddDays(1).ToString("yyyy-MM-dd");

			// A month with every year ("Todos") has no period either.
			if ((IDSelectedMonth > 0) && int.TryParse(SelectedYear, out int year))
			{
				//Caso a pesquisa anterior a 3 anos seja solicitada
				var inicioPeriodo = DateTime.Now.AddYears(-3).Year;
				// A year before the three-year window returns null without calling the service.
				if (year < inicioPeriodo)
					return null;
				
				//Período de pesquisa
				var date_init = new DateTime(int.Parse(SelectedYear), IDSelectedMonth, 1);
				// The first day of the next month minus one day is the last day of the chosen
				// month; month 2 of a leap year gives the 29th.
				var date_final = date_init.AddMonths(1);
				date = (date_final.AddDays(-1)).ToString("yyyy-MM-dd");
			}

			var result = await GetService<IActivitiesService>()?.ListAsync(date, types, _ramo_selecionado, CancellationToken.None, lastActivity, page);

			// Only 1 to 39999 items are accepted, and only accepted results copy their paging
			// figures into TotalRecords, CurrentPage and TotalPages.
			if ((result != null) && (result.List?.Count > 0) && (result.List?.Count < 40000)) 
			{
				ObservableCollection<ActivityViewModel> list = new ObservableCollection<ActivityViewModel>(result.List.Select(r => ActivityViewModel.FromModel(r)));
				TotalRecords = result.Pagination.TotalRecords;
				CurrentPage = result.Pagination.CurrentPage;
				TotalPages = result.Pagination.TotalPages;
				return list;
			}
			else
			{
				// An empty, missing or oversized result returns null and stores its count, or 0
				// when there was no result.
				DocumentListCount = result?.List?.Count ?? 0;
				return null;
			}
		}

		/// <summary>
		/// Método responsável por carregar a lista de atividades mais recentes. (últimos 3 meses)
		/// </summary>
		public async Task<ObservableCollection<ActivityViewModel>> ListMostRecentDocuments()
		{
			// Asks the service for the most recent documents with a limit of 3, and returns null
			// when none come back.
			var list = await GetService<IActivitiesService>()?.ListMostRecentDocuments(limite: 3);

			if (list?.Count > 0)
			{
				return new ObservableCollection<ActivityViewModel>(list.Select(r => ActivityViewModel.FromModel(r)));

			}
			return null;
		}

		/// <summary>
		/// Método responsável por atualizar a lista.
		/// </summary>
		public async Task UpdateList()
		{
			// A run already in progress turns this call into a no-op, so a message that arrives
			// mid-load doesn't start a second fetch.
			if (IsLoading)
				return;

			IsLoading = true;
			try
			{
				await ReloadList();
			}
			finally
			{
				// This runs even if ReloadList throws, so IsLoading is always cleared.
				IsListFilled = List?.Count > 0;
				IsLoading = false;
			}
		}

		private async Task ReloadList()
		{
			IsListFilled = false;
			IsLoadingMore = false;
			List?.Clear();
			TotalPages = 0;
			CurrentPage = 0;
			TotalRecords = 0;

			try
			{
				List = await ListDocuments();

				// When nothing comes back, the message is chosen in this order: too many
				// documents, then a future month of the current year, then a filter message or the
				// default message.
				if ((List?.Count ?? 0) == 0)
				{
					// Counts of 40000 and more are rejected by ListDocuments and told here.
					if (DocumentListCount >= 40000)
					{
						TextMessage = "O período selecionado contém " + DocumentListCount + " documentos fiscais, o que excede o limite permitido de 40000. Favor restringir o período escolhido!";
						return;
					}

					if ((!String.IsNullOrWhiteSpace(SelectedMonth) && !String.IsNullOrWhiteSpace(SelectedYear)) || !String.IsNullOrWhiteSpace(SelectedSector))
					{
						var actualYear = DateTime.Now.Year;
						var actualMonth = DateTime.Now.Month;
						
						// For example, month index 11 chosen in the current year while the current
						// month is 5 shows the period-too-late message.
						if ((IDSelectedMonth > actualMonth) && (SelectedYear == actualYear.ToString()))
						{
							TextMessage = "Período de pesquisa superior ao permitido!";
							return;
						}
						TextMessage = "Não há documento registrado para o filtro informado.";
					}
					else
					{
						TextMessage = "Não há documento registrado nos últimos 3 meses.";
					}
				}		
			}
			catch (Exception ex)
			{
				// Failures are logged and swallowed, and the finally block still updates
				// IsListFilled.
				Logger.WriteException(ex, nameof(ReloadList));
			}
			finally
			{
				IsListFilled = List?.Count > 0;
			}
		}

		/// <summary>
		/// Método responsável por carregar mais atividades na lista.
		/// </summary>
		public async Task LoadMore()
		{
			// This guard stops a second trigger from fetching the same batch twice.
			if (IsLoadingMore)	return;

			IsLoadingMore = true;
			try
			{
				// The last loaded item, converted back to an entity, tells the service where the
				// next batch starts.
				var list = await ListDocuments(List.LastOrDefault().ToEntity(), page: 1);

				if (list?.Count > 0)
				{
					// A new collection is assigned instead of adding items to the old one, so the
					// List setter raises a single change notification.
					List = new ObservableCollection<ActivityViewModel>(List.Concat(list));
				}
			}
			catch (Exception e)
			{
				Logger.WriteException(e, nameof(LoadMore));
			}
			finally
			{
				IsLoadingMore = false;
			}
		}
		#endregion
	}
}
