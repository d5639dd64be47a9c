/*
 * Fetches, searches and caches philanthropic organizations through the remote API and the local
 * SQLite store. Each remote call first checks authentication and tries to authenticate once; if
 * that fails it returns false or null, except GetFavorites, which falls back to the cache.
 * GetFavorites prefers the current user's cached favorites, and after a successful download it
 * replaces that user's cached rows with the deduplicated server list. The cache helpers filter the
 * shared favorites table by the logged-in user's CPFCNPJ. The search methods build an optional
 * query string and wrap the deserialized list together with the response's pagination.
 */
using Newtonsoft.Json;
using Symelix.NFP.App.Base;
using Symelix.NFP.App.Contracts;
using Symelix.NFP.App.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace Symelix.NFP.App.Services
{
    public class PhilanthropicOrganizationService : BaseService, IPhilanthropicOrganizationService
    {
        /// <summary>
        /// Returns the cache unless force_update is set or the cache is empty. On 200 it returns
        /// the saved list, on 503 it returns the cache if that is non-empty, and otherwise it
        /// returns null, including on 404 after the cache is cleared and when the response is null.
        /// </summary>
        public async Task<List<EntidadeFilantropicaModel>> GetFavorites(CancellationToken token, bool force_update = false)
        {
            if (!force_update)
            {
                var cached_favorites = await GetFavoritesFromCache();

                // The null-safe count check lets both a null and an empty cache fall through to
                // the server request.
                if (cached_favorites?.Count > 0)
                    return cached_favorites;
            }

            if (!IsUserAuthenticated)
            {
                // Without a session the server is not called and the cache is returned as it is,
                // which can be an empty list.
                if (!await UserService.TryAuthenticate())
                    return await GetFavoritesFromCache();
            }

            var result = await ExecuteRequest($"/entidades/favoritas", null, HttpMethod.Get, null, token, "application/json", true);

            if (result != null)
            {
                if (result.StatusCode == HttpStatusCode.OK)
                {
                    var favorites = JsonConvert.DeserializeObject<List<EntidadeFilantropicaModel>>(result.Data);
                    // The old favorites are deleted only after the body has been parsed, so a
                    // deserialization error leaves the cache intact.
                    await ClearFavorites();

                    // Each item is stamped with the current user's CPFCNPJ because the cache
                    // helpers filter on that value; without it these rows would never be read
                    // back.
                    var current_user = new UserService().CurrentUser;

                    foreach (var item in favorites)
                    {
                        item.CPFCNPJUsuario = current_user.CPFCNPJ;
                        item.IsFavorite = true;
                    }

                    // Keyed by Codigo, so a later duplicate overwrites an earlier one; for
                    // example, codes 5, 7, 5 produce two rows, with the entity from the second 5
                    // kept.
                    Dictionary<int, EntidadeFilantropicaModel> entitieMap = new Dictionary<int, EntidadeFilantropicaModel>();

                    foreach (EntidadeFilantropicaModel entidadeFilantropica in favorites)
                    {
                        entitieMap[entidadeFilantropica.Codigo] = entidadeFilantropica;
                    }

                    EntidadeFilantropicaModel[] distinctList = entitieMap.Values.ToArray();

                    // SaveAll uses plain inserts, so it depends on this user's rows having been
                    // cleared above.
                    await LocalDataContext.Instance.SaveAll(distinctList);

                    return distinctList.ToList();
                }
                else if (result.StatusCode == HttpStatusCode.NotFound)
                {
                    // 404 is treated as having no favorites: the user's cache is emptied and null
                    // is returned.
                    await ClearFavorites();
                }
                else if (result.StatusCode == HttpStatusCode.ServiceUnavailable)
                {
                    // While the service is unavailable, the method falls back to the cache; an
                    // empty cache still ends in null.
                    var cached_favorites = await GetFavoritesFromCache();

                    if (cached_favorites?.Count > 0)
                        return cached_favorites;
                }
            }

            return null;
        }

        /// <summary>
        /// Reads the whole table, then filters in memory by the logged-in user's CPFCNPJ; with no
        /// user logged in the list is empty.
        /// </summary>
        public static async Task<List<EntidadeFilantropicaModel>> GetFavoritesFromCache()
        {
            // obtém o usuário logado
            var user = new UserService().CurrentUser;
            // filtra apenas os registros pelo CPFCNPJ do usuário, e retorna como lista
            return (await LocalDataContext.Instance.FavoritesEntities.ToListAsync()).Where(ef => user != null && ef.CPFCNPJUsuario == user.CPFCNPJ)?.ToList();
        }

        /// <summary>
        /// Deletes the logged-in user's favorite rows one at a time; when no user is logged in, the
        /// filter matches nothing and nothing is deleted.
        /// </summary>
        public static async Task ClearFavorites()
        {
            // obtém o usuário logado
            var user = new UserService().CurrentUser;
            // obtém apenas os registro relacionados ao usuário para limpar
            var entidades = (await LocalDataContext.Instance.FavoritesEntities.ToListAsync()).Where(ef => user != null && ef.CPFCNPJUsuario == user.CPFCNPJ);

            // remove todos os registros
            foreach (var item in entidades)
            {
                await LocalDataContext.Instance.Delete(item);
            }
        }

        /// <summary>
        /// True only when the server answers 201 Created. The local cache is not touched here, so
        /// the cached favorites change only when GetFavorites downloads them again.
        /// </summary>
        public async Task<bool> AddToFavorites(int id)
        {
            if (!IsUserAuthenticated)
            {
                if (!await UserService.TryAuthenticate())
                    return false;
            }

            // This call uses the overload without a cancellation token.
            var result = await ExecuteRequest($"/entidades/favoritas/{id}", null, HttpMethod.Post, null, "application/json", true);

            return result?.StatusCode == HttpStatusCode.Created;
        }

        public async Task<bool> RemoveFromFavorites(int id)
        {
            if (!IsUserAuthenticated)
            {
                if (!await UserService.TryAuthenticate())
                    return false;
            }


            var result = await ExecuteRequest($"/entidades/favoritas/{id}", null, HttpMethod.Delete, null, "application/json", true);

            // Success means 204 No Content; as with adding, the cached favorites are left
            // unchanged.
            return result?.StatusCode == HttpStatusCode.NoContent;
        }

        /// <summary>
        /// An empty area defaults to tipo=0; pagina and limite are sent only when they differ from
        /// the defaults 1 and 20.
        /// </summary>
        public async Task<EntidadeFilantropicaOutput> SearchByFilters(string municipio, string area, string razao_social, CancellationToken token, int pagina = 1, int limite = 20)
        {
            if (!IsUserAuthenticated)
            {
                if (!await UserService.TryAuthenticate())
                    return null;
            }

            // For example, municipio "Rio Claro", an empty area, a null razao_social, pagina 2 and
            // limite 20 give ?municipio=Rio%20Claro&tipo=0&pagina=2.
            List<string> querystring_params = new List<string>();
            string querystring = string.Empty;

            if (!string.IsNullOrWhiteSpace(municipio))
            {
                querystring_params.Add($"municipio={Uri.EscapeDataString(municipio)}");
            }

            if (!string.IsNullOrWhiteSpace(area))
            {
                querystring_params.Add($"tipo={area}");
            }
            else
            {
                // Because tipo is always added, the list is never empty and the query string is
                // always built.
                querystring_params.Add("tipo=0");
            }

            if (!string.IsNullOrWhiteSpace(razao_social))
            {
                querystring_params.Add($"razao={Uri.EscapeDataString(razao_social)}");
            }

            if (pagina > 1)
            {
                querystring_params.Add($"pagina={pagina}");
            }

            // A zero or negative limite is omitted in the same way as the default 20; for example,
            // limite 0 or -5 adds nothing.
            if (limite != 20 && limite > 0)
            {
                querystring_params.Add($"limite={limite}");
            }

            if (querystring_params.Count > 0)
                querystring = $"?{string.Join("&", querystring_params.ToArray())}";

            var result = await ExecuteRequest($"/entidades{querystring}", null, HttpMethod.Get, null, token, "application/json", true);

            // Any non-200 status or a null response gives null, the same value returned when
            // authentication fails.
            if (result?.StatusCode == HttpStatusCode.OK)
            {
                return new EntidadeFilantropicaOutput()
                {
                    List = JsonConvert.DeserializeObject<List<EntidadeFilantropicaModel>>(result.Data),
                    Pagination = result.Pagination
                };
            }

            return null;
        }

        /// <summary>
        /// Uses the same paging rules as SearchByFilters; with the default page and limit the URL
        /// is just /entidades/{cnpj} with no query string.
        /// </summary>
        public async Task<EntidadeFilantropicaOutput> SearchByCNPJ(string cnpj, CancellationToken token, int pagina = 1, int limite = 20)
        {
            if (!IsUserAuthenticated)
            {
                if (!await UserService.TryAuthenticate())
                    return null;
            }

            List<string> querystring_params = new List<string>();
            string querystring = string.Empty;

            if (pagina > 1)
            {
                querystring_params.Add($"pagina={pagina}");
            }

            if (limite != 20 && limite > 0)
            {
                querystring_params.Add($"limite={limite}");
            }

            if (querystring_params.Count > 0)
                querystring = $"?{string.Join("&", querystring_params.ToArray())}";

            var result = await ExecuteRequest($"/entidades/{cnpj}{querystring}", null, HttpMethod.Get, null, token, "application/json", true);

            if (result?.StatusCode == HttpStatusCode.OK)
            {
                return new EntidadeFilantropicaOutput()
                {
                    List = JsonConvert.DeserializeObject<List<EntidadeFilantropicaModel>>(result.Data),
                    Pagination = result.Pagination
                };
            }

            return null;
        }

        /// <summary>
        /// Keeps only one last-selected row: the table is dropped and re-created before the save,
        /// which also removes other users' entries, so GetLastSelectedOrganization finds a row only
        /// for the user who saved last.
        /// </summary>
        public async Task<bool> CacheLastSelectedOrganization(LastSelectedOrganizationModel organization)
        {
            if (organization is null)
            {
                return false;
            }

            await LocalDataContext.Instance.RecreateLastSelectedOrganizationTable();

            return await LocalDataContext.Instance.Save(organization);
        }

        public async Task<LastSelectedOrganizationModel> GetLastSelectedOrganization()
        {
            // FirstOrDefaultAsync returns null when no stored row carries this user's CPFCNPJ.
            string user_name = new UserService().CurrentUser?.CPFCNPJ;

            return await LocalDataContext.Instance.LastSelectedOrganization
                .Where(o => o.CPFCNPJUsuario == user_name)
                .FirstOrDefaultAsync();
        }
    }
}
