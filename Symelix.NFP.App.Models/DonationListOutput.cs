/*
 * Holds one page of donated receipts as CupomModel rows plus its pagination info; the constructor
 * sets both, so neither starts null.
 */
using Symelix.NFP.App.Base;
using System.Collections.Generic;

namespace Symelix.NFP.App.Models
{
    public class DonationListOutput
    {
        public DonationListOutput()
        {
            List = new List<CupomModel>();
            Pagination = new PaginationInfo();
        }

        public List<CupomModel> List { get; set; }

        public PaginationInfo Pagination { get; set; }
    }
}
