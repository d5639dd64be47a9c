/*
 * Extends AtividadeEntity with a local status and message; a new instance starts as UNKNOWN with a
 * preset message about waiting for an internet connection.
 */
using Symelix.NFP.Entity.Portable;
using System;

namespace Symelix.NFP.App.Models
{
    public class ActivityModel : AtividadeEntity
    {
        public ActivityModel() : base()
        {
            this.Status = CupomStatusEnum.UNKNOWN;
            this.Mensagem = "Aguardando conexão com a internet.";
        }

        public CupomStatusEnum Status { get; set; }

        public String Mensagem { get; set; }
    }
}
