/*
 * Purchase-with-CPF activity that extends AtividadeEntity with a registration date, a credit
 * amount and a credit status. SituacaoCreditoEnum starts at A_Calcular = 0, which is the value
 * held when the status is absent.
 */
using System;
using Newtonsoft.Json;

namespace Symelix.NFP.Entity.Portable
{
    public enum SituacaoCreditoEnum
    {
        A_Calcular = 0,
        Provisório = 1,
        Calculado = 2,
        Liberado = 3,
        Bloqueado = 4,
        Preliminar = 5,
        Provisorio = 6
    }

    public class DocumentoFiscalEntity : AtividadeEntity
    {
        /// <summary>
        /// Presets the activity kind, and a "tpatividade" value in the payload overrides it.
        /// </summary>
        public DocumentoFiscalEntity()
        {
            this.TipoAtividade = TipoAtividadeEnum.CompraComCPF;
        }

        [JsonProperty("dtregistro")]
        public DateTime DataRegistro { get; set; }

        [JsonProperty("vlcredito")]
        public decimal ValorCredito { get; set; }

        [JsonProperty("stcredito")]
        public SituacaoCreditoEnum SituacaoCredito { get; set; }
    }
}
