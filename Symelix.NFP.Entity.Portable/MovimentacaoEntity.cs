/*
 * Account movement entry: the movement and account ids, a raw short movement type, a description,
 * the balance before, the amount, the balance after and a timestamp.
 */
using System;
using Newtonsoft.Json;

namespace Symelix.NFP.Entity.Portable
{
    public class MovimentacaoEntity
    {
        [JsonProperty("idmovimentacao")]
        public long CodigoMovimentacao { get; set; }

        [JsonProperty("idcontacorrente")]
        public long CodigoContaCorrente { get; set; }

        [JsonProperty("tipomovmt")]
        public short TipoMovimentacao { get; set; }

        [JsonProperty("dsmovimentacao")]
        public string DescricaoMovimentacao { get; set; }

        /// <summary>
        /// The three amounts are read as given, and nothing here checks that the previous balance
        /// plus the amount equals the current one.
        /// </summary>
        [JsonProperty("saldoant")]
        public decimal SaldoAnterior { get; set; }

        [JsonProperty("vlmovimentacao")]
        public decimal ValorMovimentacao { get; set; }

        [JsonProperty("saldo")]
        public decimal SaldoAtual { get; set; }

        [JsonProperty("timestm")]
        public DateTime TimeStamp { get; set; }
    }
}
