/*
 * Carries the outcome of one HTTP call, which the services read after ExecuteRequest: the status,
 * the raw body text in Data, the headers, the parsed error list and the pagination. The
 * constructor starts it as unsuccessful, with both codes at zero.
 */
using Newtonsoft.Json;
using Symelix.NFP.App.Base;
using Symelix.NFP.App.Models;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using Xamarin.Forms;

namespace Symelix.NFP.App.Services
{
    internal class ServiceResponse
    {
        public ServiceResponse()
        {
            Success = false;
            Code = 0;
            StatusCode = 0;
        }

        public int Code { get; set; }

        public string Message { get; set; }

        public bool Success { get; set; }

        public HttpStatusCode StatusCode { get; set; }

        /// <summary>
        /// The raw body text; callers deserialize it themselves with JsonConvert.
        /// </summary>
        public string Data { get; set; }

        public HttpResponseHeaders Headers { get; set; }

        public List<ErrorMessageBody> Errors { get; set; }

        public PaginationInfo Pagination { get; set; }
    }
}
