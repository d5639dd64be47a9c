/*
 * Holds one page of activity entries with its pagination info; the constructor creates both, so
 * neither starts null.
 */
using Symelix.NFP.App.Base;
using System.Collections.Generic;

namespace Symelix.NFP.App.Models
{
    public class ActivitiesOutput
    {
        public ActivitiesOutput()
        {
            List = new List<ActivityModel>();
            Pagination = new PaginationInfo();
        }

        public List<ActivityModel> List { get; set; }

        public PaginationInfo Pagination { get; set; }
    }
}
