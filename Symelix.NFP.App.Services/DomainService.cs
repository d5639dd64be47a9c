using Newtonsoft.Json;
using Symelix.NFP.App.Base;
using Symelix.NFP.App.Contracts;
using Symelix.NFP.App.Models;
using Symelix.NFP.Entity.Portable;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using xBrainLab.Security.Cryptography;

namespace Symelix.NFP.App.Services
{
    /// <summary>
    /// Serviços de domínios.
    /// </summary>
    public class DomainService : BaseService, IDomainService
    {
        /// <summary>
        /// Recupera a lista de bancos.
        /// </summary>
        /// <returns>List of BankModel</returns>
        public async Task<List<BankModel>> GetBanksAsync(bool force_update = false)
        {
            // A forced update skips the cache and downloads the list again.
            if (!force_update && LocalDataContext.Instance.Banks.CountAsync().Result > 0)
            {
                return await LocalDataContext.Instance.Banks.ToListAsync();
            }

            var response = await ExecuteRequest($"/dominios/bancos", null, HttpMethod.Get, null);
            if (response?.StatusCode == HttpStatusCode.OK)
            {
                var banks = JsonConvert.DeserializeObject<List<BancoEntity>>(response.Data);
                if (banks?.Count > 0)
                {
                    // The bank table is dropped only once the new list is in, so a failed
                    // download keeps the cached banks.
                    await LocalDataContext.Instance.RecreateBankTable();
                    await LocalDataContext.Instance.SaveAll(banks
                        .Select(l => new BankModel(l))
                        .ToArray());
                    return await LocalDataContext.Instance.Banks.ToListAsync();
                }
            }
            return await LocalDataContext.Instance.Banks.ToListAsync();
        }

        /// <summary>
        /// Indica se a lista de municípios está atualizada.
        /// </summary>
        /// <returns> true|false</returns>
        public async Task<bool> AreCitiesUpToDate()
        {
            // Offline or failed authentication counts as up to date so the cache is not rebuilt
            // when it cannot be refetched.
            if (!IsNetworkAvailable)
            {
                return true;
            }
            // Tenta authenthicar o usuário.
            if (!IsUserAuthenticated)
            {
                bool result = await UserService.TryAuthenticate();
                if (!result)
                {
                    return true;
                }
            }

            // Recupera a lista armazenada em cache e calcula o hash MD5.
            var json_cache = JsonConvert.SerializeObject(await LocalDataContext.Instance.City.ToListAsync());
            // The hash is taken over the UTF-16 bytes of the cached list's JSON, so it matches the
            // server only if the server hashes the same serialized text in the same encoding.
            var local_md5 = MD5.GetHashString(Encoding.Unicode.GetBytes(json_cache));

            // Recupera o hash MD5 do servidor para comparar.
            var response = await ExecuteRequest($"/dominios/municipios/md5", null, HttpMethod.Get, null);
            if (response?.StatusCode == HttpStatusCode.OK)
            {
                var server_md5 = JsonConvert.DeserializeObject<string>(response.Data);
                return local_md5.Equals(server_md5);
            }

            return true;
        }

        /// <summary>
        /// Recupera a lista de municípios pelo nome.
        /// </summary>
        /// <param name="name">Nome o município a ser buscado.</param>
        /// <returns>List of MunicipioModel</returns>
        public async Task<List<MunicipioModel>> GetCitiesByNameAsync(string name)
        {
            var cities = await LocalDataContext.Instance.City.ToListAsync();
            // A null list from the cache skips the reload and the method returns null.
            if (cities?.Count == 0)
            {
                await AddCitiesToCacheAsync();
                cities = await LocalDataContext.Instance.City.ToListAsync();
            }
            return cities?
                .Where(m => m.Nome?.ToLowerInvariant().Contains(name?.ToLowerInvariant()) ?? false)
                .ToList();
        }

        /// <summary>
        /// Popula a lista de municípios no cache.
        /// </summary>
        /// <param name="force_update">Indica se a lista deve ser recarregada mesmo que esteja atualizada.</param>
        public async Task AddCitiesToCacheAsync(bool force_update = false)
        {
            if (!await AreCitiesUpToDate() || force_update)
            {
                var response = await ExecuteRequest($"/dominios/municipios", null, HttpMethod.Get, null);
                if (response?.StatusCode == HttpStatusCode.OK)
                {
                    var cities = JsonConvert.DeserializeObject<List<MunicipioModel>>(response.Data);
                    if (cities?.Count > 0)
                    {
                        // The city table is dropped only once the new list is in, so a failed
                        // request keeps the cached cities.
                        await LocalDataContext.Instance.RecreateCityTable();
                        await LocalDataContext.Instance.SaveAll(cities.ToArray());
                    }
                }
            }
        }
    }
}
