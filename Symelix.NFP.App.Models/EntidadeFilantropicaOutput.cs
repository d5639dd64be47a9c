/*
 * Holds one page of charitable entities with its pagination info; both are created up front, so
 * neither starts null.
 */
using Symelix.NFP.App.Base;
using System.Collections.Generic;

namespace Symelix.NFP.App.Models
{
    public class EntidadeFilantropicaOutput
    {
        public EntidadeFilantropicaOutput()
        {
            List = new List<EntidadeFilantropicaModel>();
            Pagination = new PaginationInfo();
        }

        public List<EntidadeFilantropicaModel> List { get; set; }

        public PaginationInfo Pagination { get; set; }
    }
}
