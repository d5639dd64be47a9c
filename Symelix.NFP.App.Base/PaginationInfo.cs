/*
 * Holds paging metadata read by Json.NET from the page, limit and total_pages keys, while
 * TotalRecords maps by its own property name.
 */
using Newtonsoft.Json;

namespace Symelix.NFP.App.Base
{
    public class PaginationInfo
    {
        [JsonProperty("page")]
        public int CurrentPage { get; set; }
        public int TotalRecords { get; set; }
        [JsonProperty("limit")]
        public int Limit { get; set; }
        [JsonProperty("total_pages")]
        public int TotalPages { get; set; }
    }
}
