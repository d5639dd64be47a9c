/*
 * Describes a municipality that is read from Json and stored in the SQLite table Municipio, keyed
 * by the Json id.
 */
using Newtonsoft.Json;
using SQLite;

namespace Symelix.NFP.App.Models
{
    [Table("Municipio")]
    public class MunicipioModel
    {
        [PrimaryKey]
        [JsonProperty("id")]
        public int ID { get; set; }

        [JsonProperty("dne")]
        public string CodigoDNE { get; set; }

        [JsonProperty("nome")]
        public string Nome { get; set; }
    }
}
