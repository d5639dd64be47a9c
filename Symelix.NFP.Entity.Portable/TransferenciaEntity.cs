/*
 * Transfer request: a bank, a savings flag, agency and account numbers each with a separate DIV
 * part, and a decimal amount. Agency and account are strings, so any leading zeros are kept.
 */
using Newtonsoft.Json;

namespace Symelix.NFP.Entity.Portable
{
    public class TransferenciaEntity
    {
        [JsonProperty("banco")]
        public string Banco { get; set; }

        [JsonProperty("contapoupanca")]
        public bool ContaPoupanca { get; set; }

        [JsonProperty("agencia")]
        public string AgenciaNumero { get; set; }

        [JsonProperty("agenciadiv")]
        public string AgenciaDIV { get; set; }

        [JsonProperty("conta")]
        public string ContaNumero { get; set; }

        [JsonProperty("contadiv")]
        public string ContaDIV { get; set; }

        [JsonProperty("valor")]
        public decimal Valor { get; set; }
    }
}
