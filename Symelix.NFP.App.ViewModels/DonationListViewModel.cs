using Symelix.NFP.App.Base;
using Symelix.NFP.Entity.Portable;
using System;
using System.Collections.ObjectModel;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace Symelix.NFP.App.ViewModels
{
	/// <summary>
	/// Classe responsável pelos serviços relacionados à página DonationListPage.
	/// </summary>
	public class DonationListViewModel : BaseViewModel
	{
		#region Constructors
		public DonationListViewModel() : base()
		{
		}
		#endregion

		#region Fields
		private bool _is_loading;
		private ObservableCollection<DonationViewModel> _list;
		private bool _is_list_filled;
		private bool _loaded;
		private bool _is_loading_more;
		private string _text_message;
		#endregion

		#region Properties
		public bool IsLoading
		{
			get => _is_loading;
			set => SetProperty(ref _is_loading, value);
		}
		public ObservableCollection<DonationViewModel> List
		{
			get => _list;
			set => SetProperty(ref _list, value);
		}

		public bool IsListFilled
		{
			get => _is_list_filled;
			set => SetProperty(ref _is_list_filled, value);
		}
		#region Commands

		public Command EnterDataManuallyCommand => new Command(async () =>
		{
			if (await HasPermission(AutorizacaoEnum.EfetuarDoacao))
			{
				// Pops the current page first so the manual-entry page does not stack on top of a
				// quick-donation page.
				await PopPage(); //Faz o pop na página caso venha de Doação / Rapida.
				await PushPageAsync("ListarDoacaoManualPage", null);
			}
		});

		#endregion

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
		#endregion

		#region Methods
		/// <summary>
		/// Método responsável por carregar as doações.
		/// </summary>
		public void LoadDonations()
		{
			if (!Loaded)
			{
				IsLoading = true;
				Loaded = true;
			}
		}

		/// <summary>
		/// Método responsável pela leitura do código QRCode, realizando as validações necessárias.
		/// </summary>
		/// <param name="data"></param>
		public async Task ReadQRCodeData(string data)
		{
			if (!string.IsNullOrWhiteSpace(data))
			{
				// Links containing "nfce.fazenda" are treated as NFC-e query URLs; any other text
				// is passed whole to the receipt data page.
				if (data.Contains("nfce.fazenda"))
				{
					// Strips everything up to the last '?', leaving only the query string of
					// name=value pairs.
					Regex rgx = new Regex(@"^.*\?");
					var properties = GetPropertiesNFCe(rgx.Replace(data, string.Empty));

					if (properties?.Count > 0)
					{
						if (properties.TryGetValue("p", out string value))
						{
							// Only a "p" value of exactly 91 characters that splits into five '|'
							// fields opens the access-key page; a 91-character value with another
							// field count navigates nowhere.
							if (value.Length == 91)
							{
								var fields = value.Split('|');
								if (fields?.Length > 0 && fields.Length == 5)
								{
									var inscricao_estadual = fields[0];
									var versao_qrcode = fields[1];
									var ambiente = fields[2];
									var data_emissao = fields[3];
									var caractere = fields[4];

									// Only the first field is passed on; the other fields are read
									// but not used.
									await PushPageAsync("DoacaoManualChaveAcessoPage", inscricao_estadual);
								}
							}
							else
							{
								await PushPageAsync("DadosCupomPage", data);
							}
						}
						else
						{
							// No "p": the query names its fields (chNFe, dhEmi, vNF), which the receipt data page reads.
							await PushPageAsync("DadosCupomPage", data);
						}
					}
				}
				else
				{
					await PushPageAsync("DadosCupomPage", data);
				}
			}
		}
		#endregion

		#region Private Methods
		private System.Collections.Generic.Dictionary<string, string> GetPropertiesNFCe(string nfce_data)
		{
			if (string.IsNullOrWhiteSpace(nfce_data))
			{
				return null;
			}

			try
			{
				var pairs = nfce_data.Split('&');
				var properties = new System.Collections.Generic.Dictionary<string, string>();
				foreach (var pair in pairs)
				{
					var name_value = pair.Split('=');
					// A pair without '=' (such as a trailing '&') is skipped, and a repeated name
					// keeps its last value.
					if (name_value.Length > 1)
						properties[name_value[0]] = name_value[1];
				}

				return properties;
			}
			catch (Exception ex)
			{
				Logger.WriteException(ex, nameof(GetPropertiesNFCe));
				return null;
			}
		}
		#endregion
	}
}
