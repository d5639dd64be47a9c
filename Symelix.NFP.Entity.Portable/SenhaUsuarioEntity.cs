/*
 * Password change payload holding the current, new, confirmation and reminder text. Null members
 * are left out of the JSON, so only the fields that were set are sent.
 */
using Newtonsoft.Json;

namespace Symelix.NFP.Entity.Portable
{
    public class SenhaUsuarioEntity
    {
        [JsonProperty("atual", NullValueHandling = NullValueHandling.Ignore)]
        public string Atual { get; set; }

        [JsonProperty("nova", NullValueHandling = NullValueHandling.Ignore)]
        public string Nova { get; set; }

        [JsonProperty("confirme", NullValueHandling = NullValueHandling.Ignore)]
        public string Confirmacao { get; set; }

        [JsonProperty("lembrete", NullValueHandling = NullValueHandling.Ignore)]
        public string Lembrete { get; set; }
    }
}
