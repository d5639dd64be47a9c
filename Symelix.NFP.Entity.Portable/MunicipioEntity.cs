/*
 * Municipality with an integer code, a separate text DNE code and a name, mapped to JSON keys.
 */
using Newtonsoft.Json;

namespace Symelix.NFP.Entity.Portable
{
    public class MunicipioEntity
    {
        [JsonProperty("id")]
        public int Codigo { get; set; }

        [JsonProperty("dne")]
        public string CodigoDNE { get; set; }

        [JsonProperty("nome")]
        public string Nome { get; set; }
    }
}
