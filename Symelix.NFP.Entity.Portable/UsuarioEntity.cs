/*
 * User record read from JSON: login, name, a restricted-access flag, a list of permissions and a
 * list of alerts. ImpeditivoLoginEnum keeps INDEFINIDO = 0, the default, apart from Nenhum = 1.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Symelix.NFP.Entity.Portable
{
    public enum ImpeditivoLoginEnum
    {
        INDEFINIDO = 0,
        Nenhum = 1,
        CertificadoDigitalObrigatorio = 2,
        TrocaDeSenhaObrigatoria = 3,
        BloqueioDeLogin = 4,
        NaoAtivo = 5
    }

    public class UsuarioEntity
    {
        [JsonProperty("login", NullValueHandling = NullValueHandling.Ignore)]
        public string Login { get; set; }

        [JsonProperty("nome", NullValueHandling = NullValueHandling.Ignore)]
        public string Nome { get; set; }

        [JsonProperty("restrito", NullValueHandling = NullValueHandling.Ignore)]
        public bool AcessoRestrito { get; set; }

        /// <summary>
        /// No constructor creates these lists, so they stay null when the payload omits them or
        /// sends null, and callers must check them before iterating.
        /// </summary>
        [JsonProperty("permissoes", NullValueHandling = NullValueHandling.Ignore)]
        public List<AutorizacaoEntity> Permissoes { get; set; }

        [JsonProperty("alerts", NullValueHandling = NullValueHandling.Ignore)]
        public List<AlertaEntity> Alertas { get; set; }
    }
}
