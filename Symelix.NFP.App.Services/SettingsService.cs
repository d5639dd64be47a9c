/*
 * Asks the remote service whether it reports itself online, first setting the base URL when it has
 * neither a /v1 nor a /v2 segment. Any exception, including one caused by a null response, yields
 * false.
 */
using Newtonsoft.Json;
using Symelix.NFP.App.Base;
using Symelix.NFP.App.Contracts;
using Symelix.NFP.App.Models;
using System;
using System.Net.Http;
using System.Threading.Tasks;

namespace Symelix.NFP.App.Services
{
    public class SettingsService : BaseService, ISettingsService
    {
        public async Task<bool> IsServiceOnline()
        {
            try
            {
                if (!BaseUrl.Contains("/v1") && !BaseUrl.Contains("/v2"))
                {
                    await SetBaseUrl();
                }

                var response = await ExecuteRequest($"/settings/online", null, HttpMethod.Get, null, "application/json", true);

                bool result = false;

                // The body must parse as true or false, ignoring case; any other text leaves
                // result false.
                bool.TryParse(response.Data, out result);

                return result;
            }
            catch (Exception)
            {
                return false;
            }
            
        }
    }
}
