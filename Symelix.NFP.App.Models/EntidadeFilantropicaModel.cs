/*
 * Describes a charitable entity that is read from Json through the short names in JsonProperty and
 * stored in the SQLite table Entidade, keyed by Codigo; LastSelectedOrganizationModel reuses its
 * columns for another table.
 */
using Newtonsoft.Json;
using SQLite;

namespace Symelix.NFP.App.Models
{
    [Table("Entidade")]
    public class EntidadeFilantropicaModel
    {
        [PrimaryKey]
        [JsonProperty("id")]
        public int Codigo { get; set; }

        [JsonProperty("municipio")]
        public string Cidade { get; set; }

        [JsonProperty("bairro")]
        public string Bairro { get; set; }

        [JsonProperty("nmsocial")]
        public string Nome { get; set; }

        [JsonProperty("fantasia")]
        public string Fantasia { get; set; }

        [JsonProperty("cnpj")]
        public string CNPJ { get; set; }

        [JsonProperty("ender")]
        public string Endereco { get; set; }

        /// <summary>
        /// CPFCNPJUsuario has no JsonProperty, so Newtonsoft matches it by its own name, and it is
        /// still a column.
        /// </summary>
        public string CPFCNPJUsuario { get; set; }

        [JsonProperty("favorita")]
        public bool IsFavorite { get; set; }

        [JsonProperty("status")]
        public bool Status { get; set; }

        [JsonProperty("stnegocio")]
        public bool StatusNegocio { get; set; }
    }
}
