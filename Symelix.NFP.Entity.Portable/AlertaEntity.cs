/*
 * Alert message and title read from the JSON keys "msg" and "titulo".
 */
using Newtonsoft.Json;

namespace Symelix.NFP.Entity.Portable
{
    public class AlertaEntity
    {
        [JsonProperty("msg")]
        public string Mensagem { get; set; }

        [JsonProperty("titulo")]
        public string Titulo { get; set; }
    }
}
