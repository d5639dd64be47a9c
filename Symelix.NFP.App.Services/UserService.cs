/*
 * Signs users in to a remote API, keeps the signed-in user in the keychain and serves balance,
 * statement, transfer, permission and password calls for that user. A login first asks /users/url
 * which base address serves the user, then calls /users/login and takes the session token from the
 * FedAuth cookie of the reply. UpdateLogin stores the whole user model, password and token
 * included, under the "NFP" key and sets CurrentUser. AutoLogin replays the stored token as a
 * cookie and, on a non-OK reply, falls back to LoginAsync with the stored password. Balance and
 * statement calls run the static TryAuthenticate first when the session is not authenticated, and
 * a shared lock and flag let only one such attempt run at a time.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

using Newtonsoft.Json;

using Plugin.KeyChain;

using Symelix.NFP.App.Base;
using Symelix.NFP.App.Contracts;
using Symelix.NFP.App.Models;
using Symelix.NFP.Entity.Portable;

using Xamarin.Forms;

namespace Symelix.NFP.App.Services
{
    public class UserService : BaseService, IUserService
    {
        #region  Constructor

        public UserService() : base()
        {
        }
        #endregion

        #region Properties 

        /// <summary>
        /// returns a bool value indicating whether the user can be authenticated or not
        /// </summary>
        public bool CanAutoLogin
        {
            get
            {
                // Only checks that a stored user exists; it does not check the network or whether
                // the stored token is still accepted.
                return CurrentUser != null;
            }
        }

        /// <summary>
        /// returns a bool value indicating whether the user has restrictions or not
        /// </summary>
        public async Task<bool> IsRestricted()
        {
            // Offline counts as unrestricted, not as an error.
            if (!IsNetworkAvailable)
                return false;

            ServiceResponse response = await ExecuteRequest("/users/restrito", null, HttpMethod.Get, null, "application/json", true);

            if (response?.StatusCode == HttpStatusCode.OK)
            {
                // The body is a JSON boolean such as "true", read directly as the result.
                return (JsonConvert.DeserializeObject<bool>(response.Data));
            }
            else if (response?.StatusCode == HttpStatusCode.ServiceUnavailable)
            {
                // Only 503 is thrown; any other status, or no response, falls through to false.
                throw new WebException("Não foi possível estabelecer uma conexão com o servidor.");
            }

            return false;
        }

        /// <summary>
        /// Static, so it is shared by every instance; TryAuthenticate changes it only inside
        /// _auth_lock and clears it only from the call that set it.
        /// </summary>
        private static bool _trying_authentication = false;
        private static object _auth_lock = new object();

        /// <summary>
        /// Gets/Sets if the user wants to use bio ou not
        /// </summary>
        /// <value><c>true</c> if use biometrics; otherwise, <c>false</c>.</value>
        public bool UseBiometrics
        {
            get
            {
                bool value;
                // A missing key or text that is not a boolean makes TryParse fail and leaves value
                // false, so biometrics are off until set.
                bool.TryParse(CrossKeyChain.Current.GetKey("NFPBiometrics"), out value);
                return value;
            }
            set
            {
                // bool.ToString writes "True" or "False", which the getter's TryParse reads back.
                CrossKeyChain.Current.SetKey("NFPBiometrics", value.ToString());
            }
        }

        #endregion

        #region Authentication methods
        /// <summary>
        /// Authenticates user on the "rastra" system.
        /// </summary>
        /// <returns>The async.</returns>
        /// <param name="user_name">User name.</param>
        /// <param name="password">Password.</param>        
        public async Task<UserModel> LoginAsync(string user_name, string password, bool auto_login = false)
        {
            // Offline returns null before the local tables are touched or any request is made.
            if (!IsNetworkAvailable)
                return null;
            await LocalDataContext.Instance.CreateTables();
            List<KeyValuePair<string, string>> headers = new List<KeyValuePair<string, string>>();
            // The X-Token value comes from the platform's ITokenProvider, keyed by the user name.
            KeyValuePair<string, string> token_header = new KeyValuePair<string, string>("X-Token", DependencyService.Get<ITokenProvider>().GetToken(user_name));
            headers.Add(token_header);

            // On OK the returned address replaces BaseService.BaseUrl, so the login request below
            // goes to the server serving this user; other non-503 statuses keep the current
            // BaseUrl.
            ServiceResponse login_url = await ExecuteRequest("/users/url?user=" + user_name, null, HttpMethod.Get, headers, "application/json", true);

            if (login_url?.StatusCode == HttpStatusCode.OK)
            {
                BaseService.BaseUrl = JsonConvert.DeserializeObject<string>(login_url.Data);
            }
            else if (login_url?.StatusCode == HttpStatusCode.ServiceUnavailable)
            {
                throw new WebException("Não foi possível estabelecer uma conexão com o servidor.");
            }
    

            string token = null;
            ServiceResponse response = null;
            UserModel output = null;

            List<KeyValuePair<string, string>> authentication_headers = new List<KeyValuePair<string, string>>();
            // The user name is trimmed but the password is sent as typed, e.g. "WRAP
            // wrap_username=123, wrap_password=abc".
            authentication_headers.Add(new KeyValuePair<string, string>("Authorization", string.Format("WRAP wrap_username={0}, wrap_password={1}", user_name.Trim(), password)));
            authentication_headers.Add(new KeyValuePair<string, string>("X-Token", DependencyService.Get<ITokenProvider>().GetToken(user_name)));
            response = await ExecuteRequest("/users/login", null, HttpMethod.Get, authentication_headers, "application/json", false);

            // A 503 is thrown before any cookie is read.
            if (response?.StatusCode == HttpStatusCode.ServiceUnavailable)
            {
                throw new WebException("Não foi possível estabelecer uma conexão com o servidor.");
            }

            // The session token is the value of the FedAuth cookie set for the login path; with
            // several such cookies the last wins, and with none the token stays null.
            foreach (var item in GetCookies("/users/login"))
            {
                if (item.Name.Equals("FedAuth"))
                {
                    token = item.Value;
                }
            }
            if (response != null)
            {
                if (response.StatusCode == HttpStatusCode.OK)
                {
                    // A body of "null" deserializes to null, which skips the block below and
                    // returns null.
                    output = JsonConvert.DeserializeObject<UserModel>(response.Data);

                    if (output is object)
                    {
                        try
                        {
                            // The password is kept on the model so AutoLogin can replay a full
                            // login later.
                            output.Password = password;
                            output.Token = token;
                            output.LastLogin = DateTime.Now;

                            // Only a login where the password was typed sets LastPasswordLogin;
                            // with auto_login it keeps the value read from the reply.
                            if (!auto_login)
                                output.LastPasswordLogin = DateTime.Now;

                            // A failure to store the user is only logged; the login below still
                            // counts as authenticated.
                            UpdateLogin(output);
                        }
                        catch (Exception ex)
                        {
                            Logger.WriteException(ex, "LoginAsync");
                        }
                        output.IsAuthenticated = true;
                        IsUserAuthenticated = true;
                    }
                }
                else if (response?.StatusCode == HttpStatusCode.Forbidden)
                {
                    // The server's user messages are joined with CRLF; with no errors the
                    // exception message is empty.
                    List<string> msgs = new List<string>();
                    if (response.Errors?.Count > 0)
                    {
                        foreach (var item in response.Errors)
                        {
                            msgs.Add(item.userMessage);
                        }
                    }

                    throw new UnauthorizedAccessException(string.Join("\r\n", msgs));
                }
                else if (response?.StatusCode == HttpStatusCode.Found)
                {
                    // A 302 is raised as a WebException with status Success, which lets callers
                    // tell it apart from the 503 connection failure.
                    List<string> msgs = new List<string>();
                    if (response.Errors?.Count > 0)
                    {
                        foreach (var item in response.Errors)
                        {
                            msgs.Add(item.userMessage);
                        }
                    }

                    throw new WebException(string.Join("\r\n", msgs), WebExceptionStatus.Success);
                }
            }

            // Any other status, or no response, returns null without throwing.
            return output;
        }

        /// <summary>
        /// Updates user information locally.
        /// </summary>
        /// <param name="output">Output.</param>
        private void UpdateLogin(UserModel output)
        {
            // The whole model, including password and token, is serialized under "NFP" and then
            // made the current user.
            CrossKeyChain.Current.SetKey("NFP", JsonConvert.SerializeObject(output));
            CurrentUser = output;
        }

        /// <summary>
        /// Authenticates user on the "rastra" system, using his user name and password which are already saved locally.
        /// </summary>
        /// <returns>The login.</returns>
        public async Task<UserModel> AutoLogin(bool from_bio = false)
        {
            UserModel output = CurrentUser;

            if (output is null)
                return null;

            // Both flags are cleared first, so every early return below reports an unauthenticated
            // user.
            output.IsAuthenticated = false;
            IsUserAuthenticated = false;

            // Offline returns the stored user instead of null, so callers can tell "no stored
            // user" (null) from "offline" (IsAuthenticated false).
            if (!IsNetworkAvailable)
                return output;

            // The URL lookup here uses the stored CPFCNPJ and sends no X-Token header.
            ServiceResponse response = await ExecuteRequest("/users/url?user=" + output.CPFCNPJ, null, HttpMethod.Get, null, "application/json", true);

            if (response?.StatusCode == HttpStatusCode.OK)
            {
                BaseUrl = JsonConvert.DeserializeObject<string>(response.Data);
            }
            else if (response?.StatusCode == HttpStatusCode.ServiceUnavailable)
            {
                throw new WebException("Não foi possível estabelecer uma conexão com o servidor.");
            }

            // The stored token is set as the FedAuth cookie at the root path so the login request
            // below is authenticated by it alone, without credentials.
            SetCookie("/", "FedAuth", output.Token);

            ServiceResponse login_response = await this.ExecuteRequest("/users/login", null, HttpMethod.Get, null, "application/json", true);

            if (login_response?.StatusCode == HttpStatusCode.ServiceUnavailable)
            {
                throw new WebException("Não foi possível estabelecer uma conexão com o servidor.");
            }

            if (login_response != null)
            {
                if (login_response.StatusCode == HttpStatusCode.OK)
                {
                    // The renewed FedAuth cookie replaces the stored token; if none is found the
                    // token becomes an empty string.
                    IEnumerable<Cookie> cookies = GetCookies("/users/login");
                    string cookie = string.Empty;
                    foreach (var item in cookies)
                    {
                        if (item.Name.Equals("FedAuth"))
                        {
                            cookie = item.Value;
                        }
                    }

                    // Only Permissoes and Alertas are taken from the reply; the rest of the stored
                    // profile, password included, is kept.
                    UserModel user_info = JsonConvert.DeserializeObject<UserModel>(login_response.Data);

                    output.Token = cookie;
                    output.LastLogin = DateTime.Now;
                    output.Permissoes = user_info.Permissoes;

                    // A biometric unlock is recorded as a password login.
                    if (from_bio)
                        output.LastPasswordLogin = DateTime.Now;
                    output.Alertas = user_info.Alertas;

                    try
                    {
                        this.UpdateLogin(output);
                    }
                    catch (Exception ex)
                    {
                        Logger.WriteException(ex, "AutoLogin");
                    }
                    output.IsAuthenticated = true;
                    IsUserAuthenticated = true;
                }
                else
                {
                    // Any non-OK reply falls back to a full login with the stored credentials; if
                    // that returns null, the stored user is returned unauthenticated, and a 403
                    // there surfaces as UnauthorizedAccessException.
                    UserModel autologin = await LoginAsync(CurrentUser.CPFCNPJ, CurrentUser.Password, true);
                    if (autologin != null)
                        return autologin;
                }
            }

            return output;
        }
        #endregion

        #region Profile
        /// <summary>
        /// Gets the specific permission of each user.
        /// </summary>
        /// <returns>The permission.</returns>
        /// <param name="permission">Permission.</param>
        public async Task<AutorizacaoEntity> GetPermission(AutorizacaoEnum permission)
        {
            try
            {
                // The enum value is formatted into the path by name, e.g. "/users/permissoes/"
                // followed by the member name.
                ServiceResponse response = await ExecuteRequest($"/users/permissoes/{permission}", null, HttpMethod.Get, null, "application/json", true);

                AutorizacaoEntity output = null;

                if (response?.StatusCode == HttpStatusCode.OK)
                {
                    output = JsonConvert.DeserializeObject<AutorizacaoEntity>(response.Data);
                    // The permission is added only when no entry with the same Codigo exists, so
                    // repeated calls do not duplicate it.
                    if (output is object) 
                        if (CurrentUser.Permissoes.Find((i) => i.Codigo == output.Codigo) == null)
                            CurrentUser.Permissoes.Add(output);

                    // The user is stored again on every OK reply, even when nothing was added.
                    UpdateLogin(CurrentUser);
                }
                else if (response?.StatusCode == HttpStatusCode.ServiceUnavailable)
                {
                    throw new WebException("Não foi possível estabelecer uma conexão com o servidor.");
                }

                return output;
            }
            catch (WebException)
            {
                // Connection failures reach the caller; any other error is logged and gives null.
                throw;
            }
            catch (Exception ex)
            {
                Logger.WriteException(ex, "GetPermission");
            }

            return null;
        }

        #endregion

        /// <summary>
        /// Logoff this instance.
        /// </summary>
        public void Logoff()
        {
            // Deleting both keys leaves no stored user or biometrics choice, so UseBiometrics
            // reads false afterwards.
            CrossKeyChain.Current.DeleteKey("NFP");
            CrossKeyChain.Current.DeleteKey("NFPBiometrics");
            ClearCurrenteUser();
            
            // É necessário recriar as tabelas para otimizar o espaço de armazenamento banco de dados SQLite.
            Task.Run(async () => {
                // Wait blocks the caller until all tables are recreated; the lambda logs its own
                // errors, so Wait itself does not throw for them.
                try {
                    // The tables are recreated in this order; an exception skips every table after
                    // the failing one.
                    await LocalDataContext.Instance.RecreateReceiptTable();
                    await LocalDataContext.Instance.RecreateBankTable();
                    await LocalDataContext.Instance.RecreateCityTable();
                    await LocalDataContext.Instance.RecreateFavoritesTable();
                    await LocalDataContext.Instance.RecreateLastDonationTable();
                    await LocalDataContext.Instance.RecreateLastSelectedOrganizationTable();
                } catch (Exception ex) {
                    Logger.WriteException(ex, "Logoff");
                }            
            }).Wait();            
        }

        /// <summary>
        /// returns the user's balance
        /// </summary>
        public async Task<decimal?> GetBalance(CancellationToken token)
        {
            // When another authentication attempt is already running, TryAuthenticate returns
            // false at once and this returns null.
            if (!IsUserAuthenticated)
            {
                var authenticated = await TryAuthenticate();
                if (!authenticated)
                    return null;
            }

            // This overload passes the cancellation token through to the request.
            ServiceResponse response = await ExecuteRequest("/users/saldo", null, HttpMethod.Get, null, token, "application/json", true);

            if (response != null)
            {
                if (response.StatusCode == HttpStatusCode.OK)
                {
                    decimal value = 0;
                    // Parsing with the en-US number format reads "1234.56" with a decimal point
                    // whatever the device culture; a body that fails to parse gives 0, not null.
                    decimal.TryParse(response.Data, System.Globalization.NumberStyles.Any, new CultureInfo("en-US").NumberFormat, out value);
                    return value;
                }
            }

            // Every non-OK status, 503 included, gives null here without throwing.
            return null;
        }

        /// <summary>
        /// Gets the last X transactions
        /// </summary>
        /// <returns>The last transactions async.</returns>
        /// <param name="number_of_transactions">Number of transactions.</param>
        public async Task<List<MovimentacaoEntity>> GetLastTransactionsAsync(CancellationToken token, int number_of_transactions = 5)
        {
            if (!IsUserAuthenticated)
            {
                var authenticated = await TryAuthenticate();
                if (!authenticated)
                    return null;
            }

            // The count goes into the path, e.g. the default gives "/users/extrato/ultimas/5".
            ServiceResponse response = await ExecuteRequest($"/users/extrato/ultimas/{number_of_transactions}", null, HttpMethod.Get, null, token, "application/json", true);

            // A cancellation seen after the request gives null even when the reply was OK.
            if (token.IsCancellationRequested)
                return null;

            if (response?.StatusCode == HttpStatusCode.OK)
            {
                return JsonConvert.DeserializeObject<List<MovimentacaoEntity>> (response.Data);
            }
            else if (response?.StatusCode == HttpStatusCode.ServiceUnavailable)
            {
                throw new WebException("Não foi possível estabelecer uma conexão com o servidor.");
            }

            return null;
        }

        /// <summary>
        /// Makes the transfer.
        /// </summary>
        /// <returns>The async.</returns>
        /// <param name="transfer">Transfer.</param>
        /// <exception cref="System.InvalidOperationException"></exception>         
        public async Task<bool> TransferAsync(TransferenciaEntity transfer)
        {
            // No authentication check is made here, unlike the balance and statement calls.
            string data = JsonConvert.SerializeObject(transfer);

            ServiceResponse response = await this.ExecuteRequest("/users/transferencia", data, HttpMethod.Post, null, "application/json", true);

            // A 400 or 403 throws only when the reply carries an error message; without one it
            // falls through and returns false.
            if (response?.StatusCode == HttpStatusCode.BadRequest || response?.StatusCode == HttpStatusCode.Forbidden)
            {
                var message = response.Errors?.FirstOrDefault();
                if (message != null)
                {
                    throw new InvalidOperationException(message.userMessage);
                }
            }
            else if (response?.StatusCode == HttpStatusCode.ServiceUnavailable)
            {
                throw new WebException("Não foi possível estabelecer uma conexão com o servidor.");
            }

            // Only 201 Created counts as a completed transfer.
            return response?.StatusCode == HttpStatusCode.Created;
        }

        /// <summary>
        /// Tries the authenticate.
        /// </summary>
        /// <returns>The authenticate.</returns>
        public static async Task<bool> TryAuthenticate()
        {
            // Records whether this call set the flag, so only that call clears it in finally.
            bool started = false;
            try
            {
                // The lock covers only the check-and-set, because an await cannot sit inside a
                // lock block.
                lock (_auth_lock)
                {
                    // A concurrent caller does not wait for the running attempt and gets false
                    // immediately.
                    if (_trying_authentication)
                        return false;
                    else
                        _trying_authentication = started = true;
                }
                // A fresh instance runs AutoLogin; null (no stored user) or an unauthenticated
                // result both give false.
                return (await new UserService().AutoLogin())?.IsAuthenticated ?? false;
            }
            catch (WebException)
            {
                // Connection failures from AutoLogin reach the caller; other errors are logged and
                // reported as false.
                throw;
            }
            catch (Exception ex)
            {
                Logger.WriteException(ex, "TryAuthenticate");
                return false;
            }
            finally
            {
                // Only the caller that started the authentication ends it.
                if (started)
                    _trying_authentication = false;
            }
        }

        /// <summary>
        /// Remove the alerts from the user after the user have read them.
        /// </summary>
        public void RemoveAlerts()
        {
            try
            {
                UserModel user = CurrentUser;

                if (user != null)
                {
                    // The alerts are emptied and dropped from the model, then the change is stored
                    // so they stay removed on the next start.
                    user.Alertas?.Clear();
                    user.Alertas = null;

                    UpdateLogin(user);
                }
            }
            catch (Exception ex)
            {
                Logger.WriteException(ex, "RemoveAlerts");
            }
        }

        /// <summary>
        /// Get the default transfer info from api.
        /// </summary>
        /// <returns>The default transfer info.</returns>
        public async Task<TransferenciaEntity> GetDefaultTransferInfo()
        {
            // Reads the last transfer made; a 400 with a message throws, and any other status, 503
            // included, gives null.
            ServiceResponse response = await ExecuteRequest("/users/transferencia/ultima", null, HttpMethod.Get, null, "application/json", true);

            if (response?.StatusCode == HttpStatusCode.OK)
            {
                return JsonConvert.DeserializeObject<TransferenciaEntity>(response.Data);
            }
            else if (response?.StatusCode == HttpStatusCode.BadRequest)
            {
                var message = response.Errors?.FirstOrDefault();
                if (message != null)
                {
                    throw new InvalidOperationException(message.userMessage);
                }
            }

            return null;
        }

        /// <summary>
        /// Updates the password.
        /// </summary>
        /// <returns>True if the password is valid and was updated.</returns>
        /// <param name="user">The CPF_CNPJ of the user.</param>
        /// <param name="password">Object representing the login (CPF_CNPJ), actual password and the new password</param>
        public async Task<bool> UpdatePassword(string user, SenhaUsuarioEntity password)
        {
            List<KeyValuePair<string, string>> headers = new List<KeyValuePair<string, string>>();
            // The request is authenticated with the current password in the same WRAP form as
            // LoginAsync.
            headers.Add(new KeyValuePair<string, string>("Authorization", string.Format("WRAP wrap_username={0}, wrap_password={1}", user.Trim(), password.Atual)));
            headers.Add(new KeyValuePair<string, string>("X-Token", DependencyService.Get<ITokenProvider>().GetToken(user)));

            string data = JsonConvert.SerializeObject(password);
            // The whole entity, holding both the current and the new password, is sent as the JSON
            // body.
            ServiceResponse response = await ExecuteRequest("/users/password", data, HttpMethod.Put, headers, "application/json", false);

            // A 400 throws only when it carries an error message; otherwise the status decides the
            // result below.
            if (response?.StatusCode == HttpStatusCode.BadRequest)
            {
                var message = response.Errors?.FirstOrDefault();
                if (message != null)
                {
                    throw new InvalidOperationException(message.userMessage);
                }
            }

            // A change asked for at login has no stored user yet; the login that follows stores it.
            if (response?.Success == true && CurrentUser != null)
            {
                // Keep password updated 
                CurrentUser.Password = password.Nova;
                // Storing the new password keeps the AutoLogin fallback to LoginAsync working.
                UpdateLogin(CurrentUser);
            }
            // Only 204 No Content counts as a completed change.
            return response?.StatusCode == HttpStatusCode.NoContent;
        }
    }
}
