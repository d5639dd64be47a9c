/*
 * Charitable entity record with identification, address, contact and three flags, mapped to short
 * JSON keys. Every property tells Json.NET to skip nulls, so null strings are left out when
 * writing, and a JSON null leaves the property unchanged when reading. The int and bool members
 * cannot be null, so they are always written.
 */
using Newtonsoft.Json;
namespace Symelix.NFP.Entity.Portable
{
    public class EntidadeFilantropicaEntity
    {
        /// <summary>
        /// Written as 0 when it was never set, since an int has no null state.
        /// </summary>
        [JsonProperty("id", NullValueHandling = NullValueHandling.Ignore)]
        public int Codigo { get; set; }

        [JsonProperty("cnpj", NullValueHandling = NullValueHandling.Ignore)]
        public string CNPJ { get; set; }

        [JsonProperty("nmsocial", NullValueHandling = NullValueHandling.Ignore)]
        public string RazaoSocial { get; set; }

        [JsonProperty("fantasia", NullValueHandling = NullValueHandling.Ignore)]
        public string NomeFantasia { get; set; }  
  
        [JsonProperty("ender", NullValueHandling = NullValueHandling.Ignore)]
        public string Logradouro { get; set; } 
 
        [JsonProperty("municipio", NullValueHandling = NullValueHandling.Ignore)]
        public string Municipio { get; set; } 

        /// <summary>
        /// Integer municipality code kept beside the text DNE code, the same pair that
        /// MunicipioEntity carries as Codigo and CodigoDNE.
        /// </summary>
        [JsonProperty("idmunicipio", NullValueHandling = NullValueHandling.Ignore)]
        public int CodigoMunicipio { get; set; } 

        [JsonProperty("idmunicipiodne", NullValueHandling = NullValueHandling.Ignore)]
        public string CodigoMunicipioDNE { get; set; } 

        [JsonProperty("bairro", NullValueHandling = NullValueHandling.Ignore)]
        public string Bairro { get; set; } 

        /// <summary>
        /// Unlike the other keys this one is upper case, and it is written exactly as shown.
        /// </summary>
        [JsonProperty("CEP", NullValueHandling = NullValueHandling.Ignore)]
        public string CEP { get; set; } 

        [JsonProperty("nrender", NullValueHandling = NullValueHandling.Ignore)]
        public string NumeroLogradouro { get; set; } 

        [JsonProperty("complementoender", NullValueHandling = NullValueHandling.Ignore)]
        public string ComplementoLogradouro { get; set; }

        [JsonProperty("email", NullValueHandling = NullValueHandling.Ignore)]
        public string Email { get; set; }

        [JsonProperty("favorita", NullValueHandling = NullValueHandling.Ignore)]
        public bool Favorita { get; set; }

        [JsonProperty("status", NullValueHandling = NullValueHandling.Ignore)]
        public bool Status { get; set; }

        [JsonProperty("stnegocio", NullValueHandling = NullValueHandling.Ignore)]
        public bool StatusNegocio { get; set; }
    }
}
