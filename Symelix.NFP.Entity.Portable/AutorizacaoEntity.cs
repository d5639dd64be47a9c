using System.Collections.Generic;
using Newtonsoft.Json;

namespace Symelix.NFP.Entity.Portable
{
    /// <summary>
    /// The numeric values travel in JSON as the "id" of an authorization, so they must not be
    /// renumbered.
    /// </summary>
    public enum AutorizacaoEnum
    {
        INDEFINIDO = 0,
        /// <summary>
        /// Controla se o offline no mobile pode logar.
        /// </summary>
        Login = 1,
        /// <summary>
        /// Permite visualizar o saldo atual da conta-corrente.
        /// </summary>
        VisualizarSaldo = 2,
        /// <summary>
        /// Permite utilizar outra forma de crédito, diferente da que foi informada no momento do cruzamento de um documento com cadastro de CPF.
        /// </summary>
        UtilizarCredito = 3,
        /// <summary>
        /// Permite solicitar o extrato para o período informado.
        /// </summary>
        VisualizarExtrato = 4,
        /// <summary>
        /// Permite realizar doações ou reclamações.
        /// </summary>
        EfetuarDoacao = 5,
        /// <summary>
        /// Permite acessar o gerenciador de documentos fiscais.
        /// </summary>
        ConsultarDocumentoFiscal = 6
    }

    /// <summary>
    /// One permission entry: which action, whether it is allowed, and the messages that come with
    /// it.
    /// </summary>
    public class AutorizacaoEntity
    {
        [JsonProperty("id")]
        public AutorizacaoEnum Codigo { get; set; }

        [JsonProperty("permite")]
        public bool PermiteAcesso { get; set; }

        [JsonProperty("msgs")]
        public List<string> Mensagens { get; set; }

        /// <summary>
        /// Starts with an empty list so that callers never meet a null list when "msgs" is absent
        /// from the JSON.
        /// </summary>
        public AutorizacaoEntity()
        {
            Mensagens = new List<string>();
        }
    }
}
