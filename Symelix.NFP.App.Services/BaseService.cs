using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Plugin.KeyChain;
using Symelix.NFP.App.Base;
using Symelix.NFP.App.Models;
using Symelix.NFP.Entity.Portable;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace Symelix.NFP.App.Services
{
    /// <summary>
    /// Implementação de métodos que são utilizados por todas as classes de dados.
    /// </summary>
    public abstract class BaseService : IServiceContract
    {
        /// <summary>
        /// Instância global do usuário logado.
        /// </summary>
        private static UserModel _currentUser;
        /// <summary>
        /// The backing field is static, so every service instance sees and changes the same
        /// logged-in user.
        /// </summary>
        public UserModel CurrentUser
        {
            get
            {
                // The user is read from the key chain entry "NFP" only while the static field is
                // null, so after ClearCurrenteUser the next read reloads it from the key chain if
                // the entry is still there.
                if (_currentUser == null)
                {
                    string user = CrossKeyChain.Current.GetKey("NFP");
                    if (!string.IsNullOrWhiteSpace(user))
                    {
                        _currentUser = JsonConvert.DeserializeObject<UserModel>(user);
                    }
                }
                return _currentUser;
            }
            protected set { _currentUser = value; }
        }

        /// <summary>
        /// Remove a instância global do usuário logado.
        /// </summary>
        protected void ClearCurrenteUser()
        {
            _currentUser = null;
        }

        /// <summary>
        /// Timeout global de requisições
        /// </summary>
        public const short TIME_OUT = 20;

        /// <summary>
        /// Cookie container global.
        /// </summary>
        private static CookieContainer _cookie_container = new CookieContainer();

        /// <summary>
        /// URL-base da API principal do NFP.
        /// </summary>
        public static string BaseUrl { get; set; } = "https://api.service.example/api";


        /// <summary>
        /// This resolves the platform implementation of IServiceContract; with no registration the
        /// network counts as unavailable and every request returns ServiceUnavailable.
        /// </summary>
        public bool IsNetworkAvailable => DependencyService.Get<IServiceContract>()?.IsNetworkAvailable ?? false;

        /// <summary>
        /// Indica se o usuário está autenticado.
        /// </summary>
        public static bool IsUserAuthenticated { get; internal set; }

        /// <summary>
        /// Retorna todos os cookies relacionados à url informada.
        /// </summary>
        /// <param name="uri">A url onde os cookies estão armazenados.</param>
        /// <returns></returns>
        public IEnumerable<Cookie> GetCookies(string uri)
        {
            // The given uri is appended to BaseUrl as is, so it has to start with "/" and BaseUrl
            // has to be an absolute URL or the Uri constructor throws.
            uri = $"{ BaseUrl }{ uri }";
            return _cookie_container.GetCookies(new Uri(uri)).Cast<Cookie>();
        }

        /// <summary>
        /// Define um Cookie em um determinado endereço.
        /// </summary>
        /// <param name="uri">O endereço do Cookie.</param>
        /// <param name="name">o Nome do Cookie.</param>
        /// <param name="value">O Valor do cookie.</param>
        public void SetCookie(string uri, string name, string value)
        {
            // A null or blank value is ignored, so this can never clear or blank out a cookie.
            if (!string.IsNullOrWhiteSpace(value))
            {
                uri = $"{ BaseUrl }{ uri }";
                _cookie_container.Add(new Uri(uri), new Cookie(name, value));
            }
        }

        /// <summary>
        /// Tratamento para realizar requisições para a API do NFP.
        /// </summary>
        /// <param name="uri">Endereço da requisição, sem a URL-Base da API.</param>
        /// <param name="data">Corpo da requisição. Pode ser nulo.</param>
        /// <param name="method">Método HTTP utilizado.</param>
        /// <param name="content_type">Tipo de informação a ser retornado pelo servidor.</param>
        /// <param name="headers">Headers adicionais a serem utilizados na requisição.</param>
        /// <param name="use_cookie">Indica se deve utilizar o Cookie da sessão atual.</param>
        /// <returns></returns>
        internal async Task<ServiceResponse> ExecuteRequest(
            string uri,
            string data,
            HttpMethod method,
            List<KeyValuePair<string, string>> headers = null,
            string content_type = @"application/json",
            bool use_cookie = true)
        {
            // Overload with no cancellation; it passes CancellationToken.None.
            return await ExecuteRequest(uri, data, method, headers, CancellationToken.None, content_type, use_cookie);
        }

        /// <summary>
        /// Tratamento para realizar requisições para a API do NFP.
        /// </summary>
        /// <param name="uri">Endereço da requisição, sem a URL-Base da API.</param>
        /// <param name="data">Corpo da requisição. Pode ser nulo.</param>
        /// <param name="method">Método HTTP utilizado.</param>
        /// <param name="content_type">Tipo de informação a ser retornado pelo servidor.</param>
        /// <param name="headers">Headers adicionais a serem utilizados na requisição.</param>
        /// <param name="use_cookie">Indica se deve utilizar o Cookie da sessão atual.</param>
        /// <returns></returns>
        internal async Task<ServiceResponse> ExecuteRequest(
            string uri,
            string data,
            HttpMethod method,
            List<KeyValuePair<string, string>> headers,
            CancellationToken token,
            string content_type = @"application/json",
            bool use_cookie = true)
        {
            // Network loss, a blank BaseUrl and send failures below all come back as
            // ServiceUnavailable with Success false, so callers cannot tell them apart.
            if (!IsNetworkAvailable || string.IsNullOrWhiteSpace(BaseUrl))
            {
                return new ServiceResponse()
                {
                    StatusCode = HttpStatusCode.ServiceUnavailable,
                    Success = false
                };
            }
            uri = $"{ BaseUrl }{ uri }";
            // When use_cookie is false this replaces the shared static container, so every later
            // request starts from the empty container too, not just this one.
            _cookie_container = use_cookie ? _cookie_container : new CookieContainer();

            // A new handler and client are built per request and disposed with it; only the cookie
            // container lives across calls.
            using (var handler = new HttpClientHandler() { CookieContainer = _cookie_container })
            {
                // Redirects are not followed, so a 3xx status reaches the caller as a plain
                // unsuccessful response.
                handler.AllowAutoRedirect = false;
                using (var httpClient = new HttpClient(handler))
                {
                    httpClient.Timeout = TimeSpan.FromSeconds(TIME_OUT);

                    using (var request = new HttpRequestMessage(method, uri))
                    {
                        request.Headers.Accept.Add(new MediaTypeWithQualityHeaderValue(content_type));
                        // The token header is added only when a user is loaded; it is derived from
                        // the user's CPFCNPJ.
                        if (CurrentUser != null)
                        {
                            request.Headers.Add("X-Token", DependencyService.Get<ITokenProvider>().GetToken(CurrentUser.CPFCNPJ));
                        }
                        // The "s" format gives a sortable UTC time with no zone suffix, for
                        // example 2020-01-31T14:05:09.
                        request.Headers.Add("X-AppTimestamp", DateTime.UtcNow.ToString("s"));
                        var mobile_info = GetMobileInfo();
                        if (mobile_info != null)
                        {
                            request.Headers.Add("X-Info", JsonConvert.SerializeObject(mobile_info));
                        }
                        if (headers != null)
                        {
                            foreach (var header in headers)
                            {
                                // Caller headers never override ones already set here, so a
                                // caller's X-Token is skipped once CurrentUser has produced one.
                                if (!request.Headers.Contains(header.Key))
                                {
                                    request.Headers.TryAddWithoutValidation(header.Key, header.Value);
                                }
                            }
                        }

                        // With a blank body no content is attached, so content_type is then sent
                        // only as the Accept header.
                        if (!string.IsNullOrWhiteSpace(data))
                        {
                            request.Content = new StringContent(data, Encoding.UTF8, content_type);
                        }

                        HttpResponseMessage response;
                        try
                        {
                            response = await httpClient.SendAsync(request, token);
                        }
                        catch (Exception)
                        {
                            return new ServiceResponse()
                            {
                                StatusCode = HttpStatusCode.ServiceUnavailable,
                                Success = false
                            };
                        }

                        var output = new ServiceResponse
                        {
                            StatusCode = response.StatusCode,
                            Success = response.IsSuccessStatusCode,
                            Data = await ReadResponseStream(response),
                            Headers = response.Headers
                        };
                        if (response?.Headers != null)
                        {
                            try
                            {
                                // Pagination is always set, even with no paging headers; its
                                // fields then stay at their defaults.
                                output.Pagination = new PaginationInfo();

                                if (response.Headers.Contains("X-Total-Count"))
                                {
                                    var total_count = response.Headers.GetValues("X-Total-Count");
                                    if (total_count != null)
                                    {
                                        int total_records = default(int);
                                        // An unparseable count leaves TotalRecords at zero.
                                        int.TryParse(total_count.FirstOrDefault(), out total_records);
                                        output.Pagination.TotalRecords = total_records;
                                    }
                                }

                                if (response.Headers.Contains("X-Pagination"))
                                {
                                    string pagination = response.Headers.GetValues("X-Pagination")?.FirstOrDefault();
                                    if (pagination != null)
                                    {
                                        // The X-Pagination header must be JSON with page,
                                        // total_pages and limit; a missing key or a non-number
                                        // throws, and the catch then leaves the fields set so far
                                        // in place.
                                        var root = JToken.Parse(pagination);
                                        output.Pagination.CurrentPage = int.Parse(root["page"].Value<string>());
                                        output.Pagination.TotalPages = int.Parse(root["total_pages"].Value<string>());
                                        output.Pagination.Limit = int.Parse(root["limit"].Value<string>());
                                    }
                                }
                            }
                            catch (Exception ex)
                            {
                                Logger.WriteException(ex, nameof(ExecuteRequest));
                            }
                        }
                        var media_type = response?.Content?.Headers.ContentType;
                        // Error bodies are parsed only for failed responses whose content type
                        // contains "json", and they must be a JSON array of ErrorMessageBody.
                        if (!response.IsSuccessStatusCode && media_type?.MediaType.Contains("json") == true)
                        {
                            try
                            {
                                output.Errors = JsonConvert.DeserializeObject<List<ErrorMessageBody>>(output.Data);
                            }
                            catch (Exception ex)
                            {
                                Logger.WriteException(ex, nameof(ExecuteRequest));
                            }
                        }
                        return output;
                    }
                }
            }
        }

        /// <summary>
        /// Get information about the mobile device.
        /// </summary>
        /// <returns>MobileInfoEntity or null.</returns>
        private MobileInfoEntity GetMobileInfo()
        {
            // Any failure from a platform service gives null, and the X-Info header is then left
            // out.
            try
            {
                var info = new MobileInfoEntity();
                var phoneProps = DependencyService.Get<IPhoneProperties>();
                var versionProps = DependencyService.Get<IVersionService>();

                info.PhoneIdentifier = phoneProps.GetID();
                info.Info = phoneProps.GetDetails();
                switch (Device.RuntimePlatform)
                {
                    case Device.iOS:
                        info.Platform = MobilePlatformEnum.iOS;
                        break;
                    case Device.Android:
                        info.Platform = MobilePlatformEnum.Android;
                        break;
                    default:
                        info.Platform = MobilePlatformEnum.Unknown;
                        break;
                }
                info.VersionCode = versionProps.VersionCode;
                info.VersionName = versionProps.VersionName;
                // Version and VersionName both carry the version name.
                info.Version = versionProps.VersionName;

                return info;
            }
            catch (Exception ex)
            {
                Logger.WriteException(ex, nameof(GetMobileInfo));
            }
            return null;
        }

        /// <summary>
        /// Define a BaseUrl-padrão baseada no CPFCNPJ do usuário.
        /// </summary>
        /// <returns></returns>
        public async Task SetBaseUrl()
        {
            // Without a logged-in user BaseUrl keeps its current value.
            if (CurrentUser == null)
            {
                return;
            }
            var headers = new List<KeyValuePair<string, string>>();
            KeyValuePair<string, string> xToken = new KeyValuePair<string, string>("X-Token", DependencyService.Get<ITokenProvider>().GetToken(CurrentUser.CPFCNPJ));
            headers.Add(xToken);
            // The request goes to the current BaseUrl, and on 200 the answer replaces it for every
            // later request in the process.
            var response = await ExecuteRequest($"/users/url?user={ CurrentUser.CPFCNPJ }", null, HttpMethod.Get, headers, "application/json", true);
            if (response?.StatusCode == HttpStatusCode.OK)
            {
                BaseUrl = JsonConvert.DeserializeObject<string>(response.Data);
            }
            else if (response?.StatusCode == HttpStatusCode.ServiceUnavailable)
            {
                throw new WebException("Não foi possível estabelecer uma conexão com o servidor.");
            }
        }

        /// <summary>
        /// Extrai o texto da resposta do servidor.
        /// </summary>
        /// <param name="response"></param>
        /// <returns>Texto contido na resposta.</returns>
        public static async Task<string> ReadResponseStream(HttpResponseMessage response)
        {
            if (response != null && response.Content != null)
            {
                return await response.Content.ReadAsStringAsync();
            }
            return string.Empty;
        }
    }
}
