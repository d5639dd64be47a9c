/*
 * One spending summary row: a month as a DateTime, a sector, a decimal total and a percentage.
 * Nothing here computes the percentage from the total.
 */
using System;
using Newtonsoft.Json;

namespace Symelix.NFP.Entity.Portable
{
    public class ResumoGastoEntity
    {
        [JsonProperty("mes")]
        public DateTime Mes { get; set; }

        [JsonProperty("setor")]
        public RamoAtividadeEnum Setor { get; set; }

        [JsonProperty("total")]
        public decimal Total { get; set; }

        [JsonProperty("perc")]
        public decimal Percentual { get; set; }
    }    

}
