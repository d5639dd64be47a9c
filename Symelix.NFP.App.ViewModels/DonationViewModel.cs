/*
 * Holds one donated receipt for display and for the donation flow, filled from a stored record, a
 * scanned QR code or a typed access key. FromModel copies a stored donation into the bindable
 * properties. FromQRCodeData picks the NFC-e or SAT parser, and each parser fills Chave,
 * CPFQrCode, DataNota, ValorNota, CNPJEstabelecimento and NumeroNota, closing the page when the
 * receipt cannot be donated. Setting DataNota recomputes IsDataNotaValid, and a DataNota left at
 * DateTime.MinValue is the shared sign that no date was read. Commands delete, share or expand a
 * donation, and iOS and Android take different paths for the detail view.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Symelix.NFP.App.Base;
using Symelix.NFP.App.Contracts;
using Symelix.NFP.App.Models;
using Symelix.NFP.Entity.Portable;
using Xamarin.Forms;

namespace Symelix.NFP.App.ViewModels
{
    /// <summary>
    /// Besides its own fields, it sets members declared higher in the hierarchy, such as
    /// NumeroNota, NomeEstabelecimento, RamoAtividade, StatusDocumento, DataCriacao and IsBusy.
    /// </summary>
    public class DonationViewModel : ActivityViewModel
    {
        #region Members

        private string _chave;
        private string _cnpj_entidade;
        private string _cnpj_estabelecimento;
        private long _codigo;
        private string _nome_entidade;
        private string _icone_status;
        private string _nome_estabelecimento;
        private decimal _valor_nota;
        /// <summary>
        /// CPF found in a scanned QR code. When it is non-empty the receipt already belongs to a
        /// CPF and both QR parsers refuse the donation. Both typed-key readers set it back to null.
        /// </summary>
        private string _cpf_qrcode = null;
        /// <summary>
        /// DateTime.MinValue means no date was read yet. FromQRCodeData checks for it after parsing
        /// to report an unreadable code.
        /// </summary>
        private DateTime _data_nota = DateTime.MinValue;
        private IDonationService _service;
        private bool _is_sync;
        private bool _has_error;
        private CupomTipoEnum _tipo;
        private string _valor;
        private bool _is_data_nota_valid;
        private string _more_info_icon;
        private bool _show_more_info;
        private string _error_message;
        private string _share_icon;
        private bool _show_alert;

        #endregion

        #region Constructors

        public DonationViewModel()
        {
            _service = GetService<IDonationService>();
            _cpf_qrcode = null;

            ShareIcon = FontAwesomeIcons.FaShareAlt;

            // iOS shows a right caret because its More-info command navigates to a detail page.
            // Other platforms show a down arrow because the item expands in place.
            MoreInfoIcon = Device.RuntimePlatform == Device.iOS ? FontAwesomeIcons.FaCaretRight : FontAwesomeIcons.FaAngleDoubleDown;
            ActivityType = TipoAtividadeEnum.Doacao;
            Icon = FontAwesomeIcons.FaHeartO;
        }

        /// <summary>
        /// Builds the view model from raw QR text. FromQRCodeData is started here but not awaited,
        /// so parsing, messages and page pops can finish after construction returns.
        /// </summary>
        public DonationViewModel(string data) : this()
        {
            FromQRCodeData(data);
        }

        #endregion

        #region Properties
        
        public string Chave
        {
            get { return _chave; }
            set { SetProperty(ref _chave, value); }
        }

        public string CNPJEntidade
        {
            get { return _cnpj_entidade; }
            set { SetProperty(ref _cnpj_entidade, value); }
        }

        public string CNPJEstabelecimento
        {
            get { return _cnpj_estabelecimento; }
            set { SetProperty(ref _cnpj_estabelecimento, value); }
        }

        public long Codigo
        {
            get { return _codigo; }
            set { SetProperty(ref _codigo, value); }
        }

        public DateTime DataNota
        {
            get { return _data_nota; }
            set
            {
                // Each change recomputes whether the receipt can still be donated. The note must
                // not be in the future, and now must be before the 21st of the month after the
                // note's month. Example: a note from the 15th of month M is valid until just
                // before the 21st of month M+1. A December note's deadline falls in January of the
                // next year because Year also comes from AddMonths(1).
                SetProperty(ref _data_nota, value, ()=>
                {
                    var deadline = new DateTime(DataNota.AddMonths(1).Year, DataNota.AddMonths(1).Month, 21);
                    IsDataNotaValid = DataNota <= DateTime.Now && DateTime.Now < deadline;
                });
            }
        }

        public string NomeEntidade
        {
            get { return _nome_entidade; }
            set { SetProperty(ref _nome_entidade, value); }
        }

        public string IconeStatus
        {
            get { return _icone_status; }
            set { SetProperty(ref _icone_status, value); }
        }

        public decimal ValorNota
        {
            get { return _valor_nota; }
            // Keeps the Valor text in step with the number, with two decimals in the current
            // culture, e.g. 1234.5 becomes "1,234.50" under en-US. Valor can also be set on its
            // own, which leaves ValorNota unchanged.
            set { SetProperty(ref _valor_nota, value); Valor = _valor_nota.ToString("N2"); }
        }

        public string Valor
        {
            get { return _valor; }
            set { SetProperty(ref _valor, value); }
        }

        public CupomTipoEnum Tipo
        {
            get { return _tipo; }
            set { SetProperty(ref _tipo, value, ()=> OnPropertyChanged(nameof(TipoCupom))); }
        }

        /// <summary>
        /// Display label for Tipo. Any value outside the four known kinds shows "Indefinido".
        /// </summary>
        public string TipoCupom
        {
            get
            {
                switch (Tipo)
                {
                    case CupomTipoEnum.CF:
                        return "Cupom Fiscal";
                    case CupomTipoEnum.NF:
                        return "Nota Fiscal";
                    case CupomTipoEnum.SAT:
                        return "CF-e-SAT";
                    case CupomTipoEnum.NFCE:
                        return "NFC-e";
                    default:
                        return "Indefinido";
                }
            }
            // The change for TipoCupom is raised even when the text matched nothing, so a bound
            // control shows the label of the current Tipo again.
            set
            {
                // Both "SAT" and the getter's "CF-e-SAT" map to SAT. Unknown values leave Tipo
                // unchanged.
                switch (value)
                {
                    case ("Cupom Fiscal"):
                        Tipo = CupomTipoEnum.CF;
                        break;
                    case "Nota Fiscal":
                        Tipo = CupomTipoEnum.NF;
                        break;
                    case "SAT":
                    case "CF-e-SAT":
                        Tipo = CupomTipoEnum.SAT;
                        break;
                    case "NFC-e":
                        Tipo = CupomTipoEnum.NFCE;
                        break;
                }

                OnPropertyChanged(nameof(TipoCupom));
            }
        }

        public string CPFQrCode
        {
            get { return _cpf_qrcode; }
            set { SetProperty(ref _cpf_qrcode, value); }
        }

        public bool IsSync
        {
            get { return _is_sync; }
            set { SetProperty(ref _is_sync, value); }
        }

        public bool HasError
        {
            get { return _has_error; }
            set { SetProperty(ref _has_error, value); }
        }

        public string DateIcon => FontAwesomeIcons.FaCalendarO;

        public string SuccessIcon => FontAwesomeIcons.FaCheckCircle;

        public string ErrorIcon => FontAwesomeIcons.FaExclamationTriangle;

        public string TrashIcon => FontAwesomeIcons.FaTrashO;

        public string WaitingIcon => FontAwesomeIcons.FaCloudUpload;

        public bool IsDataNotaValid
        {
            get { return _is_data_nota_valid; }
            set { SetProperty(ref _is_data_nota_valid, value); }
        }

        public string MoreInfoIcon
        {
            get => _more_info_icon;
            set => SetProperty(ref _more_info_icon, value);

        }

        /// <summary>
        /// Only Android swaps the arrow between up and down as the item expands. iOS keeps its
        /// right caret because it navigates instead.
        /// </summary>
        public bool ShowMoreInfo
        {
            get => _show_more_info;
            set => SetProperty(ref _show_more_info, value, () =>
            {
                if(Device.RuntimePlatform == Device.Android)
                {
                    MoreInfoIcon = value ? FontAwesomeIcons.FaAngleDoubleUp : FontAwesomeIcons.FaAngleDoubleDown;
                }
            });
        }

        /// <summary>
        /// A new Command is created on every read. On iOS it opens DonationDetailPage with this
        /// same instance as its context, and elsewhere it toggles the inline details.
        /// </summary>
        public Command ShowMoreInfoCommand
        {
            get
            {
                return new Command(async () =>
                {
                    if (Device.RuntimePlatform == Device.iOS)
                    {
                        await PushPageAsync("DonationDetailPage", this);
                    }
                    else
                    {
                        ShowMoreInfo = !ShowMoreInfo;
                    }
                });
            }
        }

        public Command DeleteDonationCommand
        {
            get { return new Command(async () => await DeleteDonation()); }
        }

        public string ErrorMessage
        {
            get { return _error_message; }
            set { SetProperty(ref _error_message, value); }
        }

        public string ShareIcon
        {
            get { return _share_icon; }
            set { SetProperty(ref _share_icon, value); }
        }

        /// <summary>
        /// Posts the share text through MessagingCenter under the "Share" message, with the text at
        /// key "Mensagem". The platform share is left to whatever subscribes to that message.
        /// </summary>
        public Command ShareDonationCommand
        {
            get
            {
                return new Command( ()=>
                {
                    var message = $"Doei meu cupom fiscal para o(a) {NomeEntidade} pelo app oficial da Nota Fiscal Paulista.";
                    message += $"\r\nDoe você também!";

                    MessagingCenter.Send(new Dictionary<string, object>() { { "Mensagem", message } }, "Share");
                });
            }
        }

        public string Estabelecimento
        {
            get { return _nome_estabelecimento; }
            set { SetProperty(ref _nome_estabelecimento, value); }
        }

        public bool ShowAlert
        {
            get { return _show_alert; }
            set { SetProperty(ref _show_alert, value); }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Deletes by Codigo alone, since only the ID of the CupomModel is filled. On failure it
        /// shows a message and stays on the page. On success it closes the page and then broadcasts
        /// "update_donation_list" so subscribers can reload. The returned value is always null.
        /// </summary>
        private async Task<DonationViewModel> DeleteDonation()
        {
            var cupom = new CupomModel();
            cupom.ID = Codigo;
            var success = await GetService<IDonationService>().DeleteDonation(cupom);

            if (!success)
            {
                await ShowMessage("Não foi possível apagar a doação.");
            }
            else
            {
                await PopPage();
                MessagingCenter.Send<BaseViewModel>(this, "update_donation_list");
            }

            return null;
        }

        /// <summary>
        /// Loads a donation from IActivitiesService and copies it in through FromModel, which
        /// ignores a null result. If another load is running, IsBusy makes this call return at once
        /// without loading. Errors are logged and not rethrown.
        /// </summary>
        public async Task GetByID(long id)
        {
            if (IsBusy)
                return;

            IsBusy = true;
            try
            {
                var service = GetService<IActivitiesService>();
                var doacao = await service.GetDonationByID(id);

                FromModel(doacao);

            }
            catch (Exception ex)
            {
                Logger.WriteException(ex, nameof(GetByID));
            }
            finally
            {
                IsBusy = false;
            }
        }

        /// <summary>
        /// Same flow as GetByID, but reads the cached copy and skips FromModel when nothing is
        /// cached.
        /// </summary>
        public async Task GetCachedByID(long id)
        {
            if (IsBusy)
                return;

            IsBusy = true;
            try
            {
                var service = GetService<IActivitiesService>();
                var doacao = await service.GetCachedDonationByID(id);

                if (doacao != null)
                {
                    FromModel(doacao);
                }
            }
            catch (Exception ex)
            {
                Logger.WriteException(ex, nameof(GetCachedByID));
            }
            finally
            {
                IsBusy = false;
            }
        }

        /// <summary>
        /// Copies a stored donation into the properties, and a null model changes nothing. An
        /// entity or establishment name that is blank falls back to its formatted CNPJ.
        /// </summary>
        internal void FromModel(DoacaoEntity model)
        {
            var dict = SectorViewModel.GetSectors();

            if (model != null)
            {
                // Finds the sector label by a reverse lookup on the sector dictionary's values.
                // For a value with no entry, FirstOrDefault yields the default pair.
                var kpRamoAtividade = dict.FirstOrDefault(p => p.Value == model.RamoAtividadeEstabelecimento);

                CNPJEntidade = UtilValidation.FormatCNPJ(model.CNPJEntidade);
                CNPJEstabelecimento = UtilValidation.FormatCNPJ(model.CNPJEstabelecimento);
                Codigo = model.CodigoAtividade;
                DataCriacao = model.DataRegistro;
                DataNota = model.DataDocumento;
                NomeEntidade = string.IsNullOrWhiteSpace(model.NomeEntidade) ? UtilValidation.FormatCNPJ(model.CNPJEntidade) : model.NomeEntidade;
                Estabelecimento = string.IsNullOrWhiteSpace(model.NomeEstabelecimento) ? UtilValidation.FormatCNPJ(model.CNPJEstabelecimento) : model.NomeEstabelecimento;
                // Estabelecimento and the inherited NomeEstabelecimento carry the same text.
                NomeEstabelecimento = Estabelecimento;
                NumeroNota = model.NumeroDocumento.ToString();
                ValorNota = model.ValorDocumento;
                Tipo = model.TipoDocumento.ToCupomTipo();
                // A sector of INDEFINIDO shows "Indefinido". Any other sector shows the dictionary
                // key that maps to the record's sector.
                RamoAtividade = kpRamoAtividade.Value == RamoAtividadeEnum.INDEFINIDO ? "Indefinido" : kpRamoAtividade.Key;
                // The short description fills both ErrorMessage and StatusDocumento.
                ErrorMessage = model.DescricaoResumida;
                StatusDocumento = model.DescricaoResumida;
            }
        }

        /// <summary>
        /// Interpreta o qrcode que veio do SAT ou NFCe
        /// </summary>
        public async Task FromQRCodeData(string qrcode_data)
        {
            // Text containing "nfce.fazenda" is read as an NFC-e URL, and anything else goes to
            // the pipe-separated SAT parser. Empty or whitespace input does nothing.
            if (!string.IsNullOrWhiteSpace(qrcode_data))
            {
                if (qrcode_data.Contains("nfce.fazenda"))
                    await ReadNFCe(qrcode_data);
                else
                    await ReadSAT(qrcode_data);

                // Either parser leaves DataNota at MinValue when it fails to read a date, so this
                // one check reports any unreadable code and closes the page.
                if (DataNota.Equals(DateTime.MinValue))
                {
                    await ShowMessage("Dados lidos não correspondem a um QR Code válido.");
                    await PopPage();
                }
            }
        }

        /// <summary>
        /// Interpreta a chave de acesso digitada
        /// </summary>
        public async Task<bool> FromChaveAcessoData(string chaveAcesso_data)
        {
           
            bool chaveAcessoValida = false;

            // The check digit is verified before the blank test below. A failed check shows a
            // message and returns false.
            if (!DocumentoEletronicoUtil.CalculaDigito(chaveAcesso_data))
            {
                await ShowMessage("Chave de Acesso inválida.");
                return false; 
            }

            // Only NFC-e and CF-e-SAT keys are read and return true. Any other document type shows
            // a message and returns false.
            if (!string.IsNullOrWhiteSpace(chaveAcesso_data))
            {
                var tipoDocEletronico = DocumentoEletronicoUtil.TipoDocumentoEletronico(chaveAcesso_data);

                if (tipoDocEletronico == DocumentoEletronicoUtil.TipoDocumentoEletronicoEnum.NFC_e)
                {
                    ReadNFCeChaveAcesso(chaveAcesso_data);
                    chaveAcessoValida = true;
                }
                else if (tipoDocEletronico == DocumentoEletronicoUtil.TipoDocumentoEletronicoEnum.CF_e_SAT)
                {
                    ReadSATChaveAcesso(chaveAcesso_data);
                    chaveAcessoValida = true;
                }
                else
                {
                    await ShowMessage("Tipo de documento inválido para doação. Só são aceitos documentos eletrônicos dos tipo CF-e-SAT e NFCe");
                }
            }
            return chaveAcessoValida;
        }

        /// <summary>
        /// Fills what a typed key carries: issuer CNPJ, note number and issue month. A key gives no
        /// amount, so Valor is set to "0.0" directly while ValorNota keeps its previous value.
        /// </summary>
        private void ReadNFCeChaveAcesso(string chave_de_acesso)
        {
            CNPJEstabelecimento = DocumentoEletronicoUtil.CnpjEmissor(chave_de_acesso);
            NumeroNota = NFeNFCeUtil.NumeroDocumento(chave_de_acesso);
            Valor = "0.0";   
            // MesAnoEmissao's text followed by "01" must form yyMMdd, so the note date becomes the
            // first day of the issue month. Text of any other shape makes ParseExact throw.
            DataNota = DateTime.ParseExact(DocumentoEletronicoUtil.MesAnoEmissao(chave_de_acesso) + "01", "yyMMdd", null);
            Tipo = CupomTipoEnum.NFCE;
            CPFQrCode = null;
        }

        /// <summary>
        /// Same as ReadNFCeChaveAcesso, but the number is taken with the CF-e-SAT layout and the
        /// receipt is marked as SAT.
        /// </summary>
        private void ReadSATChaveAcesso(string chave_de_acesso)
        {
            CNPJEstabelecimento = DocumentoEletronicoUtil.CnpjEmissor(chave_de_acesso);
            NumeroNota = CFeSATUtil.NumeroDocumento(chave_de_acesso);
            Valor = "0.0";
            DataNota = DateTime.ParseExact(DocumentoEletronicoUtil.MesAnoEmissao(chave_de_acesso) + "01", "yyMMdd", null);
            Tipo = CupomTipoEnum.SAT;
            CPFQrCode = null;
        }

        /// <summary>
        /// Parses pipe-separated SAT QR text. Any exception is swallowed, and if it happens before
        /// DataNota is set, FromQRCodeData reports the code as invalid.
        /// </summary>
        private async Task ReadSAT(string qrcode_data)
        {
            try
            {

                var props = GetPropertiesSAT(qrcode_data);

                // A null dictionary, from blank text or fewer than five fields, skips everything
                // and leaves DataNota unset.
                if ((props?.Count ?? 0) > 0)
                {
                    Tipo = CupomTipoEnum.SAT;
                    // Key exists only when the first field contained 44 consecutive digits.
                    Chave = props.ContainsKey("Key") ? props["Key"] : null;
                    string date = props.ContainsKey("Date") ? props["Date"] : null;
                    var dataEmissao = DateTime.Today;

                    if (Chave == null || date == null)
                    {
                        // No PopPage here: no date was read, so FromQRCodeData tells and closes the page.
                        return;
                    }

                    Chave = Chave.ToLower().Replace("cfe", string.Empty).Trim();

                    CPFQrCode = props.ContainsKey("CPF") ? props["CPF"] : null;

                    // TransformarData rebuilds the timestamp as dd/MM/yyyy HH:mm, which is parsed
                    // back here with pt-BR day-first order. An empty result fails the parse.
                    if (DateTime.TryParse(TransformarData(date), new CultureInfo("pt-BR"), DateTimeStyles.None, out dataEmissao))
                    {
                        DataNota = dataEmissao;
                    }
                    else
                    {
                        await ShowMessage("O QR code apresentado contém dados inválidos.");
                        // FromQRCodeData closes the page (no date was read).
                        return;
                    }
                    
                    string value = props.ContainsKey("Value") ? props["Value"] : null;
                    decimal valor;
                    valor = 0;

                    // The amount uses a period as decimal separator. Text that does not parse
                    // leaves valor at 0, and AllowDecimalPoint alone rejects thousands separators
                    // and signs.
                    decimal.TryParse(value, NumberStyles.AllowDecimalPoint, new CultureInfo("en-US"), out valor);
                    ValorNota = valor;

                    // CNPJ and number are sliced by position from the key. Each slicer returns an
                    // empty string for keys shorter than 44 characters.
                    CNPJEstabelecimento = UtilValidation.FormatCNPJ(GetCNPJFromAccessCode(Chave));
                    NumeroNota = GetnCFFromAccessCode(Chave);
                    
                    // The CPF is checked before the deadline, so only one refusal message is shown
                    // before the page closes.
                    if (!string.IsNullOrWhiteSpace(CPFQrCode))
                    {
                        await ShowMessage("Este documento não pode ser doado pois já existe um CPF associado.");
                        await PopPage();
                    }
                    else if (!IsDataNotaValid)
                    {
                        await ShowMessage("Este documento não poderá ser doado pois já passou do prazo para doação.");
                        await PopPage();
                    }
                }
            }
            catch
            {
                // FromQRCodeData closes the page when no date was read.
                return;
            }
        }

        private async Task ReadNFCe(string qrcode_data)
        {
            // The greedy pattern removes everything through the last '?', leaving the name=value
            // pairs joined by '&'.
            Regex reg = new Regex(@"^.*\?");
            qrcode_data = reg.Replace(qrcode_data, string.Empty);
            var props = GetPropertiesNFCe(qrcode_data);

            if ((props?.Count ?? 0) > 0)
            {
                Tipo = CupomTipoEnum.NFCE;
                Chave = props.ContainsKey("chNFe") ? props["chNFe"] : null;
                CPFQrCode = props.ContainsKey("cDest") ? props["cDest"] : null;
                string date = props.ContainsKey("dhEmi") ? props["dhEmi"] : null;
                DateTime dateTime;
                dateTime = new DateTime();

                // dhEmi holds hex digits. GetDateFromHex turns each pair into a character, and the
                // result is parsed with the current culture. If the parse fails, DataNota stays
                // MinValue for FromQRCodeData to report.
                if (DateTime.TryParse(GetDateFromHex(date),out dateTime))
                {
                  DataNota = dateTime;
                }
                // vNF is parsed like the SAT amount: a period as decimal separator, and 0 when
                // missing or unreadable.
                string value = props.ContainsKey("vNF") ? props["vNF"] : null;
                decimal valor;
                valor = 0;

                decimal.TryParse(value, NumberStyles.AllowDecimalPoint, new CultureInfo("en-US"), out valor);
                ValorNota = valor;
                CNPJEstabelecimento = UtilValidation.FormatCNPJ(GetCNPJFromAccessCode(Chave));
                // NFC-e takes a 9-character note number from the key, while SAT takes 6.
                NumeroNota = GetnNFFromAccessCode(Chave);

                // The CPF refusal comes first. The deadline refusal is skipped while DataNota is
                // MinValue, so an unread date gets only the invalid-code message from
                // FromQRCodeData.
                if (!string.IsNullOrWhiteSpace(CPFQrCode))
                {
                    await ShowMessage("Esta nota fiscal não pode ser doada pois já existe um CPF associado.");
                    await PopPage();
                }
                else if (!IsDataNotaValid && DataNota != DateTime.MinValue)
                {
                    await ShowMessage("Esta nota não poderá ser doada pois já passou do prazo para doação.");
                    await PopPage();
                }
            }
        }

        /// <summary>
        /// Rebuilds a compact timestamp: the first 8 characters as yyyyMMdd, then 2 for hours and 2
        /// for minutes. Input shorter than 12 characters, or a day that does not parse, gives an
        /// empty string. Example: a day followed by "1430" yields that day as dd/MM/yyyy with the
        /// time 14:30.
        /// </summary>
        protected string TransformarData(string data)
        {
            if (data.Length < 12)
                return string.Empty;

            DateTime dt = DateTime.MinValue;

            DateTime.TryParseExact(data.Substring(0, 8), "yyyyMMdd",
                CultureInfo.InvariantCulture, DateTimeStyles.None, out dt);

            if (dt != DateTime.MinValue)
            {
                // int.Parse throws on non-digit hour or minute text, and ReadSAT's catch absorbs
                // it.
                int hora = int.Parse(data.Substring(8, 2));
                int minuto = int.Parse(data.Substring(10, 2));

                dt = dt.AddHours(hora);
                dt = dt.AddMinutes(minuto);
            }

            return dt == DateTime.MinValue ? "" : dt.ToString("dd/MM/yyyy HH:mm");
        }

        /// <summary>
        /// Turns each pair of hex digits into one character, e.g. "41" becomes "A". A null input
        /// gives an empty string, and an odd last character is dropped because the loop needs two
        /// characters left.
        /// </summary>
        private string GetDateFromHex(string date)
        {
            string result = string.Empty;
            if (date != null)
            {
                for (int i = 0; i < date.Length - 1; i += 2)
                {
                    string hexValue = date.Substring(i, 2);
                    // Text that is not hex gives no date, which FromQRCodeData reports.
                    int n;
                    if (!int.TryParse(hexValue, System.Globalization.NumberStyles.AllowHexSpecifier, null, out n))
                        return string.Empty;


                    result += Char.ConvertFromUtf32(n);
                }
            }

            return result;
        }

        private Dictionary<string, string> GetPropertiesNFCe(string nfce_data)
        {
            if (string.IsNullOrWhiteSpace(nfce_data))
                return null;

            try
            {
                // Only the text between the first and second '=' of a field is kept as its value.
                var fields = nfce_data.Split('&');

                Dictionary<string, string> dict = new Dictionary<string, string>();
                foreach (var field in fields)
                {
                    var splitedField = field.Split('=');
                    // A field without "=" (such as a trailing "&") is skipped, and a repeated
                    // name keeps its last value.
                    if (splitedField.Length > 1)
                        dict[splitedField[0]] = splitedField[1];
                }

                return dict;
            }
            catch(Exception ex)
            {
                Logger.WriteException(ex, nameof(GetPropertiesNFCe));
                return null;
            }
        }

        /// <summary>
        /// Expects at least five '|' fields in the order key, date, value, CPF, validation key.
        /// Fewer fields throw on indexing, which is logged and returns null. Extra fields are
        /// ignored.
        /// </summary>
        private Dictionary<string, string> GetPropertiesSAT(string qrcode_data)
        {
            if (string.IsNullOrWhiteSpace(qrcode_data))
                return null;

            try
            {
                var fields = qrcode_data.Split('|');
                Dictionary<string, string> dict = new Dictionary<string, string>();

                // The key is the first run of 44 digits in the first field, so any text around the
                // digits is ignored.
                Regex re = new Regex(@"\d{44}");
                Match match = re.Match(fields[0]);

                if (match.Success)
                {
                    dict.Add("Key", match.Value);
                }

                dict.Add("Date", fields[1]);
                dict.Add("Value", fields[2]);
                dict.Add("CPF", fields[3]);
                dict.Add("ValidationKey", fields[4]);

                return dict;
            }
            catch(Exception ex)
            {
                Logger.WriteException(ex, nameof(GetPropertiesSAT));
                return null;
            }
        }

        /// <summary>
        /// Needs at least 44 characters and returns an empty string otherwise. The CNPJ is the 14
        /// characters starting at index 6.
        /// </summary>
        private string GetCNPJFromAccessCode(string access_code)
        {
            if (!string.IsNullOrWhiteSpace(access_code))
            {
                if (access_code.Length >= 44)
                    return access_code.Substring(6, 14);
            }

            return string.Empty;
        }

        /// <summary>
        /// SAT number: 6 characters starting at index 31 of a key of at least 44 characters.
        /// </summary>
        private string GetnCFFromAccessCode(string access_code)
        {
            if (!string.IsNullOrWhiteSpace(access_code))
            {
                if (access_code.Length >= 44)
                    return access_code.Substring(31, 6);
            }

            return string.Empty;
        }

        /// <summary>
        /// NFC-e number: 9 characters starting at index 25 of a key of at least 44 characters.
        /// </summary>
        private string GetnNFFromAccessCode(string access_code)
        {
            if (!string.IsNullOrWhiteSpace(access_code))
            {
                if (access_code.Length >= 44)
                    return access_code.Substring(25, 9);
            }

            return string.Empty;
        }

        #endregion

        #region Disposable

        /// <summary>
        /// Drops the service reference before the base class disposes.
        /// </summary>
        public override void Dispose()
        {
            _service = null;
            base.Dispose();
        }

        #endregion
    }
}
