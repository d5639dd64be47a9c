/*
 * Bank record mapped from short JSON keys: a text code, a name, an active flag and a decimal
 * minimum limit.
 */
using Newtonsoft.Json;

namespace Symelix.NFP.Entity.Portable
{
    public class BancoEntity
    {
        [JsonProperty("id")]
        public string Codigo { get; set; }

        [JsonProperty("nome")]
        public string Nome { get; set; }

        [JsonProperty("ativo")]
        public bool Ativo { get; set; }

        [JsonProperty("minlim")]
        public decimal LimiteMinimo { get; set; }
    }
}
