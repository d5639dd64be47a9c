/*
 * Holds one activity row for binding in a list, with commands to reject the document or to toggle
 * whether it appears in the financial manager. FromModel builds an instance from an ActivityModel
 * and formats the name, amount and sector as display strings. Setting ActivityType there also
 * picks the icon glyph and the platform font. The commands and ShowDetail read the type, ID, date
 * and flags that FromModel set, then call IActivitiesService or navigation. A successful rejection
 * broadcasts "update_donation_list" through MessagingCenter.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Symelix.NFP.App.Base;
using Symelix.NFP.App.Contracts;
using Symelix.NFP.App.Models;
using Symelix.NFP.Entity.Portable;
using Xamarin.Forms;

namespace Symelix.NFP.App.ViewModels
{
    public class ActivityViewModel : BaseViewModel
    {
        public ActivityViewModel()
        {
            // Gives FontFamily a platform value before any type is set; the ActivityType callback
            // resets to this same font before overriding it for Doacao and CompraComCPF.
            SetFont("FontAwesome");
        }

        #region Propriedades
        private string _nome_estabelecimento;
        private string _ramo_atividade;
        private string _valor_documento;
        private string _status_documento;
        private DateTime _data_nota;
        private string _numero_nota;
        private DateTime _data_criacao;
        private TipoAtividadeEnum _type;
        private long _id;
        private string _font_family;
        private CupomStatusEnum _status;
        private bool _visivel_gerenciador;
        /// <summary>
        /// RejeitarDocumentoCommand treats a null value as not allowed.
        /// </summary>
        private bool? _permite_rejeicao;

        public string LabelCalendario => FontAwesomeIcons.FaCalendar;

        public long ID
        {
            get => _id;
            set => SetProperty(ref _id, value);
        }

        public string NumeroNota
        {
            get => _numero_nota;
            set => SetProperty(ref _numero_nota, value);
        }

        public string NomeEstabelecimento
        {
            get => _nome_estabelecimento;
            set => SetProperty(ref _nome_estabelecimento, value);
        }

        public string RamoAtividade
        {
            get => _ramo_atividade;
            set => SetProperty(ref _ramo_atividade, value);
        }

        public string ValorDocumento
        {
            get => _valor_documento;
            set => SetProperty(ref _valor_documento, value);
        }

        public string StatusDocumento
        {
            get => _status_documento;
            set => SetProperty(ref _status_documento, value);
        }

        public DateTime DataNota
        {
            get => _data_nota;
            set => SetProperty(ref _data_nota, value);
        }

        public DateTime DataCriacao
        {
            get => _data_criacao;
            set => SetProperty(ref _data_criacao, value);
        }

        /// <summary>
        /// Raises no PropertyChanged of its own; its glyph is chosen in the ActivityType change
        /// callback.
        /// </summary>
        public string Icon { get; set; }

        public string FontFamily
        {
            get => _font_family;
            set => SetProperty(ref _font_family, value);
        }

        /// <summary>
        /// Setting the type also picks the icon glyph and font, so the type must be set after
        /// construction for the icon to match; receipts and donations use ionicons glyphs
        /// (PaperOutline, HeartOutline) and so the ionicons font.
        /// </summary>
        public TipoAtividadeEnum ActivityType
        {
            get => _type;
            // The named OnChanged argument selects the overload that takes the callback before the
            // caller name, so the property name still comes from CallerMemberName. The callback
            // runs only when the value differs from the stored one, including the enum default on
            // a fresh instance. If the type is set to that same default, Icon is never assigned.
            protected set => SetProperty(ref _type, value, OnChanged: () =>
            {
                // Resets to the FontAwesome defaults first, so switching from Doacao or
                // CompraComCPF to another type drops the ionicons font.
                Icon = "";
                SetFont("FontAwesome");
                if (_type == TipoAtividadeEnum.Doacao)
                {
                    SetFont("ionicons");
                    Icon = HeartOutline;
                }

                if (_type == TipoAtividadeEnum.Reclamacao)
                {
                    Icon = "";
                }

                if (_type == TipoAtividadeEnum.CompraComCPF)
                {
                    SetFont("ionicons");
                    Icon = PaperOutline;
                }
            });
        }

        public CupomStatusEnum Status
        {
            get => _status;
            set => SetProperty(ref _status, value);
        }

        public bool VisivelGerenciador
        {
            get => _visivel_gerenciador;
            set => SetProperty(ref _visivel_gerenciador, value, OnChanged: () =>
            {
                // DescricaoVisibilidade is computed from this flag, so its bindings must be told
                // to read it again.
                OnPropertyChanged(nameof(DescricaoVisibilidade));
            });
        }

        public bool? PermiteRejeicao
        {
            get => _permite_rejeicao;
            set => SetProperty(ref _permite_rejeicao, value);
        }

        public string DescricaoVisibilidade
        {
            get
            {
                // The label names the action the toggle will perform: "Ocultar" while the document
                // is visible, "Exibir" otherwise.
                if (VisivelGerenciador)
                    return "Ocultar";
                else
                    return "Exibir";
            }
        }
        #endregion

        #region Commands
        public Command RejeitarDocumentoCommand
        {
            get
            {
                // The getter builds a new Command on each read.
                return new Command(async () =>
                {
                    var service = GetService<IActivitiesService>();
                    // Checks run in this order: Doacao is refused outright, then the rejection
                    // flag is checked, then the user's confirmation is asked. The service is
                    // called only after all three pass.
                    if (ActivityType == TipoAtividadeEnum.Doacao)
                    {
                        await ShowMessage("Doação não pode ser rejeitada.", "Mensagem", "OK");
                        return;
                    }

                    if (!(PermiteRejeicao ?? false))
                    {
                        await ShowMessage("Prazo para a exclusão do documento excedido.", "Mensagem", "OK");
                        return;
                    }

                    if (!await ShowConfirmation("Deseja rejeitar o documento fiscal selecionado? Essa ação não poderá ser desfeita."))
                        return;

                    if (await service.RejectDocument(ID, DataNota))
                    {
                        await ShowMessage("Documento excluído.", "Mensagem", "OK");
                        // The sender type is BaseViewModel, so only subscribers that registered
                        // with BaseViewModel as the sender type receive it.
                        MessagingCenter.Send<BaseViewModel>(this, "update_donation_list");
                    }
                    else
                    {
                        await ShowMessage("Não foi possível rejeitar o documento.", "Mensagem", "OK");
                    }
                });
            }
        }

        public Command OcultarDocumentoCommand
        {
            get
            {
                return new Command(async () =>
                {
                    var service = GetService<IActivitiesService>();
                    bool output = false;
                    // The confirmation text follows the target state. When the document is
                    // visible, the text gains "não " and the call below sends false. When it is
                    // hidden, it sends true.
                    var nao = VisivelGerenciador ? "não " : "";
                    if (!await ShowConfirmation($"Confirma que esse cupom fiscal {nao}será exibido no Gerenciador Financeiro?"))
                        return;

                    // Only CompraComCPF and Doacao map to service calls; any other type leaves
                    // output false and ends in the failure message.
                    switch (ActivityType)
                    {
                        case TipoAtividadeEnum.CompraComCPF:
                            output = await service.ShowDocument(ID, DataNota, !VisivelGerenciador);
                            break;
                        case TipoAtividadeEnum.Doacao:
                            output = await service.ShowDonation(ID, DataNota, !VisivelGerenciador);
                            break;
                        default:
                            break;
                    }
                    if (output)
                    {
                        // The local flag flips only after the service reports success, and its
                        // setter callback then refreshes DescricaoVisibilidade.
                        VisivelGerenciador = !VisivelGerenciador;
                        await ShowMessage("Visibilidade do documento alterada.", "Mensagem", "OK");
                    }
                    else
                    {
                        await ShowMessage("Não foi possível alterar a visibilidade do documento.", "Mensagem", "OK");
                    }
                });
            }
        }
        #endregion

        #region Methods
        private void SetFont(string font_name)
        {
            // iOS takes the bare font name, and Android takes a path under Fonts/, so "ionicons"
            // becomes "Fonts/ionicons". On any other platform FontFamily keeps its previous value.
            switch (Device.RuntimePlatform)
            {
                case Device.iOS:
                    FontFamily = font_name ?? "";
                    break;
                case Device.Android:
                    FontFamily = "Fonts/" + font_name;
                    break;
                default:
                    break;
            }
        }

        public async Task ShowDetail()
        {
            // Ignores a second call while navigation is in progress; the finally block clears
            // IsBusy whether navigation succeeds or throws.
            if (IsBusy)
                return;

            IsBusy = true;

            try
            {
                switch (ActivityType)
                {
                    case TipoAtividadeEnum.CompraComCPF:
                        await PushPageAsync("ReceiptDetailPage", ID);
                        break;
                    case TipoAtividadeEnum.Doacao:
                        // Donations still in the local queue (QUEUED or ERROR) open a cached detail
                        // page; the server's (no local status) open the live one.
                        if (Status != CupomStatusEnum.QUEUED && Status != CupomStatusEnum.ERROR)
                            await PushPageAsync("DonationDetailPage", ID);
                        else
                            await PushPageAsync("CachedDonationDetailPage", ID);
                        break;
                    default:
                        await ShowMessage("Tipo desconhecido.", "Mensagem", "OK");
                        break;
                }
            }
            catch (Exception ex)
            {
                // Navigation exceptions are logged and swallowed here, so they do not reach the
                // caller.
                Logger.WriteException(ex, nameof(ShowDetail));
                return;
            }
            finally
            {
                IsBusy = false;
            }
        }
        #endregion

        #region Serialization
        internal static ActivityViewModel FromModel(ActivityModel model)
        {
            // A null model yields a null view model instead of an exception.
            if (model == null)
                return null;

            var sectors = SectorViewModel.GetSectors();
            // Finds the sector entry whose Value matches and keeps its Key. When nothing matches,
            // FirstOrDefault returns the default pair, and RamoAtividade gets that pair's default
            // key.
            var setor = sectors.FirstOrDefault(s => s.Value == model.RamoAtividadeEstabelecimento).Key;
            // A null, empty or whitespace name falls back to the formatted CNPJ. "N2" gives two
            // decimals with group separators in the current culture: 1234.5 becomes "1,234.50"
            // under en-US or "1.234,50" under pt-BR. The assignments run after the constructor in
            // the order listed.
            return new ActivityViewModel
            {
                ID = model.CodigoAtividade,
                DataNota = model.DataDocumento,
                NomeEstabelecimento =
                    string.IsNullOrWhiteSpace(model.NomeEstabelecimento)
                        ? model.CNPJEstabelecimento.FormatCNPJ()
                        : model.NomeEstabelecimento,
                NumeroNota = model.NumeroDocumento.ToString(),
                ValorDocumento = model.ValorDocumento.ToString("N2"),
                RamoAtividade = setor,
                ActivityType = model.TipoAtividade,
                StatusDocumento = model.DescricaoResumida,
                Status = model.Status,
                VisivelGerenciador = model.VisivelGerenciador,
                PermiteRejeicao = model.PermiteRejeicao
            };
        }

        /// <summary>
        /// Carries only the ID and the type; none of the display fields go into the entity.
        /// </summary>
        public AtividadeEntity ToEntity() => new AtividadeEntity
        {
            CodigoAtividade = ID,
            TipoAtividade = ActivityType
        };
        #endregion
    }
}
