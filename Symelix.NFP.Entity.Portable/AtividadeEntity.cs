using System;
using Newtonsoft.Json;

namespace Symelix.NFP.Entity.Portable
{

    /// <summary>
    /// Base record for an entry in the activity list; the "tpatividade" value says which derived
    /// record carries the details.
    /// </summary>
    public class AtividadeEntity
    {
        /// <summary>
        /// Código único da atividade no sistema.
        /// </summary>
        [JsonProperty("id")]
        public long CodigoAtividade { get; set; }

        /// <summary>
        /// Nome do estabelecimento beneficiário.
        /// </summary>
        [JsonProperty("nmestabelecimento")]
        public string NomeEstabelecimento { get; set; }

        /// <summary>
        /// CNPJ do estabelecimento beneficiário.
        /// </summary>
        [JsonProperty("cnpjestabelecimento")]
        public string CNPJEstabelecimento { get; set; }

        /// <summary>
        /// Valor contido no documento fiscal.
        /// </summary>
        [JsonProperty("valordoc")]
        public decimal ValorDocumento { get; set; }

        /// <summary>
        /// Data de emissão do documento fiscal.
        /// </summary>
        [JsonProperty("datadoc")]
        public DateTime DataDocumento { get; set; }

        /// <summary>
        /// Ramo de atividade do estabelecimento beneficiário.
        /// </summary>
        [JsonProperty("ramoatividade")]
        public RamoAtividadeEnum RamoAtividadeEstabelecimento { get; set; }

        /// <summary>
        /// Indica o tipo da atividade para recuperação de detalhes específicos.
        /// </summary>
        [JsonProperty("tpatividade")]
        public TipoAtividadeEnum TipoAtividade { get; set; }

        /// <summary>
        /// Descrição resumida da atividade.
        /// </summary>
        [JsonProperty("descricao")]
        public string DescricaoResumida { get; set; }

        /// <summary>
        /// Número do documento fiscal das atividades doação e reclamação.
        /// </summary>
        [JsonProperty("nrdocumento")]
        public int NumeroDocumento { get; set; }

        /// <summary>
        /// Código da aplicação utilizada na emissão do documento fiscal.
        /// </summary>
        [JsonProperty("tipo")]
        public TipoDocumentoEnum TipoDocumento { get; set; }

        /// <summary>
        /// Informa se a reclamação ou doação pode ser cancelada pelo contribuinte.
        /// </summary>
        [JsonProperty("rejeitavel")]
        public bool? PermiteRejeicao { get; set; }

        /// <summary>
        /// Informa se a reclamação ou doação deve ser exibida na lista de atividades.
        /// </summary>
        [JsonProperty("visivel")]
        public bool VisivelGerenciador { get; set; }
    }
}
