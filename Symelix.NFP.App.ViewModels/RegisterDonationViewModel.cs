/*
 * Drives the donation form. It checks the shop CNPJ, document number, type, value, date and chosen
 * charity as bound properties change, keeps the outcome in CanDonate, and on Donate builds a
 * CupomModel and hands it to IDonationService. OnPropertyChanged is the hub: each watched property
 * reruns ValidateFields or a narrower check. CanDonate is written only by ValidateFields and by
 * the date and CNPJ branches of OnPropertyChanged. The access-key path fills the fields from a
 * 44-character key, revalidates with the value rule relaxed, then calls Donate. Favorites and the
 * last chosen organization come from short-lived PhilanthropicOrganizationViewModel instances.
 */
using Symelix.NFP.App.Base;
using Symelix.NFP.App.Contracts;
using Symelix.NFP.App.Models;
using System;
using System.Collections.ObjectModel;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace Symelix.NFP.App.ViewModels
{
    public class RegisterDonationViewModel : DonationViewModel
    {
        ObservableCollection<PhilanthropicOrganizationViewModel> _favorites_organizations;

        bool _are_favorites_loaded,
            _loading_favorites,
            _can_load_favorites, 
            _selected_from_filter,
            _show_favorites_list,
            _can_donate;

        PhilanthropicOrganizationViewModel _selected_organization;

        #region Validação de datas e campos

        /// <summary>
        /// These are set from OnPropertyChanged when DataNota changes. TextErrorDateInvalid is also
        /// rewritten by every IsDonationDateValid call, including those made from ValidateFields
        /// and GetValidationMessages.
        /// </summary>
        bool _is_receipt_date_valid;
        bool _show_error_date_invalid;
        string _text_error_date_invalid;

        bool _is_cnpj_estabelecimento_valid;
        string _text_error_cnpj_estabelecimento_invalid;

        #endregion

        /// <summary>
        /// Unlike the other commands, which are rebuilt on every read, this one is kept in a field.
        /// That way the ChangeCanExecute call in OnPropertyChanged reaches the same instance the
        /// view is bound to.
        /// </summary>
        Command _donateChaveAcessoCommand;

        public RegisterDonationViewModel() : base()
        {
            CanLoadFavorites = true;
            // Validation requires CPFQrCode to be blank, so it starts cleared.
            CPFQrCode = null;

            _donateChaveAcessoCommand = new Command(async () => {
                // Only a full 44-character key does anything; a shorter or null key is ignored.
                // The can-execute check below uses the same length rule and also requires a
                // selected organization.
                if (Chave?.Length == 44)
                {
                    var preenchido = await FromChaveAcessoData(Chave);
                    if (preenchido)
                    {
                        // Passing true lets a zero ValorNota pass validation on this path.
                        // Donate(true) then lists each failed rule instead of showing the generic
                        // prompt.
                        ValidateFields(true);
                        
                        await Donate(true);
                    }
                }
            }, () => {
                return Chave?.Length == 44 && SelectedOrganization != null;
            });
        }

        public string[] ListaTipoCupom
        {
            get
            {
                return new string[] { "Cupom Fiscal", "Nota Fiscal" };
            }
        }

        #region Propriedades da tela (Binding)

        public bool IsCompleteDonation
        {
            // True for any nonzero ValorNota, negative values included.
            get { return 0 != ValorNota; }
        }

        public bool IsReceiptDateValid 
        { 
            get { return _is_receipt_date_valid; } 
            set { SetProperty(ref _is_receipt_date_valid, value); } 
        }

        public bool ShowErrorDateInvalid 
        { 
            get { return _show_error_date_invalid; } 
            set { SetProperty(ref _show_error_date_invalid, value); } 
        }
 
        public string TextErrorDateInvalid 
        { 
            get { return _text_error_date_invalid; } 
            set { SetProperty(ref _text_error_date_invalid, value); } 
        }

        public bool IsCNPJEstabelecimentoValid
        {
            get { return _is_cnpj_estabelecimento_valid; }
            set { SetProperty(ref _is_cnpj_estabelecimento_valid, value); }
        }

        public string TextErrorCNPJEstabelecimentoIvalid
        {
            get { return _text_error_cnpj_estabelecimento_invalid; }
            set { SetProperty(ref _text_error_cnpj_estabelecimento_invalid, value); }
        }
              

        public bool AreFavoritesLoaded
        {
            get { return _are_favorites_loaded; }
            set { SetProperty(ref _are_favorites_loaded, value); }
        }

        public bool LoadingFavorites
        {
            get { return _loading_favorites; }
            set
            {
                // Setting this to true starts a forced favorites reload; setting it to false only
                // notifies.
                SetProperty(ref _loading_favorites, value, onChanged: async () => 
                {
                    if (value)
                    {
                        await GetFavorites(true);
                    }
                });
            }
        }

        public bool CanLoadFavorites
        {
            get { return _can_load_favorites; }
            set { SetProperty(ref _can_load_favorites, value); }
        }
               
        public PhilanthropicOrganizationViewModel SelectedOrganization
        {
            get { return _selected_organization; }
            set
            {
                SetProperty(ref _selected_organization, value, onChanged: () =>
                {
                    // An inactive organization stays selected, so that Donate tells the user it is
                    // inactive (dropping it here, after validation has run, would leave CanDonate true
                    // with no organization).
                    OnPropertyChanged(nameof(IsOrganizationSelected));
                });
            }
        }

        /// <summary>
        /// It has no backing field, so the SelectedOrganization callback raises its change notice
        /// by hand.
        /// </summary>
        public bool IsOrganizationSelected { get { return (SelectedOrganization != null); } }

        public ObservableCollection<PhilanthropicOrganizationViewModel> Favorites
        {
            get { return _favorites_organizations; }
            set { SetProperty(ref _favorites_organizations, value); }
        }

        public bool ShowFavoritesList
        {
            get { return _show_favorites_list; }
            set { SetProperty(ref _show_favorites_list, value); }
        }

        public bool SelectedFromFilter
        {
            get { return _selected_from_filter; }
            set { SetProperty(ref _selected_from_filter, value); }
        }

        public string SearchIcon
        {
            get { return FontAwesomeIcons.FaSearch; }
        }

        public string WarningIcon
        {
            get { return FontAwesomeIcons.FaExclamationCircle; }
        }

        #endregion

        #region Commands

        public Command SearchOrganizationCommand
        {
            get
            {
                return new Command(async () =>
                {
                    // The old choice is cleared before the filter page opens, and this view model
                    // is passed to that page.
                    SelectedOrganization = null;
                    await PushPageAsync("FiltrarEntidadesPage", this);
                });
            }
        }

        public Command ClearSelectionCommand
        {
            get
            {
                return new Command(() =>
                {
                    SelectedFromFilter = false;
                    SelectedOrganization = null;
                });
            }
        }

        public bool CanDonate { get { return _can_donate; } set { SetProperty(ref _can_donate, value); } }
        public Command DonateCommand
        {
            get
            {
                // A new Command is built on each read and has no can-execute check, so Donate
                // itself enforces CanDonate and IsBusy.
                return new Command(async () =>
                {
                   await Donate();
                });
            }
        }

        public Command DonateChaveAcessoCommand
        {
            get
            {                
                return _donateChaveAcessoCommand;
            }
        }

        #endregion

        /// <summary>
        /// Returns early while a load is running (CanLoadFavorites false) or, unless forced, once
        /// favorites were loaded before. Otherwise it empties the current list and replaces it with
        /// the collection from a disposable PhilanthropicOrganizationViewModel. The list is shown
        /// only when it holds at least one item; a null result hides it.
        /// </summary>
        public async Task GetFavorites(bool force_update = false)
        {
            if (!CanLoadFavorites)
            {
                return;
            }

            if (!force_update)
            {
                if (AreFavoritesLoaded)
                {
                    return;
                }
            }

            // This writes the backing field rather than going through the LoadingFavorites setter.
            // The setter's callback would call GetFavorites(true) again before CanLoadFavorites is
            // turned off on this same line.
            SetProperty(ref _loading_favorites, true, nameof(LoadingFavorites)); CanLoadFavorites = false;

            Favorites?.Clear();
            using (var vm = new PhilanthropicOrganizationViewModel())
            {
                Favorites = await vm.GetFavorites(force_update);
            }

            AreFavoritesLoaded = true;

            CanLoadFavorites = true;
            // Going through the setter here is harmless, because its callback only loads when the
            // value is true.
            LoadingFavorites = false;
            ShowFavoritesList = ((Favorites?.Count) > 0);
        }

        /// <summary>
        /// Builds the text Donate shows on the access-key path: a heading, then one
        /// newline-prefixed line per failed rule. It returns an empty string whenever CanDonate is
        /// true. For example, a bad CNPJ with no organization gives the heading, the CNPJ line and
        /// the organization line. The date check also rewrites TextErrorDateInvalid.
        /// </summary>
        private string GetValidationMessages(bool usandoChaveAcesso = false)
        {
            var textValidacao = "";

            if(CanDonate == false)
            {
                textValidacao = "A doação não pode ser efetivada devido a:";
                //Não pode doar;
                if (IsCNPJEstabelecimentoValid == false)
                {
                    textValidacao = textValidacao + "\nCNPJ do Estabelecimento inválido :" + CNPJEstabelecimento;
                }
                
                int numero;
                if (!int.TryParse(NumeroNota, out numero))
                {
                    textValidacao = textValidacao + "\nValor do Documento inválido: " + ValorNota.ToString();
                }

                if (Tipo == default(CupomTipoEnum))
                {
                    textValidacao = textValidacao + "\nTipo do Documento inválido: " + Tipo.ToString();                    
                }

                if (SelectedOrganization == null)
                {
                    textValidacao = textValidacao +"\nEntidade não selecionada";
                }

                if (IsDonationDateValid(DataNota) == false)
                {
                    textValidacao = textValidacao + "\nData do Documento inválida. Mês da nota: " + DataNota.Month.ToString();
                }

                if (!string.IsNullOrWhiteSpace(CPFQrCode))
                {
                    textValidacao = textValidacao + "\nDocumento não pode ter CPF informado: " + CPFQrCode;
                }
            };

            return textValidacao;
        }

        /// <summary>
        /// CanDonate is true only when every rule holds: a non-blank, valid shop CNPJ; a NumeroNota
        /// that parses as an int; a type other than the enum default; a positive ValorNota; a
        /// selected organization; a date inside the donation window; and a blank CPFQrCode. The
        /// ValorNota rule is waived when usandoChaveAcesso is true, so ValorNota 0 fails on the
        /// manual path but passes on the key path.
        /// </summary>
        private void ValidateFields(bool usandoChaveAcesso = false)
        {
            int numero;
            CanDonate = (!string.IsNullOrWhiteSpace(CNPJEstabelecimento) &&
                IsCNPJEstabelecimentoValid &&                
                int.TryParse(NumeroNota, out numero) &&
               Tipo != default(CupomTipoEnum) && ((ValorNota > 0) ||
               usandoChaveAcesso) && (SelectedOrganization != null) &&
               IsDonationDateValid(DataNota) &&
               string.IsNullOrWhiteSpace(CPFQrCode));
        }

        /// <summary>
        /// Accepts dates from the start of the open period up to the current moment. After the 21st
        /// the period starts on the first of this month; up to and including the 21st it starts on
        /// the first of last month. On 21 April a document from 5 March passes, and on 22 April it
        /// fails with the deadline message. On 10 January the period starts on 1 December of the
        /// previous year.
        /// </summary>
        private bool IsDonationDateValid(DateTime documentDate)
        {
            DateTime period_start;

            if (DateTime.Now.Day > 21)
            {
                //Primeiro dia do mês atual.
                period_start = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1);
            }
            else
            {
                //Primeiro dia do mês anterior.
                var previousDate = DateTime.Now.Date.AddMonths(-1);
                period_start = new DateTime(previousDate.Year, previousDate.Month, 1);
            }

            //Data da nota entre o início do período e agora.
            var validDate = (period_start <= documentDate) && (documentDate <= DateTime.Now);

            if (period_start > documentDate)
            {
                TextErrorDateInvalid = "Prazo para doação excedido - doação deve ser feita até o dia 20 do mês seguinte à emissão do documento fiscal.";
                return validDate;
            }

            // A date at or after the current moment fails, so a document dated today at midnight
            // passes while one later today does not. Reaching the end clears the message text.
            if (documentDate >= DateTime.Now)
            {
                TextErrorDateInvalid = "Não é possivel cadastrar uma nota posterior a data de hoje.";
                return validDate;
            }

            TextErrorDateInvalid = "";
            return validDate;
        }

        /// <summary>
        /// Notifies through the base first, then runs the checks tied to the changed property. The
        /// branches are exclusive and tested in order. A change of Chave or SelectedOrganization
        /// while the key has 44 characters refreshes the access-key command. Date and CNPJ changes
        /// run their own check and call ValidateFields only when it passes. Number, type, value and
        /// organization changes just revalidate.
        /// </summary>
        protected override void OnPropertyChanged([CallerMemberName] string property_name = null)
        {
            base.OnPropertyChanged(property_name);

            // An organization change with a 44-character key lands in this branch, so the last
            // branch is skipped but ValidateFields still runs. Here it runs without the key-path
            // flag, so ValorNota must still be positive.
            if ((property_name == nameof(Chave) && Chave?.Length == 44 && SelectedOrganization != null) || (property_name == nameof(SelectedOrganization) && Chave?.Length == 44))
            { 
                DonateChaveAcessoCommand.ChangeCanExecute();
                ValidateFields();
            }
            else if (property_name == nameof(DataNota))
            {
                // Field validation runs only when the date is valid; a wrong date disables Doar.
                IsReceiptDateValid = IsDonationDateValid(DataNota);
                if (IsReceiptDateValid)
                {
                    ValidateFields();
                    ShowErrorDateInvalid = false;
                }
                else
                {
                    CanDonate = false;
                    ShowErrorDateInvalid = true;
                }                
            }
            else if(property_name == nameof(CNPJEstabelecimento)) 
            {                
                // A failing CNPJ turns CanDonate off directly, because ValidateFields is not run
                // in that case.
                IsCNPJEstabelecimentoValid = UtilValidation.ValidateCNPJ(CNPJEstabelecimento);
                if (IsCNPJEstabelecimentoValid)
                {
                    ValidateFields();
                    TextErrorCNPJEstabelecimentoIvalid = "";
                }
                else
                {
                    CanDonate = false;
                    TextErrorCNPJEstabelecimentoIvalid = "CNPJ Inválido.";
                }
            }
            else if (property_name == nameof(NumeroNota) || property_name == nameof(Tipo) || property_name == nameof(ValorNota) || property_name == nameof(SelectedOrganization))
            {
                ValidateFields();
            }
        }

        /// <summary>
        /// Checks run in order: validation state, then an inactive organization, then a donation
        /// already in progress. Only the first two show a message, and on the key path the first
        /// shows every failed rule rather than the generic prompt.
        /// </summary>
        public async Task Donate(bool usandoChaveAcesso = false)
        {
            if (!CanDonate)
            {
                if (usandoChaveAcesso)
                {
                    await ShowMessage(GetValidationMessages(usandoChaveAcesso), "Mensagem");
                }
                else
                {
                    await ShowMessage("Preencha os campos destacados.", "Mensagem");
                }
                return;
            }

            // Validation does not look at Status, so an organization marked inactive is refused
            // here.
            if (SelectedOrganization?.Status == false)
            {
                await ShowMessage("A entidade selecionada está inativa na NFP.", "Mensagem");
                return;
            }

            if (IsBusy)
            {
                return;
            }

            // Blocks a second donation while this request runs; finally clears the flag on every
            // outcome.
            IsBusy = true;
            try
            {
                var cupom = new CupomModel();
                cupom.Chave = Chave;
                cupom.CNPJEntidade = SelectedOrganization.CNPJ;
                cupom.CNPJEstabelecimento = this.CNPJEstabelecimento;
                cupom.DataNota = this.DataNota;
                cupom.Valor = this.ValorNota;
                cupom.Tipo = this.Tipo;
                cupom.IDEntidade = this.SelectedOrganization.ID;
                cupom.NumeroNota = NumeroNota;
                // The donor CPF comes from IUserService's current user, not from the form.
                cupom.CPF = GetService<IUserService>().CurrentUser.CPFCNPJ;
                cupom.NomeEntidade = this.SelectedOrganization.Name;
                // Copied onto this view model, which is the one passed to the result page.
                this.NomeEntidade = cupom.NomeEntidade;

                var donationSent = await GetService<IDonationService>().CacheDonation(cupom);
                if (donationSent)
                {
                    // The organization is cached only after the service reports success. A false
                    // result and an exception both show the same failure message, and no page is
                    // pushed.
                    await SelectedOrganization.CacheSelectedOrganization();

                    await PushPageAsync("DonationResultPage", this);
                }
                else
                {
                    await ShowMessage("Não foi possível realizar a doação do cupom fiscal.", "Mensagem");
                }
            }
            catch (Exception ex)
            {
                Logger.WriteException(ex);
                await ShowMessage("Não foi possível realizar a doação do cupom fiscal.", "Mensagem");
            }
            finally
            {
                IsBusy = false;
            }
        }

        public async Task LoadOrganization()
        {
            using (var vm = new PhilanthropicOrganizationViewModel())
            {
                // Assigning through the setter raises IsOrganizationSelected, as any other
                // selection does.
                SelectedOrganization = await vm.GetLastSelectedOrganization();
            }
        }
    }
}
