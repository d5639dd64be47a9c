/*
 * Carries a Json record tying a user's CPF to an entity's CNPJ for a validity period, with who
 * registered and last changed it and when; Newtonsoft fills each property from the short name in
 * its JsonProperty.
 */
using Newtonsoft.Json;
using System;

namespace Symelix.NFP.App.Models
{
    public class CPFDonationModel
    {
        [JsonProperty("id")]
        public long ID { get; set; }

        [JsonProperty("cpf")]
        public string CPFUsuario { get; set; }

        [JsonProperty("cnpj")]
        public string CNPJEntidade { get; set; }

        /// <summary>
        /// The dates are not nullable, so one that is absent from the Json stays at
        /// DateTime.MinValue.
        /// </summary>
        [JsonProperty("dtini")]
        public DateTime InicioVigencia { get; set; }

        [JsonProperty("datafim")]
        public DateTime FimVigencia { get; set; }

        [JsonProperty("dtcadastro")]
        public DateTime DataCadastro { get; set; }

        [JsonProperty("responsavel")]
        public String ResponsavelCadastro { get; set; }

        [JsonProperty("dtalteracao")]
        public DateTime DataAlteracao { get; set; }

        [JsonProperty("respalteracao")]
        public String ResponsavelAlteracao { get; set; }
    }
}
