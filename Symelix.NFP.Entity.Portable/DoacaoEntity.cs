/*
 * Donation activity that extends AtividadeEntity with the receiving entity, a registration date, a
 * donation status, an access key and the consumer. SituacaoDoacaoEnum lists the donation statuses,
 * and INDEFINIDO = 0 is the value held when the status is absent.
 */
using System;
using Newtonsoft.Json;

namespace Symelix.NFP.Entity.Portable
{

    public enum SituacaoDoacaoEnum
    {
        INDEFINIDO = 0,
        AGUARDANDO_ENVIO_DA_NF_PELO_CONTRIBUINTE = 1,
        DOC_NAO_ENCONTRADO_1_CRUZAMENTO = 2,
        DOC_NAO_ENCONTRADO_2_CRUZAMENTO = 3,
        AGUARDANDO_CRUZAMENTO_FINAL = 4,
        DOC_ENCONTRADO = 5,
        /// <summary>
        /// The values do not follow the numbered crossings in order: the third crossing is 6, after
        /// DOC_ENCONTRADO at 5.
        /// </summary>
        DOC_NAO_ENCONTRADO_3_CRUZAMENTO = 6,
        DOC_ENCONTRADO_COM_CPF = 7,
        DOC_REJEITADO_ANTES_DO_CALCULO = 8
    }


    public class DoacaoEntity : AtividadeEntity
    {
        /// <summary>
        /// Json.NET runs this constructor before it fills the properties, so a "tpatividade" value
        /// in the payload replaces Doacao.
        /// </summary>
        public DoacaoEntity()
        {
            this.TipoAtividade = TipoAtividadeEnum.Doacao;
        }

        [JsonProperty("identidade")]
        public int IDEntidade { get; set; }

        [JsonProperty("cnpjentidade")]
        public string CNPJEntidade { get; set; }

        [JsonProperty("nmentidade")]
        public string NomeEntidade { get; set; }

        [JsonProperty("dtregistro")]
        public DateTime DataRegistro { get; set; }

        [JsonProperty("status")]
        public SituacaoDoacaoEnum Situacao { get; set; }

        [JsonProperty("chave")]
        public string ChaveAcessoDocumento { get; set; }

        [JsonProperty("consumidor")]
        public string Consumidor { get; set; }
    }
}
