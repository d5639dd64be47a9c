using Newtonsoft.Json;
using Symelix.NFP.Entity.Portable;
using SQLite;
using System;
using System.Collections.Generic;

namespace Symelix.NFP.App.Models
{
    /// <summary>
    /// Local session row, keyed by the login CPF or CNPJ.
    /// </summary>
    [Table("User")]
    public class UserModel
    {
        [JsonProperty("nome")]
        public string Nome { get; set; }

        [PrimaryKey]
        [JsonProperty("login")]
        public string CPFCNPJ { get; set; }

        /// <summary>
        /// Not sent by the server: the app sets these after login, and they are kept under their
        /// own names in the key chain's Json copy of the user.
        /// </summary>
        public bool IsAuthenticated { get; set; }

        public double Saldo { get; set; }

        public string Token { get; set; }

        public string Password { get; set; }

        public DateTime LastLogin { get; set; }
        public DateTime LastPasswordLogin { get; set; }

        /// <summary>
        /// Lists are not SQLite columns, so the table leaves them out; they are kept only in the
        /// Json copy of the user.
        /// </summary>
        [Ignore]
        [JsonProperty("permissoes")]
        public List<AutorizacaoEntity> Permissoes { get; set; }

        [Ignore]
        [JsonProperty("alerts")]
        public List<AlertaEntity> Alertas { get; set; }
    }
}
