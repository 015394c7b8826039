/*
 * Wraps the SDS REST endpoints in static methods that keep the login state in static fields shared
 * across calls. A login fills either a session token (password login) or an OAuth token (browser
 * authorization-code flow with a local redirect listener). CreateClient then attaches whichever
 * token is present as a header on later requests. Most endpoint methods have one shape: with a
 * null callback they block and return the parsed JSON response; with a callback they start an
 * asynchronous WebClient call, return null, and pass the response object or an ApiException to
 * callback.RequestCompleted. HTTP failures go through CheckErrorResponse, and a 401 status
 * triggers RefreshOAuthToken followed by a repeat of the same call, while currentConnectionStatus
 * records whether the last login or account fetch succeeded.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using SdsApi.Model;
using SdsApi.Model.Request;
using SdsApi.Model.Response;
using SdsApi.Model.Response.Exception;
using SdsApi.Properties;
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Text;
using System.Timers;
using System.Web;

namespace SdsApi
{
    /// <summary>
    /// All members are static, so the tokens, user info, cached agent and status form one login
    /// context per AppDomain. That context is shared by every caller and by the asynchronous
    /// completion handlers.
    /// </summary>
    public class ApiCallManager
    {
        /// <summary>
        /// Session token from the password login. When set, CreateClient sends it as
        /// X-Sds-Auth-Token and ignores any OAuth token. It is cleared by both PostAuthLogin
        /// overloads, RequestOAuthToken, InvalidateAuthToken and the session branch of
        /// PostUserLogout.
        /// </summary>
        private static ResponsePostAuthLogin currentSdsAuthToken;
        /// <summary>
        /// OAuth token used for the Authorization header when no session token is set. Its
        /// RefreshToken feeds every 401 retry in this class. It is public, so outside code can read
        /// or replace it, as SetOAuthToken also does.
        /// </summary>
        public static ResponsePostOAuthToken currentOAuthToken;
        /// <summary>
        /// Account of the logged-in user, filled by GetUserAccount and cleared by the login methods
        /// and PostUserLogout. It stays null until an account fetch succeeds.
        /// </summary>
        public static ResponseGetUserAccount currentUserInfo;

        /// <summary>
        /// User-Agent text built by the first CreateClient call and reused afterwards, including by
        /// PostNodesFilesUploadsUploadId_Client. It stays null until CreateClient has run once.
        /// </summary>
        private static string agent;
        /// <summary>
        /// Builds a WebClient for one SDS call with UTF-8 text, the system proxy with the process's
        /// network credentials and the cached User-Agent. On request it also adds an auth header
        /// and a JSON content type. Callers own the client and dispose it through using. With
        /// authToken true and no token stored, it throws the missing-token ApiException, which
        /// GetConfigSettings turns into a null result.
        /// </summary>
        private static WebClient CreateClient(bool authToken, bool forceContentTypeJson, String brandingID, String version)
        {
            // Only the first call sets the agent, so the version and brandingID passed by later
            // calls are ignored for the rest of the process.
            if (agent == null || agent.Length == 0)
            {
                // The parts are pipe-separated. For version 2.1 and branding ID b7 the header
                // reads OAI|2.1|<OS version text>|b7|-.
                agent = String.Format("OAI|{0}|{1}|{2}|-", version, Environment.OSVersion.ToString(), brandingID);
            }

            // ServicePointManager is process-wide, so this line sets the allowed TLS versions for
            // all later connections in the process, not only for this client.
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;

            // UseDefaultCredentials makes the client answer server authentication challenges with
            // the credentials of the current Windows user.
            WebClient client = new WebClient
            {
                Encoding = Encoding.UTF8,
                UseDefaultCredentials = true,
            };
            // The proxy is read from the system settings on each call, so a changed proxy
            // configuration applies from the next request on.
            var proxy = WebRequest.GetSystemWebProxy();
            proxy.Credentials = CredentialCache.DefaultNetworkCredentials;
            client.Proxy = proxy;
            client.Headers.Add("User-Agent", agent);

            if (authToken)
            {
                // With neither token present, the status flips to NotLoggedIn before the throw.
                // Anyone reading currentConnectionStatus therefore sees the logged-out state even
                // if the caller swallows the exception.
                if(currentSdsAuthToken == null && currentOAuthToken == null)
                {
                    currentConnectionStatus = ApiConnectionStatus.NotLoggedIn;
                    throw new ApiException(Strings.ApiException_MissingAuthToken);
                }
                    
                // The session token wins when both are set. Otherwise the header value is
                // TokenType, a space and AccessToken; token type Bearer and access token abc give
                // "Bearer abc".
                if(currentSdsAuthToken == null)
                    client.Headers.Add("Authorization", currentOAuthToken.TokenType + " " + currentOAuthToken.AccessToken);
                else
                    client.Headers.Add("X-Sds-Auth-Token", currentSdsAuthToken.Token);
            }
            // Only calls that send a JSON body pass true. The OAuth token calls pass false and add
            // their own form-encoded Content-Type instead.
            if (forceContentTypeJson)
            {
                client.Headers.Add("Content-Type", "application/json");
            }
            return client;
        }

        /// <summary>
        /// Handle WebExecption and create more comprehensable Error description.
        /// </summary>
        /// <param name="error">The error.</param>
        /// <returns>Error message with description of http status code and description of api error.</returns>
        private static ApiException CheckErrorResponse<T>(WebException error, bool isRefreshTokenCall = false) where T : ApiException, new()
        {
            // This branch covers cases with no HTTP response at all, such as name resolution,
            // timeouts, TLS or refused connections. These cases are always thrown, never returned,
            // so callers reach their own status checks only for real server answers.
            if (error.Response == null)
            {
                // Unreachable hosts and dropped connections also reset the connection status to
                // NotLoggedIn.
                if (error.Status == WebExceptionStatus.ConnectFailure || error.Status == WebExceptionStatus.ConnectionClosed)
                {
                    currentConnectionStatus = ApiConnectionStatus.NotLoggedIn;
                    ApiException e = new ApiException(Strings.ApiExceptionConnectionFailure);
                    // The thrown exception carries 404 as StatusCode although no server answered.
                    // Callers that test for 401 therefore pass it on unchanged.
                    e.StatusCode = (int)HttpStatusCode.NotFound;
                    throw e;
                }
                    

                // Looks up a localized message named after the status. WebExceptionStatus.Timeout
                // gives the resource key ApiException_Timeout, and ResourceManager.GetString
                // returns null when no such key exists.
                String exception = Strings.ResourceManager.GetString("ApiException_" + error.Status.ToString());

                if (exception == null)
                {
                    // For a status without its own resource, the generic message gets the status
                    // name as its first argument and an empty string as its second.
                    throw new ApiException(String.Format(Strings.ApiException_StatusUnknown, error.Status.ToString(), ""));
                }
                else
                {
                    throw new ApiException(exception);
                }
            }
            // The code stays -1 when the WebException carries a response but is not a protocol
            // error. The unparsable-body message then ends in [-1].
            int statuscode = -1;

            if (error.Status == WebExceptionStatus.ProtocolError)
            {
                // For a ProtocolError the response is an HttpWebResponse, and its status, such as
                // 401 or 500, becomes statuscode.
                HttpWebResponse response = error.Response as HttpWebResponse;
                statuscode = (int)response.StatusCode;

                // A 901 status is thrown at once with its own message and StatusCode 901, before
                // the response body is read.
                if(statuscode == 901)
                    throw new ApiException(String.Format(Strings.ApiException_AVScanner_901, statuscode)) { StatusCode = statuscode };
            }

            try
            {
                String content = null;
                // The body is read in full before deserializing, and the using closes the response
                // stream afterwards.
                using (StreamReader reader = new StreamReader(error.Response.GetResponseStream()))
                {
                    content = reader.ReadToEnd();
                }

                // Only a refresh call that gets 401 drops both tokens and sets NotLoggedIn. The
                // next authenticated CreateClient then throws the missing-token exception instead
                // of sending a token the server has already rejected.
                if (statuscode == (int)HttpStatusCode.Unauthorized && isRefreshTokenCall)
                {
                    InvalidateAuthToken();
                }
                // The body is mapped onto the endpoint-specific type T with Json.NET defaults, not
                // jsonConvertSettings. The HTTP status is not copied onto the result here, so
                // StatusCode holds whatever the JSON body supplies, and the callers' 401 checks
                // read that value.
                ApiException apiEx = JsonConvert.DeserializeObject<T>(content);
                return apiEx;
            }
            catch (Exception)
            {
                // Any failure while reading or parsing the body ends here, including a non-JSON
                // error page. The HTTP status is kept: an HTML page with status 502 yields "Cannot
                // parse the error message of the api. [502]" with StatusCode 502.
                return new ApiException("Cannot parse the error message of the api. [" + statuscode + "]") { StatusCode = statuscode };
            }
        }

        /// <summary>
        /// Forgets both tokens and marks the user logged out, while currentUserInfo is left as it
        /// is. Called only for a 401 on a refresh call.
        /// </summary>
        private static void InvalidateAuthToken()
        {
            currentSdsAuthToken = null;
            currentOAuthToken = null;
            currentConnectionStatus = ApiConnectionStatus.NotLoggedIn;
        }

             
        /// <summary>
        /// Settings shared by the success-path deserializations. Dates are converted to local time,
        /// and the resolver ignores the ISerializable interface, so such types are mapped property
        /// by property like ordinary objects.
        /// </summary>
        private static JsonSerializerSettings jsonConvertSettings = new JsonSerializerSettings()
        {
             DateTimeZoneHandling = DateTimeZoneHandling.Local,
             ContractResolver = new DefaultContractResolver()
             {
                 IgnoreSerializableInterface = true
             }
        };

        /// <summary>
        /// Exchanges an authorization code for tokens at the token endpoint, authenticating the
        /// client with HTTP Basic. It returns the parsed token without storing it; PostAuthLogin
        /// assigns the result to currentOAuthToken.
        /// </summary>
        public static ResponsePostOAuthToken RequestOAuthToken(RequestLoginOAuth request, String code, String brandingID, String version)
        {
            // OAuth, that means not user logged in!
            currentSdsAuthToken = null;
            // All login state is dropped first. Until the caller stores the returned token, any
            // authenticated call fails with the missing-token exception.
            currentOAuthToken = null;
            currentUserInfo = null;

            // The client gets no auth header and no JSON type, because the token endpoint receives
            // Basic client credentials and a form body instead.
            using (WebClient client = CreateClient(false, false, brandingID, version))
            {
                // Client ID and secret are joined with a colon, UTF-8 encoded and then
                // Base64-encoded. ID a and secret b give "a:b" and the header value "Basic YTpi".
                String authenticationStr = Convert.ToBase64String(Encoding.UTF8.GetBytes(request.ClientId + ":" + request.ClientSecret));
                client.Headers.Add("Authorization", "Basic " + authenticationStr);
                client.Headers.Add("Content-Type", "application/x-www-form-urlencoded");

                // Form body for the code grant; the code is inserted as received from the redirect
                // query string.
                String payload = String.Format("grant_type=authorization_code&code={0}", code);

                // The target is the server base URI plus the OAuth prefix and token path, and the
                // HTTP method comes from the request object. A non-success answer surfaces to the
                // caller as WebException.
                String result = client.UploadString(
                    request.RequestUri.AbsoluteUri + ApiPathConfig.api_oauth_prefix + ApiPathConfig.api_oauth_token,
                    request.RequestMethod, payload
                );
                return JsonConvert.DeserializeObject<ResponsePostOAuthToken>(result, jsonConvertSettings);
            }
        }

        /// <summary>
        /// Creates and starts an HttpListener on the configured redirect URI. The caller owns it
        /// and must close or dispose it. Start throws HttpListenerException when the prefix is
        /// already taken, for instance by another login still waiting.
        /// </summary>
        private static System.Net.HttpListener CreateOAuthRedirectListener()
        {
            System.Net.HttpListener httpListener = new System.Net.HttpListener();
           
            // The prefix comes from configuration, and HttpListener requires such a prefix to end
            // with a slash.
            httpListener.Prefixes.Add(ApiPathConfig.api_oauth_redirect_uri);
            // The listener is running before either caller opens the browser, so the redirect
            // cannot arrive before anyone listens.
            httpListener.Start();
            return httpListener;
        }

        /// <summary>
        /// Validates the redirect the browser sent to the local listener and answers that browser
        /// request with a result page. It throws ApiException on failure and returns normally only
        /// when code and state are both present and the state matches. The caller reads the code
        /// again from the same query string.
        /// </summary>
        private static void CheckOAuthResult(System.Net.HttpListenerContext context, string localStateId)
        {
            String error = context.Request.QueryString.Get("error");
            // An error parameter from the authorization server is checked first, and its value
            // becomes the exception message.
            if (error != null)
            {
                InformBrowserAboutOAuthState(context, Strings.OAuth_html_failure_title, Strings.OAuth_html_failure_body);
                throw new ApiException(context.Request.QueryString.Get("error"));
            }

            string code = context.Request.QueryString.Get("code");
            string receivedState = context.Request.QueryString.Get("state");
            // Both parameters are required; a redirect carrying only one of them is rejected with
            // the failure page.
            if (code == null || receivedState == null)
            {
                InformBrowserAboutOAuthState(context, Strings.OAuth_html_failure_title, Strings.OAuth_html_failure_body);
                throw new ApiException("Code or state is null!");
            }
               

            // Ordinal, case-sensitive comparison with the state generated for this login. Any
            // difference means the redirect does not belong to this attempt.
            if (!localStateId.Equals(receivedState))
            {
                InformBrowserAboutOAuthState(context, Strings.OAuth_html_failure_title, Strings.OAuth_html_failure_body);
                throw new ApiException("State is not equal to the received remote state!");
            }

            // The success page is sent only after all checks pass. Each failure branch writes its
            // page before throwing, so the browser gets an answer in every outcome.
            InformBrowserAboutOAuthState(context, Strings.OAuth_html_success_title, Strings.OAuth_html_success_body);
        }

        /// <summary>
        /// Sends an HTML page to the browser by filling the resource template, whose {0} receives
        /// the title and {1} the body.
        /// </summary>
        private static void InformBrowserAboutOAuthState(System.Net.HttpListenerContext context, string title, string body)
        {
            string builtHtml = string.Format(Resource.oauth_info, title, body);
            byte[] buffer = System.Text.Encoding.UTF8.GetBytes(builtHtml);
            // The length is set before writing, because an HttpListenerResponse needs its headers
            // fixed before the body is sent.
            context.Response.ContentLength64 = buffer.Length;

            // The write is not awaited. Closing the output stream in the continuation completes
            // the response, while the caller carries on, and may throw, in parallel.
            context.Response.OutputStream.WriteAsync(buffer, 0, buffer.Length).ContinueWith((task) =>
            {
                context.Response.OutputStream.Close();
            });
        }

        /// <summary>
        /// Trades a refresh token for a new token pair and then reloads the user account. With a
        /// null callback it stores and returns the new token; a WebException sets LoginFailed and
        /// becomes an ApiException. With a callback it returns null and reports through the
        /// callback.
        /// </summary>
        public static ResponsePostOAuthToken RefreshOAuthToken(RequestLoginOAuth request, String refreshToken, ElapsedEventHandler oAuthExpiredHandle, String brandingID, String version, IApiCallback callback)
        {
            // Uses the same Basic client authentication and form encoding as RequestOAuthToken.
            using (WebClient client = CreateClient(false, false, brandingID, version))
            {
                String authenticationStr = Convert.ToBase64String(Encoding.UTF8.GetBytes(request.ClientId + ":" + request.ClientSecret));
                client.Headers.Add("Authorization", "Basic " + authenticationStr);
                client.Headers.Add("Content-Type", "application/x-www-form-urlencoded");

                // Form body for the refresh grant; refresh token r1 gives
                // grant_type=refresh_token&refresh_token=r1.
                String payload = String.Format("grant_type=refresh_token&refresh_token={0}", refreshToken);
                // Every 401 retry in this class passes a null callback, so those retries take this
                // blocking branch.
                if (callback == null)
                {
                    try
                    {
                        String result = client.UploadString(
                            request.RequestUri.AbsoluteUri + ApiPathConfig.api_oauth_prefix + ApiPathConfig.api_oauth_token,
                            request.RequestMethod, payload
                        );
                        // The new token replaces the old one before the account fetch, so
                        // GetUserAccount already authenticates with it.
                        currentOAuthToken = JsonConvert.DeserializeObject<ResponsePostOAuthToken>(result, jsonConvertSettings);

                        // The base URL for the account call is rebuilt from the scheme and host of
                        // RequestUri. ApiExceptions from this fetch propagate out of the refresh.
                        GetUserAccount(new RequestGetUserAccount(request.RequestUri.Scheme + "://" + request.RequestUri.Host), request, brandingID, version, callback);

                        return currentOAuthToken;
                    }
                    catch (WebException e)
                    {
                        currentConnectionStatus = ApiConnectionStatus.LoginFailed;
                        // isRefreshTokenCall is true, so a 401 here also discards both tokens
                        // through InvalidateAuthToken.
                        throw CheckErrorResponse<ApiException_OAuth>(e, true);
                    }
                }
                else
                {
                    // Asynchronous branch: the handler runs when UploadStringAsync finishes and
                    // chooses between the success report and the error report.
                    client.UploadStringCompleted += delegate (Object s, UploadStringCompletedEventArgs e)
                    {
                        if (e.Error == null)
                        {
                            currentOAuthToken = JsonConvert.DeserializeObject<ResponsePostOAuthToken>(e.Result, jsonConvertSettings);

                            // The callback first gets the token. GetUserAccount then runs with the
                            // same callback, so on success the callback fires a second time with
                            // the account or its error.
                            callback.RequestCompleted(currentOAuthToken);
                            GetUserAccount(new RequestGetUserAccount(request.RequestUri.Scheme + "://" + request.RequestUri.Host), request, brandingID, version, callback);
                        }
                        else
                        {
                            // On failure the error becomes an ApiException. CheckErrorResponse may
                            // also throw one, which is caught so that both cases reach the
                            // callback the same way.
                            currentConnectionStatus = ApiConnectionStatus.LoginFailed;
                            ApiException e1;
                            try
                            {
                                e1 = CheckErrorResponse<ApiException_OAuth>((WebException)e.Error, true);
                            }
                            catch (ApiException exc)
                            {
                                e1 = exc;
                            }
                            callback.RequestCompleted(e1);
                        }
                    };
                    // The upload starts only after the handler is attached, so its completion
                    // cannot be missed.
                    client.UploadStringAsync(
                        new Uri(request.RequestUri.AbsoluteUri + ApiPathConfig.api_oauth_prefix + ApiPathConfig.api_oauth_token),
                        request.RequestMethod, payload
                    );

                    // Null is the asynchronous marker; the token arrives through the callback.
                    return null;
                }
            }
        }

        /// <summary>
        /// Installs a given token as the current OAuth token. Status and user info are left
        /// untouched.
        /// </summary>
        public static void SetOAuthToken(ResponsePostOAuthToken token)
        {
            currentOAuthToken = token;
        }

        /// <summary>
        /// Sends a request to the SDS api and returns a token.
        /// </summary>
        /// <seealso cref="SdsApi.Model.Response.ResponsePostOAuthToken" /> to get more informations about returned object.
        /// <param name="request">RequestObject of type SdsApi.Model.Request.RequestLoginOAuth</param>
        /// <returns>A SdsApi.Model.Response.ResponsePostOAuthToken object.</returns>
        /// <exception cref="Newtonsoft.Json.JsonSerializationException">Error on converting the received string to SdsApi.Model.Response.ResponsePostOAuthToken</exception>
        /// <exception cref="SdsApi.Model.Response.Exception.ApiException" /> for other SDS api exceptions.
        public static ResponsePostOAuthToken PostAuthLogin(RequestLoginOAuth request, ElapsedEventHandler oAuthExpiredHandler, ResponsePostOAuthToken oauthToken, String brandingID, String version, IApiCallback callback)
        {
            // Request OAuth: Get OAuth 2.0 code
            // -> Request token with this code
            // -> Get user account info with token

            currentSdsAuthToken = null;
            // All three state fields are cleared at the start, even on the path that reuses a
            // supplied token.
            currentOAuthToken = null;
            currentUserInfo = null;

            // 32 random bytes in URL-safe Base64 without padding (see Util) serve as the OAuth
            // state value, so it goes into the authorise URL unescaped and comes back unchanged
            // for the check in CheckOAuthResult.
            string stateId = Util.GenerateRandomBase64(32);

            // Builds the authorize URL as base URI, OAuth prefix and authorize path, followed by
            // ?response_type=code&client_id=<ID>&state=<state>.
            String webAuthUri = String.Format(
                        "{0}?response_type={1}&client_id={2}&state={3}",
                        request.RequestUri.AbsoluteUri + ApiPathConfig.api_oauth_prefix + ApiPathConfig.api_oauth_authorize,
                        "code",
                        request.ClientId,
                        stateId
            );

            // A supplied token skips the browser: it becomes the current token, and only the
            // account is fetched.
            if (oauthToken != null)
            {
                currentOAuthToken = oauthToken;
                // The account fetch reuses the caller's callback, so in callback mode the result
                // arrives there. Without a callback it blocks, and its exceptions propagate.
                GetUserAccount(new RequestGetUserAccount(request.RequestUri.Scheme + "://" + request.RequestUri.Host), request, brandingID, version, callback);
                // Returns null in both modes, even when the account fetch succeeded synchronously.
                return null;
            }
            else
            {
                // Blocking mode: the calling thread waits in GetContext until the browser hits the
                // redirect URI.
                if (callback == null)
                {
                    try
                    {
                        // The using closes the listener on every exit, including the throws from
                        // CheckOAuthResult.
                        using (var httpListener = CreateOAuthRedirectListener())
                        {
                            // UseShellExecute lets the shell open the URL in the default browser.
                            Process.Start(new ProcessStartInfo(webAuthUri) { UseShellExecute = true });

                            // GetContext returns on the first request to the prefix, so that
                            // single request must be the OAuth redirect.
                            var context = httpListener.GetContext();
                            CheckOAuthResult(context, stateId);
                          
                            // The validated code is exchanged for tokens. RequestOAuthToken clears
                            // the state again before its result is stored here.
                            currentOAuthToken = RequestOAuthToken(request, context.Request.QueryString.Get("code"), brandingID, version);

                            // The account fetch with the new token sets LoggedIn on success and
                            // LoginFailed on its own errors.
                            GetUserAccount(new RequestGetUserAccount(request.RequestUri.Scheme + "://" + request.RequestUri.Host), request, brandingID, version, callback);

                            return currentOAuthToken;
                        }
                    }
                    catch (WebException e)
                    {
                        // Transport and HTTP errors of the token exchange are translated here.
                        // isRefreshTokenCall stays false, so a 401 here does not invalidate
                        // tokens.
                        currentConnectionStatus = ApiConnectionStatus.LoginFailed;
                        throw CheckErrorResponse<ApiException_OAuth>(e);
                    }
                    catch (ApiException)
                    {
                        // Redirect validation errors and account errors are already ApiExceptions;
                        // they get LoginFailed and are rethrown unchanged.
                        currentConnectionStatus = ApiConnectionStatus.LoginFailed;
                        throw;
                    }
                }
                else
                {
                    // Callback mode: the listener is not in a using block because it must outlive
                    // this method. The completion delegate closes it in its finally block.
                    System.Net.HttpListener responseListener = CreateOAuthRedirectListener();

                    Process.Start(new ProcessStartInfo(webAuthUri) { UseShellExecute = true });

                    // The listener is passed as AsyncState and read back in the delegate, which
                    // runs on a thread-pool thread once the browser redirect arrives.
                    responseListener.BeginGetContext(new AsyncCallback((result) =>
                    {
                        try
                        {
                            var listener = (System.Net.HttpListener)result.AsyncState;
                            // EndGetContext completes the pending wait and returns the browser's
                            // request.
                            var context = listener.EndGetContext(result);

                            //Examine correctness of received data
                            CheckOAuthResult(context, stateId);

                            // From here the flow matches the blocking branch, but the token
                            // exchange runs synchronously on this pool thread.
                            currentOAuthToken = RequestOAuthToken(request, context.Request.QueryString.Get("code"), brandingID, version);

                            // The account fetch starts asynchronously with the callback, and the
                            // token report follows right after it starts. The callback therefore
                            // receives two completions: the token, and the account or its error.
                            GetUserAccount(new RequestGetUserAccount(request.RequestUri.Scheme + "://" + request.RequestUri.Host), request, brandingID, version, callback);
                            callback.RequestCompleted(currentOAuthToken);
                        }
                        catch (WebException e)
                        {
                            // Token exchange failures are converted as in RefreshOAuthToken's
                            // async branch and reported instead of thrown.
                            currentConnectionStatus = ApiConnectionStatus.LoginFailed;
                            ApiException e1;
                            try
                            {
                                e1 = CheckErrorResponse<ApiException_OAuth>(e);
                            }
                            catch (ApiException exc)
                            {
                                e1 = exc;
                            }
                            // Errors are reported rather than thrown, because an exception leaving
                            // this delegate would not reach PostAuthLogin's caller, which has
                            // already returned.
                            callback.RequestCompleted(e1);
                        }
                        catch (ApiException e)
                        {
                            // Validation errors from CheckOAuthResult and errors thrown by the
                            // account fetch are reported directly.
                            currentConnectionStatus = ApiConnectionStatus.LoginFailed;
                            callback.RequestCompleted(e);
                        }
                        finally
                        {
                            // The listener is closed in every outcome of the delegate, which frees
                            // the redirect prefix for the next login.
                            responseListener.Close();
                        }
                    }), responseListener);
                    // Returns before the browser login finishes; results come only through the
                    // callback.
                    return null;
                }
            }
        }

        /// <summary>
        /// Sends a login with login and password to the SDS api and keeps the returned session
        /// token for every later call.
        /// </summary>
        /// <seealso cref="SdsApi.Model.Response.ResponsePostAuthLogin" /> to get more informations about returned object.
        /// <param name="request">RequestObject of type SdsApi.Model.Request.RequestPostAuthLogin</param>
        /// <returns>A SdsApi.Model.Response.ResponsePostAuthLogin object.</returns>
        /// <exception cref="SdsApi.Model.Response.Exception.ApiException_PostAuthLogin" />
        public static ResponsePostAuthLogin PostAuthLogin(RequestPostAuthLogin request, String brandingID, String version, IApiCallback callback)
        {
            // Login with password, that means no OAuth token!
            currentSdsAuthToken = null;
            // A password login resets all state, including an OAuth token, so afterwards only the
            // session token is used.
            currentOAuthToken = null;
            currentUserInfo = null;

            // The client has no auth header but a JSON content type for the serialized
            // credentials.
            using (WebClient client = CreateClient(false, true, brandingID, version))
            {
                // This overload sets LoggedIn straight from the login response without fetching
                // the account, unlike the OAuth flow.
                if (callback == null)
                {
                    try
                    {
                        // UploadString sends the JSON from SerializeMe with the request's method
                        // to RequestUri and returns the response text.
                        var result = client.UploadString(request.RequestUri, request.RequestMethod, request.SerializeMe());
                        // Storing the response makes CreateClient send its Token as
                        // X-Sds-Auth-Token on later authenticated calls.
                        currentSdsAuthToken = JsonConvert.DeserializeObject<ResponsePostAuthLogin>(result, jsonConvertSettings);
                        currentConnectionStatus = ApiConnectionStatus.LoggedIn;
                        return currentSdsAuthToken;
                    }
                    catch (WebException e)
                    {
                        currentConnectionStatus = ApiConnectionStatus.LoginFailed;
                        // Login errors are parsed into ApiException_PostAuthLogin. With
                        // isRefreshTokenCall false, no token is invalidated here.
                        throw CheckErrorResponse<ApiException_PostAuthLogin>(e);
                    }
                }
                else
                {
                    // Async variant: the handler makes the same state updates as the blocking
                    // branch before the callback fires.
                    client.UploadStringCompleted += delegate (Object s, UploadStringCompletedEventArgs e)
                    {
                        if (e.Error == null)
                        {
                            currentSdsAuthToken = JsonConvert.DeserializeObject<ResponsePostAuthLogin>(e.Result, jsonConvertSettings);
                            currentConnectionStatus = ApiConnectionStatus.LoggedIn;
                            callback.RequestCompleted(currentSdsAuthToken);
                        }
                        else
                        {
                            currentConnectionStatus = ApiConnectionStatus.LoginFailed;
                            ApiException e1;
                            try
                            {
                                // An ApiException thrown for the no-response cases is caught below
                                // and reported like a returned one.
                                e1 = CheckErrorResponse<ApiException_PostAuthLogin>((WebException)e.Error);
                            }
                            catch (ApiException exc)
                            {
                                e1 = exc;
                            }
                            callback.RequestCompleted(e1);
                        }
                    };
                    client.UploadStringAsync(request.RequestUri, request.RequestMethod, request.SerializeMe());
                    return null;
                }
            }
        }

        /// <summary>
        /// Does a request for fetching the auth resources.
        /// </summary>
        /// <param name="request">The request object: Url to get the resources.</param>
        /// <returns>The object with the resources</returns>
        /// <exception cref="Newtonsoft.Json.JsonReaderException">Cannot parse the string to object. Wrong Json.</exception>
        /// <exception cref="Newtonsoft.Json.JsonSerializationException">Error on converting the string to the object.</exception>
        /// <exception cref="SdsApi.Model.Response.Exception.ApiException" />
        public static ResponseGetAuthResources GetAuthResources(RequestGetAuthResources request, String brandingID, String version, IApiCallback callback)
        {
            // No auth header is added, so this call works before any login with no token stored.
            using (WebClient client = CreateClient(false, false, brandingID, version))
            {
                if (callback == null)
                {
                    try
                    {
                        var result = client.DownloadString(request.RequestUri);
                        // Parse errors of a successful response are mapped separately below.
                        return JsonConvert.DeserializeObject<ResponseGetAuthResources>(result, jsonConvertSettings);
                    }
                    catch (WebException e)
                    {
                        // HTTP errors are converted with ApiException_GetAuthResources. There is
                        // no 401 retry here, as this call carries no token to refresh.
                        throw CheckErrorResponse<ApiException_GetAuthResources>(e);
                    }
                    catch (Newtonsoft.Json.JsonException)
                    {
                        // A reachable server that answers with non-JSON text yields the
                        // ServerUrlJsonError message, for instance when the base URL points at an
                        // ordinary web page.
                        throw new ApiException(Strings.ServerUrlJsonError);
                    }
                }
                else
                {
                    // The async branch reports HTTP errors through the callback as an ApiException
                    // in the same way.
                    client.DownloadStringCompleted += delegate (object s, DownloadStringCompletedEventArgs e)
                    {
                        if (e.Error == null)
                        {
                            callback.RequestCompleted(JsonConvert.DeserializeObject<ResponseGetAuthResources>(e.Result, jsonConvertSettings));
                        }
                        else
                        {
                            ApiException e1;
                            try
                            {
                                e1 = CheckErrorResponse<ApiException_GetAuthResources>((WebException)e.Error);
                            }
                            catch (ApiException exc)
                            {
                                e1 = exc;
                            }
                            callback.RequestCompleted(e1);
                        }
                    };
                    client.DownloadStringAsync(request.RequestUri);
                    return null;
                }
            }
        }

        //GET /api/v4/config/settings
        public static ResponseGetConfigSettings GetConfigSettings(RequestGetConfigSettings request, RequestLoginOAuth refreshRequest, String brandingID, String version, IApiCallback callback)
        {
            // The outer try serves one case: when no token is stored, CreateClient throws the
            // missing-token ApiException and the method returns null instead of failing.
            try
            {
                // Authenticated GET without a request body.
                using (WebClient client = CreateClient(true, false, brandingID, version))
                {
                    if (callback == null)
                    {
                        try
                        {
                            var result = client.DownloadString(request.RequestUri);
                            // A successful settings fetch also marks the connection as LoggedIn.
                            currentConnectionStatus = ApiConnectionStatus.LoggedIn;

                            return JsonConvert.DeserializeObject<ResponseGetConfigSettings>(result, jsonConvertSettings);
                        }
                        catch (WebException e)
                        {
                            // The endpoint error is built first. Only a StatusCode of 401 leads to
                            // a refresh; other codes are rethrown.
                            ApiException apiEx = CheckErrorResponse<ApiException_GetConfigSettings>(e);
                            if (apiEx.StatusCode == (int)HttpStatusCode.Unauthorized)
                            {
                                try
                                {
                                    // The refresh uses the stored OAuth refresh token and also
                                    // reloads the account. Its failures surface as ApiException,
                                    // which the outer catch rethrows.
                                    RefreshOAuthToken(refreshRequest, currentOAuthToken.RefreshToken, null, brandingID, version, null);
                                    // Repeats the same request; the recursive call builds a fresh
                                    // client, which carries the new Authorization header.
                                    return GetConfigSettings(request, refreshRequest, brandingID, version, callback);
                                }
                                catch (WebException refEx)
                                {
                                    throw CheckErrorResponse<ApiException_GetConfigSettings>(refEx);
                                }
                            }
                            // Non-401 errors reach the outer catch, which rethrows them unless the
                            // message is the missing-token one.
                            throw apiEx;
                        }
                    }
                    else
                    {
                        // Async path: on success, LoggedIn is set before the settings object is
                        // handed to the callback.
                        client.DownloadStringCompleted += delegate (Object s, DownloadStringCompletedEventArgs e)
                        {
                            if (e.Error == null)
                            {
                                currentConnectionStatus = ApiConnectionStatus.LoggedIn;
                                callback.RequestCompleted(JsonConvert.DeserializeObject<ResponseGetConfigSettings>(e.Result, jsonConvertSettings));

                            }
                            else
                            {
                                ApiException e1;
                                try
                                {
                                    e1 = CheckErrorResponse<ApiException_GetConfigSettings>((WebException)e.Error);
                                    // On a 401 the refresh and retry run synchronously inside the
                                    // completion handler, and the retry's result goes to the same
                                    // callback.
                                    if (e1.StatusCode == (int)HttpStatusCode.Unauthorized)
                                    {
                                        try
                                        {
                                            RefreshOAuthToken(refreshRequest, currentOAuthToken.RefreshToken, null, brandingID, version, null);
                                            // The retry passes a null callback, so it blocks and
                                            // returns its result here instead of registering
                                            // another handler.
                                            var result = GetConfigSettings(request, refreshRequest, brandingID, version, null);
                                            callback.RequestCompleted(result);
                                            return;
                                        }
                                        catch (WebException refEx)
                                        {
                                            // A WebException escaping the refresh or retry is
                                            // converted with the settings exception type and
                                            // reported.
                                            e1 = CheckErrorResponse<ApiException_GetConfigSettings>(refEx);
                                        }
                                    }
                                }
                                catch (ApiException apiEx)
                                {
                                    // ApiExceptions thrown by the conversion, the refresh or the
                                    // retry end up here and are reported instead of thrown.
                                    e1 = apiEx;
                                }

                                callback.RequestCompleted(e1);
                            }
                        };
                        client.DownloadStringAsync(request.RequestUri);
                        return null;
                    }
                }
            }
            catch (ApiException e)
            {
                // The match is by localized message text, so it depends on GetLocalizedMessage
                // returning the same resource string that CreateClient threw.
                if (e.GetLocalizedMessage().Equals(Strings.ApiException_MissingAuthToken))
                {

                }
                else
                {
                    throw e;
                }
            }

            // Reached only after the missing-token case was swallowed; callers then get null, just
            // as in callback mode.
            return null;
        }
        /// <summary>
        /// Does a request for fetching the nodes resources.
        /// </summary>
        /// <param name="request">The request object: Url to get the nodes.</param>
        /// <returns>The object with the resources</returns>
        /// <exception cref="Newtonsoft.Json.JsonReaderException">Cannot parse the string to object. Wrong Json.</exception>
        /// <exception cref="Newtonsoft.Json.JsonSerializationException">Error on converting the string to the object.</exception>
        /// <exception cref="SdsApi.Model.Response.Exception.ApiException">ApiException_GetNodes</exception>
        public static ResponseGetNodes GetNodes(RequestGetNodes request, RequestLoginOAuth refreshRequest, String brandingID, String version, IApiCallback callback)
        {
            // Lists nodes from the request's full URI. Both branches share one error scheme:
            // convert the error, refresh and retry on a 401 StatusCode, otherwise surface
            // ApiException_GetNodes.
            using (WebClient client = CreateClient(true, false, brandingID, version))
            {
                if (callback == null)
                {
                    try
                    {
                        var result = client.DownloadString(request.RequestUri);
                        return JsonConvert.DeserializeObject<ResponseGetNodes>(result, jsonConvertSettings);
                    }
                    catch (WebException e)
                    {
                        // Errors here change no status or token, unless the refresh itself gets a
                        // 401, which invalidates both tokens.
                        ApiException apiEx = CheckErrorResponse<ApiException_GetNodes>(e);
                        if (apiEx.StatusCode == (int)HttpStatusCode.Unauthorized)
                        {
                            try
                            {
                                // RefreshOAuthToken also reloads the user account before the node
                                // list is requested again.
                                RefreshOAuthToken(refreshRequest, currentOAuthToken.RefreshToken, null, brandingID, version, null);
                                return GetNodes(request, refreshRequest, brandingID, version, callback);
                            }
                            catch (WebException refEx)
                            {
                                throw CheckErrorResponse<ApiException_GetNodes>(refEx);
                            }
                        }
                        throw apiEx;
                    }
                }
                else
                {
                    // Completion handler: on success it parses and reports; otherwise it converts
                    // the WebException and reports the ApiException.
                    client.DownloadStringCompleted += delegate (Object s, DownloadStringCompletedEventArgs e)
                    {
                        if (e.Error == null)
                        {
                            callback.RequestCompleted(JsonConvert.DeserializeObject<ResponseGetNodes>(e.Result, jsonConvertSettings));

                        }
                        else
                        {
                            ApiException e1;
                            try
                            {
                                e1 = CheckErrorResponse<ApiException_GetNodes>((WebException)e.Error);
                                if (e1.StatusCode == (int)HttpStatusCode.Unauthorized)
                                {
                                    try
                                    {
                                        // Refresh and blocking retry run inside the handler. Their
                                        // result is passed on, and the early return skips the
                                        // error report below.
                                        RefreshOAuthToken(refreshRequest, currentOAuthToken.RefreshToken, null, brandingID, version, null);
                                        var result = GetNodes(request, refreshRequest, brandingID, version, null);
                                        callback.RequestCompleted(result);
                                        return;
                                    }
                                    catch (WebException refEx)
                                    {
                                        e1 = CheckErrorResponse<ApiException_GetNodes>(refEx);
                                    }
                                }
                            }
                            catch (ApiException apiEx)
                            {
                                e1 = apiEx;
                            }
                            callback.RequestCompleted(e1);
                        }
                    };
                    // The handler is registered first, then the download starts, and the method
                    // returns null at once.
                    client.DownloadStringAsync(request.RequestUri);
                    return null;
                }
            }
        }
        /// <summary>
        /// Does a request for mark a node as favorite.
        /// </summary>
        /// <param name="request">The request object</param>
        /// <returns>The object with the updated node</returns>
        /// <exception cref="SdsApi.Model.Response.Exception.ApiException">ApiException_PostNodesNodeIdFavorite</exception>    
        public static ResponseNodesItem PostNodesNodeIdFavorite(RequestPostNodesNodeIdFavorite request, RequestLoginOAuth refreshRequest, String brandingID, String version, IApiCallback callback)
        {
            // Marks a node as favorite by sending the serialized request body with the request's
            // method. Unlike the folder and upload posts, no JSON content type is forced.
            using (WebClient client = CreateClient(true, false, brandingID, version))
            {
                if (callback == null)
                {
                    try
                    {
                        // The response is parsed as the updated node item.
                        var result = client.UploadString(request.RequestUri, request.RequestMethod, request.SerializeMe());
                        return JsonConvert.DeserializeObject<ResponseNodesItem>(result, jsonConvertSettings);
                    }
                    catch (WebException e)
                    {
                        ApiException apiEx = CheckErrorResponse<ApiException_PostNodesNodeIdFavorite>(e);
                        if (apiEx.StatusCode == (int)HttpStatusCode.Unauthorized)
                        {
                            try
                            {
                                RefreshOAuthToken(refreshRequest, currentOAuthToken.RefreshToken, null, brandingID, version, null);
                                return PostNodesNodeIdFavorite(request, refreshRequest, brandingID, version, callback);
                            }
                            catch (WebException refEx)
                            {
                                throw CheckErrorResponse<ApiException_PostNodesNodeIdFavorite>(refEx);
                            }
                        }
                        throw apiEx;
                    }
                }
                else
                {
                    // The async report mirrors the blocking path, including the synchronous
                    // refresh and retry on a 401 StatusCode.
                    client.UploadStringCompleted += delegate (Object s, UploadStringCompletedEventArgs e)
                    {
                        if (e.Error == null)
                        {
                            callback.RequestCompleted(JsonConvert.DeserializeObject<ResponseNodesItem>(e.Result, jsonConvertSettings));
                        }
                        else
                        {
                            ApiException e1;
                            try
                            {
                                e1 = CheckErrorResponse<ApiException_PostNodesNodeIdFavorite>((WebException)e.Error);
                                if (e1.StatusCode == (int)HttpStatusCode.Unauthorized)
                                {
                                    try
                                    {
                                        RefreshOAuthToken(refreshRequest, currentOAuthToken.RefreshToken, null, brandingID, version, null);
                                        var result = PostNodesNodeIdFavorite(request, refreshRequest, brandingID, version, null);
                                        callback.RequestCompleted(result);
                                        return;
                                    }
                                    catch (WebException refEx)
                                    {
                                        e1 = CheckErrorResponse<ApiException_PostNodesNodeIdFavorite>(refEx);
                                    }
                                }
                            }
                            catch (ApiException apiEx)
                            {
                                e1 = apiEx;
                            }
                            callback.RequestCompleted(e1);
                        }
                    };
                    // The request body is serialized when the asynchronous upload is started.
                    client.UploadStringAsync(request.RequestUri, request.RequestMethod, request.SerializeMe());
                    return null;
                }
            }
        }

        /// <summary>
        /// Does a request for delete the favorite marker of a node.
        /// </summary>
        /// <param name="request">The request object</param>
        /// <exception cref="SdsApi.Model.Response.Exception.ApiException">ApiException_DeleteNodesNodeIdFavorite</exception>    
        public static void DeleteNodesNodeIdFavorite(RequestDeleteNodesNodeIdFavorite request, RequestLoginOAuth refreshRequest, String brandingID, String version, IApiCallback callback)
        {
            // Removes the favorite mark. There is no response body to parse, so success is
            // reported as null.
            using (WebClient client = CreateClient(true, false, brandingID, version))
            {
                if (callback == null)
                {
                    try
                    {
                        // The response text is discarded.
                        client.UploadString(request.RequestUri, request.RequestMethod, request.SerializeMe());
                    }
                    catch (WebException e)
                    {
                        ApiException apiEx = CheckErrorResponse<ApiException_DeleteNodesNodeIdFavorite>(e);
                        if (apiEx.StatusCode == (int)HttpStatusCode.Unauthorized)
                        {
                            try
                            {
                                RefreshOAuthToken(refreshRequest, currentOAuthToken.RefreshToken, null, brandingID, version, null);
                                // After the refresh the same call repeats, and its own errors
                                // propagate as ApiException.
                                DeleteNodesNodeIdFavorite(request, refreshRequest, brandingID, version, callback);
                            }
                            catch (WebException refEx)
                            {
                                throw CheckErrorResponse<ApiException_DeleteNodesNodeIdFavorite>(refEx);
                            }
                        }
                        else
                        {
                            // This void method uses an else branch, so a successful retry simply
                            // ends the catch block.
                            throw apiEx;
                        }
                    }
                }
                else
                {
                    client.UploadStringCompleted += delegate (Object s, UploadStringCompletedEventArgs e)
                    {
                        if (e.Error == null)
                        {
                            // Success carries no data, so the callback receives null.
                            callback.RequestCompleted(null);
                        }
                        else
                        {
                            ApiException e1;
                            try
                            {
                                e1 = CheckErrorResponse<ApiException_DeleteNodesNodeIdFavorite>((WebException)e.Error);
                                if (e1.StatusCode == (int)HttpStatusCode.Unauthorized)
                                {
                                    try
                                    {
                                        RefreshOAuthToken(refreshRequest, currentOAuthToken.RefreshToken, null, brandingID, version, null);
                                        DeleteNodesNodeIdFavorite(request, refreshRequest, brandingID, version, null);
                                        // A successful retry also reports null, matching the
                                        // direct success case.
                                        callback.RequestCompleted(null);
                                        return;
                                    }
                                    catch (WebException refEx)
                                    {
                                        e1 = CheckErrorResponse<ApiException_DeleteNodesNodeIdFavorite>(refEx);
                                    }
                                }
                            }
                            catch (ApiException apiEx)
                            {
                                e1 = apiEx;
                            }
                            callback.RequestCompleted(e1);
                        }
                    };
                    // Nothing is returned; completion is known only through the callback.
                    client.UploadStringAsync(request.RequestUri, request.RequestMethod, request.SerializeMe());
                }
            }
        }


        /// <summary>
        /// Does a request for fetching the nodes resources.
        /// </summary>
        /// <param name="request">The request object: Url to get the search result.</param>
        /// <returns>The object with the resources</returns>
        /// <exception cref="Newtonsoft.Json.JsonReaderException">Cannot parse the string to object. Wrong Json.</exception>
        /// <exception cref="Newtonsoft.Json.JsonSerializationException">Error on converting the string to the object.</exception>
        /// <exception cref="SdsApi.Model.Response.Exception.ApiException">ApiException_GetNodes</exception>
        public static ResponseGetNodesSearch GetNodesSearch(RequestGetNodesSearch request, RequestLoginOAuth refreshRequest, String brandingID, String version, IApiCallback callback)
        {
            // Search results are requested from the request's full URI, the same way GetNodes
            // does.
            using (WebClient client = CreateClient(true, false, brandingID, version))
            {
                if (callback == null)
                {
                    try
                    {
                        var result = client.DownloadString(request.RequestUri);
                        return JsonConvert.DeserializeObject<ResponseGetNodesSearch>(result, jsonConvertSettings);
                    }
                    catch (WebException e)
                    {
                        // Errors are parsed as ApiException_GetNodes, the type GetNodes also uses,
                        // rather than a search-specific type.
                        ApiException apiEx = CheckErrorResponse<ApiException_GetNodes>(e);
                        if (apiEx.StatusCode == (int)HttpStatusCode.Unauthorized)
                        {
                            try
                            {
                                RefreshOAuthToken(refreshRequest, currentOAuthToken.RefreshToken, null, brandingID, version, null);
                                return GetNodesSearch(request, refreshRequest, brandingID, version, callback);
                            }
                            catch (WebException refEx)
                            {
                                throw CheckErrorResponse<ApiException_GetNodes>(refEx);
                            }
                        }
                        throw apiEx;
                    }
                }
                else
                {
                    client.DownloadStringCompleted += delegate (Object s, DownloadStringCompletedEventArgs e)
                    {
                        if (e.Error == null)
                        {
                            callback.RequestCompleted(JsonConvert.DeserializeObject<ResponseGetNodesSearch>(e.Result, jsonConvertSettings));
                        }
                        else
                        {
                            ApiException e1;
                            try
                            {
                                // The async branch also converts errors with
                                // ApiException_GetNodes.
                                e1 = CheckErrorResponse<ApiException_GetNodes>((WebException)e.Error);
                                if (e1.StatusCode == (int)HttpStatusCode.Unauthorized)
                                {
                                    try
                                    {
                                        RefreshOAuthToken(refreshRequest, currentOAuthToken.RefreshToken, null, brandingID, version, null);
                                        var result = GetNodesSearch(request, refreshRequest, brandingID, version, null);
                                        callback.RequestCompleted(result);
                                        return;
                                    }
                                    catch (WebException refEx)
                                    {
                                        e1 = CheckErrorResponse<ApiException_GetNodes>(refEx);
                                    }
                                }
                            }
                            catch (ApiException apiEx)
                            {
                                e1 = apiEx;
                            }
                            callback.RequestCompleted(e1);
                        }
                    };
                    client.DownloadStringAsync(request.RequestUri);
                    return null;
                }
            }
        }
        /// <summary>
        /// Does a request for fetching the node resources.
        /// </summary>
        /// <param name="request">The request object: Url to get the specific node.</param>
        /// <returns>The object with the resources</returns>
        /// <exception cref="Newtonsoft.Json.JsonReaderException">Cannot parse the string to object. Wrong Json.</exception>
        /// <exception cref="Newtonsoft.Json.JsonSerializationException">Error on converting the string to the object.</exception>
        /// <exception cref="SdsApi.Model.Response.Exception.ApiException">ApiException_GetNodesNodeId</exception>
        public static ResponseNodesItem GetNodesNodeId(RequestGetNodesNodeId request, RequestLoginOAuth refreshRequest, String brandingID, String version, IApiCallback callback)
        {
            // Fetches a single node whose ID is part of the request URI.
            using (WebClient client = CreateClient(true, false, brandingID, version))
            {
                if (callback == null)
                {
                    try
                    {
                        var result = client.DownloadString(request.RequestUri);
                        return JsonConvert.DeserializeObject<ResponseNodesItem>(result, jsonConvertSettings);
                    }
                    catch (WebException e)
                    {
                        ApiException apiEx = CheckErrorResponse<ApiException_GetNodesNodeId>(e);
                        if (apiEx.StatusCode == (int)HttpStatusCode.Unauthorized)
                        {
                            try
                            {
                                RefreshOAuthToken(refreshRequest, currentOAuthToken.RefreshToken, null, brandingID, version, null);
                                // After a refresh, the node comes from the repeated call.
                                return GetNodesNodeId(request, refreshRequest, brandingID, version, callback);
                            }
                            catch (WebException refEx)
                            {
                                throw CheckErrorResponse<ApiException_GetNodesNodeId>(refEx);
                            }
                        }
                        throw apiEx;
                    }
                }
                else
                {
                    client.DownloadStringCompleted += delegate (Object s, DownloadStringCompletedEventArgs e)
                    {
                        if (e.Error == null)
                        {
                            callback.RequestCompleted(JsonConvert.DeserializeObject<ResponseNodesItem>(e.Result, jsonConvertSettings));
                        }
                        else
                        {
                            ApiException e1;
                            try
                            {
                                e1 = CheckErrorResponse<ApiException_GetNodesNodeId>((WebException)e.Error);
                                if (e1.StatusCode == (int)HttpStatusCode.Unauthorized)
                                {
                                    try
                                    {
                                        RefreshOAuthToken(refreshRequest, currentOAuthToken.RefreshToken, null, brandingID, version, null);
                                        // Blocking retry inside the handler; the node is reported
                                        // through the callback.
                                        var result = GetNodesNodeId(request, refreshRequest, brandingID, version, null);
                                        callback.RequestCompleted(result);
                                        return;
                                    }
                                    catch (WebException refEx)
                                    {
                                        e1 = CheckErrorResponse<ApiException_GetNodesNodeId>(refEx);
                                    }
                                }
                            }
                            catch (ApiException apiEx)
                            {
                                e1 = apiEx;
                            }
                            callback.RequestCompleted(e1);
                        }
                    };
                    client.DownloadStringAsync(request.RequestUri);
                    return null;
                }
            }
        }

        /// <summary>
        /// Does a request for create a new folder.
        /// </summary>
        /// <param name="request">The request object: Url to create the folder.</param>
        /// <returns>The object with the new folder informations</returns>
        /// <exception cref="Newtonsoft.Json.JsonReaderException">Cannot parse the string to object. Wrong Json.</exception>
        /// <exception cref="Newtonsoft.Json.JsonSerializationException">Error on converting the string to the object.</exception>
        /// <exception cref="SdsApi.Model.Response.Exception.ApiException_PostNodesFolders" />
        public static ResponseNodesItem PostNodesFolders(RequestPostNodesFolders request, RequestLoginOAuth refreshRequest, String brandingID, String version, IApiCallback callback)
        {
            // Creates a folder. CreateClient adds the JSON content type because the body is the
            // serialized folder request.
            using (WebClient client = CreateClient(true, true, brandingID, version))
            {
                if (callback == null)
                {
                    try
                    {
                        // The server answers with the new folder as a node item.
                        var result = client.UploadString(request.RequestUri, request.RequestMethod, request.SerializeMe());
                        return JsonConvert.DeserializeObject<ResponseNodesItem>(result, jsonConvertSettings);
                    }
                    catch (WebException e)
                    {
                        ApiException apiEx = CheckErrorResponse<ApiException_PostNodesFolders>(e);
                        if (apiEx.StatusCode == (int)HttpStatusCode.Unauthorized)
                        {
                            try
                            {
                                RefreshOAuthToken(refreshRequest, currentOAuthToken.RefreshToken, null, brandingID, version, null);
                                return PostNodesFolders(request, refreshRequest, brandingID, version, callback);
                            }
                            catch (WebException refEx)
                            {
                                throw CheckErrorResponse<ApiException_PostNodesFolders>(refEx);
                            }
                        }
                        throw apiEx;
                    }
                }
                else
                {
                    // Async completion follows the same report, refresh and retry pattern as the
                    // blocking branch.
                    client.UploadStringCompleted += delegate (Object s, UploadStringCompletedEventArgs e)
                    {
                        if (e.Error == null)
                        {
                            callback.RequestCompleted(JsonConvert.DeserializeObject<ResponseNodesItem>(e.Result, jsonConvertSettings));
                        }
                        else
                        {
                            ApiException e1;
                            try
                            {   
                                e1 = CheckErrorResponse<ApiException_PostNodesFolders>((WebException)e.Error);
                                if (e1.StatusCode == (int)HttpStatusCode.Unauthorized)
                                {
                                    try
                                    {
                                        RefreshOAuthToken(refreshRequest, currentOAuthToken.RefreshToken, null, brandingID, version, null);
                                        // The retry re-sends the same serialized folder request
                                        // with the refreshed token.
                                        var result = PostNodesFolders(request, refreshRequest, brandingID, version, null);
                                        callback.RequestCompleted(result);
                                        return;
                                    }
                                    catch (WebException refEx)
                                    {
                                        e1 = CheckErrorResponse<ApiException_PostNodesFolders>(refEx);
                                    }
                                }
                            }
                            catch (ApiException apiEx)
                            {
                                e1 = apiEx;
                            }
                            callback.RequestCompleted(e1);
                        }
                    };
                    client.UploadStringAsync(request.RequestUri, request.RequestMethod, request.SerializeMe());
                    return null;
                }
            }
        }
        /// <summary>
        /// Does a request for create a new file upload.
        /// </summary>
        /// <param name="request">The request object: Url to create the file upload.</param>
        /// <returns>The object with the upload informations</returns>
        /// <exception cref="Newtonsoft.Json.JsonReaderException">Cannot parse the string to object. Wrong Json.</exception>
        /// <exception cref="Newtonsoft.Json.JsonSerializationException">Error on converting the string to the object.</exception>
        /// <exception cref="SdsApi.Model.Response.Exception.ApiException_PostNodesFilesUploads" />
        public static ResponsePostNodesFilesUploads PostNodesFilesUploads(RequestPostNodesFilesUploads request, RequestLoginOAuth refreshRequest, String brandingID, String version, IApiCallback callback)
        {
            // Opens an upload by posting the serialized request as JSON. The response object
            // describes the created upload.
            using (WebClient client = CreateClient(true, true, brandingID, version))
            {
                if (callback == null)
                {
                    try
                    {
                        var result = client.UploadString(request.RequestUri, request.RequestMethod, request.SerializeMe());
                        return JsonConvert.DeserializeObject<ResponsePostNodesFilesUploads>(result, jsonConvertSettings);
                    }
                    catch (WebException e)
                    {
                        ApiException apiEx = CheckErrorResponse<ApiException_PostNodesFilesUploads>(e);
                        if (apiEx.StatusCode == (int)HttpStatusCode.Unauthorized)
                        {
                            try
                            {
                                RefreshOAuthToken(refreshRequest, currentOAuthToken.RefreshToken, null, brandingID, version, null);
                                // The retry posts the same serialized request again.
                                return PostNodesFilesUploads(request, refreshRequest, brandingID, version, callback);
                            }
                            catch (WebException refEx)
                            {
                                throw CheckErrorResponse<ApiException_PostNodesFilesUploads>(refEx);
                            }
                        }
                        throw apiEx;
                    }
                }
                else
                {
                    // The asynchronous result is parsed and reported in the completion handler.
                    client.UploadStringCompleted += delegate (Object s, UploadStringCompletedEventArgs e)
                    {
                        if (e.Error == null)
                        {
                            callback.RequestCompleted(JsonConvert.DeserializeObject<ResponsePostNodesFilesUploads>(e.Result, jsonConvertSettings));
                        }
                        else
                        {
                            ApiException e1;
                            try
                            {
                                e1 = CheckErrorResponse<ApiException_PostNodesFilesUploads>((WebException)e.Error);
                                if (e1.StatusCode == (int)HttpStatusCode.Unauthorized)
                                {
                                    try
                                    {
                                        RefreshOAuthToken(refreshRequest, currentOAuthToken.RefreshToken, null, brandingID, version, null);
                                        // The retry result replaces the error report for the
                                        // callback.
                                        var result = PostNodesFilesUploads(request, refreshRequest, brandingID, version, null);
                                        callback.RequestCompleted(result);
                                        return;
                                    }
                                    catch (WebException refEx)
                                    {
                                        e1 = CheckErrorResponse<ApiException_PostNodesFilesUploads>(refEx);
                                    }
                                }
                            }
                            catch (ApiException apiEx)
                            {
                                e1 = apiEx;
                            }
                            callback.RequestCompleted(e1);
                        }
                    };
                    client.UploadStringAsync(request.RequestUri, request.RequestMethod, request.SerializeMe());
                    return null;
                }
            }
        }

        /// <summary>
        /// Does a request for to transmit an file.
        /// </summary>
        /// <param name="request">The request object: Url to send the file and read results.</param>
        /// <returns>The object with the upload informations</returns>
        /// <exception cref="Newtonsoft.Json.JsonReaderException">Cannot parse the string to object. Wrong Json.</exception>
        /// <exception cref="Newtonsoft.Json.JsonSerializationException">Error on converting the string to the object.</exception>
        public static ResponsePostNodesFilesUploadsUploadId PostNodesFilesUploadsUploadId(RequestPostNodesFilesUploadsUploadsId request, RequestLoginOAuth refreshRequest, String brandingID, String version, IApiCallback callback)
        {
            // Sends one chunk as a byte body built by the request object. The client gets no
            // forced JSON content type.
            using (WebClient client = CreateClient(true, false, brandingID, version))
            {
                if (callback == null)
                {
                    try
                    {
                        // GenerateChunkPackage receives the client itself and supplies the bytes
                        // that UploadData sends with the request's method.
                        var result = client.UploadData(request.RequestUri, request.RequestMethod, request.GenerateChunkPackage(client));
                        // The byte response is decoded with the client's UTF-8 encoding before
                        // JSON parsing.
                        String resultString = client.Encoding.GetString(result);
                        return JsonConvert.DeserializeObject<ResponsePostNodesFilesUploadsUploadId>(resultString, jsonConvertSettings);
                    }
                    catch (WebException e)
                    {
                        ApiException apiEx = CheckErrorResponse<ApiException_PostNodesFilesUploadsUploadId>(e);
                        if (apiEx.StatusCode == (int)HttpStatusCode.Unauthorized)
                        {
                            try
                            {
                                RefreshOAuthToken(refreshRequest, currentOAuthToken.RefreshToken, null, brandingID, version, null);
                                // The recursive retry calls GenerateChunkPackage again on a fresh
                                // client, so the chunk body is rebuilt rather than reused.
                                return PostNodesFilesUploadsUploadId(request, refreshRequest, brandingID, version, callback);
                            }
                            catch (WebException refEx)
                            {
                                throw CheckErrorResponse<ApiException_PostNodesFilesUploadsUploadId>(refEx);
                            }
                        }
                        throw apiEx;
                    }
                }
                else
                {
                    // UploadDataCompleted delivers the response as bytes, which are decoded the
                    // same way as in the blocking branch.
                    client.UploadDataCompleted += delegate (Object s, UploadDataCompletedEventArgs e)
                    {
                        if (e.Error == null)
                        {
                            String resultString = client.Encoding.GetString(e.Result);

                            callback.RequestCompleted(JsonConvert.DeserializeObject<ResponsePostNodesFilesUploadsUploadId>(resultString, jsonConvertSettings));
                        }
                        else
                        {
                            ApiException e1;
                            try
                            {
                                e1 = CheckErrorResponse<ApiException_PostNodesFilesUploadsUploadId>((WebException)e.Error);
                                if (e1.StatusCode == (int)HttpStatusCode.Unauthorized)
                                {
                                    try
                                    {
                                        RefreshOAuthToken(refreshRequest, currentOAuthToken.RefreshToken, null, brandingID, version, null);
                                        // The blocking retry regenerates the chunk package and
                                        // uploads it again.
                                        var result = PostNodesFilesUploadsUploadId(request, refreshRequest, brandingID, version, null);
                                        callback.RequestCompleted(result);
                                        return;
                                    }
                                    catch (WebException refEx)
                                    {
                                        e1 = CheckErrorResponse<ApiException_PostNodesFilesUploadsUploadId>(refEx);
                                    }
                                }
                            }
                            catch (ApiException apiEx)
                            {
                                e1 = apiEx;
                            }
                            callback.RequestCompleted(e1);
                        }
                    };
                    // The chunk package is generated before the asynchronous upload starts.
                    client.UploadDataAsync(request.RequestUri, request.RequestMethod, request.GenerateChunkPackage(client));
                    return null;
                }
            }
        }

        /// <summary>
        /// Open an request Stream with the needed Url and to to get the request string.
        /// </summary>
        /// <param name="request">The request object: Url to send the file and read results.</param>
        /// <returns>The object[2] -> [0]: Stream to transmit schunk of file, [1]: Muliupart Boundary. If a callback is given -> NULL</returns>
        public static object[] PostNodesFilesUploadsUploadId_Stream(RequestPostNodesFilesUploadsUploadsId request, String brandingID, String version, IApiCallback callback)
        {
            // Prepares a streamed upload by opening the request body stream and returning it
            // together with the multipart boundary. Writing the multipart content is left to the
            // caller, and there is no 401 retry here.
            using (WebClient client = CreateClient(true, false, brandingID, version))
            {
                // With a callback nothing is sent, and null is returned at the end.
                if (callback == null)
                {
                    try
                    {
                        // The boundary is a fixed dash prefix followed by the current tick count
                        // in hex; ticks of 255 would append ff.
                        string boundary = "---------------------------" + DateTime.Now.Ticks.ToString("x");
                        // The same boundary must appear both in this header and in the body the
                        // caller writes.
                        client.Headers.Add("Content-Type", "multipart/form-data; boundary=" + boundary);

                        object[] handle = new object[2];
                        // OpenWrite returns a writable stream. The request completes when the
                        // caller closes that stream.
                        handle[0] = client.OpenWrite(request.RequestUri, request.RequestMethod);
                        // Element 0 holds the stream and element 1 the boundary string.
                        handle[1] = boundary;
                        return handle;
                    }
                    catch (WebException e)
                    {
                        // Failures while opening the stream are converted with the chunk-upload
                        // exception type.
                        throw CheckErrorResponse<ApiException_PostNodesFilesUploadsUploadId>(e);
                    }
                }
            }

            // Reached only in callback mode.
            return null;
        }

        /// <summary>
        /// Create a HttpWebRequest object for streaming to user service.
        /// </summary>
        /// <param name="boundary">The boundary used for multip part requests.</param>
        /// <param name="uploadId">Upload id is needed to transmit the chunky piece of file.</param>
        /// <param name="filename">The filename of the to sended file.</param>
        /// <param name="length">The length of the to sended file.</param>
        /// <returns>A object of HttpWebRequest class.</returns>
        public static HttpWebRequest PostNodesFilesUploadsUploadId_Client(String baseUri, String boundary, String uploadId, String filename, long length)
        {
            // This method does not go through CreateClient, so it applies the TLS protocol setting
            // itself.
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;
            // The URL is base URI, API prefix and upload path, followed by a slash and the upload
            // ID.
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(
                baseUri + ApiPathConfig.api_prefix + ApiPathConfig.api_nodes_files_uploads_uploadid_post + "/" + uploadId
            );
            // The boundary passed in must be the one used in the body the caller writes.
            request.ContentType = "multipart/form-data; boundary=" + boundary;
            request.Method = "POST";
            // ContentLength has to equal the number of bytes the caller writes; HttpWebRequest
            // rejects a write past it.
            request.ContentLength = length;
            // agent is the value cached by the first CreateClient call.
            request.UserAgent = agent;
            // The auth header is chosen as in CreateClient: the session token first, otherwise the
            // OAuth header.
            if (currentSdsAuthToken == null)
                request.Headers.Add("Authorization", currentOAuthToken.TokenType + " " + currentOAuthToken.AccessToken);
            else
                request.Headers.Add("X-Sds-Auth-Token", currentSdsAuthToken.Token);

            // Uses the system proxy with the default network credentials, as CreateClient does.
            var proxy = WebRequest.GetSystemWebProxy();
            proxy.Credentials = CredentialCache.DefaultNetworkCredentials;
            request.Proxy = proxy;

            // The request is returned unsent; the caller writes the body and reads the response.
            return request;
        }
        /// <summary>
        /// Does a request to finish an file upload.
        /// </summary>
        /// <param name="request">The request object: Url to finish the file upload.</param>
        /// <exception cref="Newtonsoft.Json.JsonReaderException">Cannot parse the string to object. Wrong Json.</exception>
        /// <exception cref="Newtonsoft.Json.JsonSerializationException">Error on converting the string to the object.</exception>
        public static ResponseNodesItem PutNodesFilesUploadsUploadId(RequestPutNodesFilesUploadsUploadId request, RequestLoginOAuth refreshRequest, String brandingID, String version, IApiCallback callback)
        {
            // Completes an upload with a JSON body and gets back the resulting file node.
            using (WebClient client = CreateClient(true, true, brandingID, version))
            {
                if (callback == null)
                {
                    try
                    {
                        // The final node item is parsed from the response.
                        var result = client.UploadString(request.RequestUri, request.RequestMethod, request.SerializeMe());
                        return JsonConvert.DeserializeObject<ResponseNodesItem>(result, jsonConvertSettings);
                    }
                    catch (WebException e)
                    {
                        ApiException apiEx = CheckErrorResponse<ApiException_PutNodesFilesUploadsUploadId>(e);
                        if (apiEx.StatusCode == (int)HttpStatusCode.Unauthorized)
                        {
                            try
                            {
                                RefreshOAuthToken(refreshRequest, currentOAuthToken.RefreshToken, null, brandingID, version, null);
                                // The retry repeats the completion call with the refreshed token.
                                return PutNodesFilesUploadsUploadId(request, refreshRequest, brandingID, version, callback);
                            }
                            catch (WebException refEx)
                            {
                                throw CheckErrorResponse<ApiException_PutNodesFilesUploadsUploadId>(refEx);
                            }
                        }
                        throw apiEx;
                    }
                }
                else
                {
                    // The async branch reports the node item or the converted error through the
                    // callback.
                    client.UploadStringCompleted += delegate (Object s, UploadStringCompletedEventArgs e)
                    {
                        if (e.Error == null)
                        {
                            callback.RequestCompleted(JsonConvert.DeserializeObject<ResponseNodesItem>(e.Result, jsonConvertSettings));
                        }
                        else
                        {
                            ApiException e1;
                            try
                            {   
                                e1 = CheckErrorResponse<ApiException_PutNodesFilesUploadsUploadId>((WebException)e.Error);
                                if (e1.StatusCode == (int)HttpStatusCode.Unauthorized)
                                {
                                    try
                                    {
                                        RefreshOAuthToken(refreshRequest, currentOAuthToken.RefreshToken, null, brandingID, version, null);
                                        // A blocking retry inside the handler sends the completion
                                        // request once more.
                                        var result = PutNodesFilesUploadsUploadId(request, refreshRequest, brandingID, version, null);
                                        callback.RequestCompleted(result);
                                        return;
                                    }
                                    catch (WebException refEx)
                                    {
                                        e1 = CheckErrorResponse<ApiException_PutNodesFilesUploadsUploadId>(refEx);
                                    }
                                }
                            }
                            catch (ApiException apiEx)
                            {
                                e1 = apiEx;
                            }
                            callback.RequestCompleted(e1);
                        }
                    };
                    client.UploadStringAsync(request.RequestUri, request.RequestMethod, request.SerializeMe());
                    return null;
                }
            }
        }
        /// <summary>
        /// Does a request to stop an upload process and set to aborted.
        /// </summary>
        /// <param name="request">The request object: Url to stop the file upload.</param>
        public static void DeleteNodesFilesUploadsUploadId(RequestDeleteNodesFilesUploadsUploadId request, RequestLoginOAuth refreshRequest, String brandingID, String version)
        {
            // Cancels an upload. It runs only in blocking mode, has no callback parameter, and
            // discards the response text.
            using (WebClient client = CreateClient(true, false, brandingID, version))
            {
                try
                {
                    client.UploadString(request.RequestUri, request.RequestMethod, request.SerializeMe());
                }
                catch (WebException e)
                {
                    ApiException apiEx = CheckErrorResponse<ApiException_DeleteNodesFilesUploadsUploadId>(e);
                    if (apiEx.StatusCode == (int)HttpStatusCode.Unauthorized)
                    {
                        try
                        {
                            RefreshOAuthToken(refreshRequest, currentOAuthToken.RefreshToken, null, brandingID, version, null);
                            // A successful retry ends the method without a value; its errors
                            // propagate.
                            DeleteNodesFilesUploadsUploadId(request, refreshRequest, brandingID, version);
                        }
                        catch (WebException refEx)
                        {
                            throw CheckErrorResponse<ApiException_DeleteNodesFilesUploadsUploadId>(refEx);
                        }
                    }
                    else
                    {
                        // Non-401 errors are thrown as
                        // ApiException_DeleteNodesFilesUploadsUploadId.
                        throw apiEx;
                    }
                }
            }
        }


        /// <summary>
        /// Does a request for fetching the KeyPair of Room Id.
        /// </summary>
        /// <param name="request">The request object: Url to function.</param>
        /// <returns>The object with the resources</returns>
        /// <exception cref="Newtonsoft.Json.JsonReaderException">Cannot parse the string to object. Wrong Json.</exception>
        /// <exception cref="Newtonsoft.Json.JsonSerializationException">Error on converting the string to the object.</exception>
        public static ResponseGetNodesRoomsRoomIdKeyPair GetNodesRoomsRoomIdKeyPair(RequestGetNodesRoomsRoomIdKeyPair request, RequestLoginOAuth refreshRequest, String brandingID, String version, IApiCallback callback)
        {
            // Fetches the room's key pair from the request's full URI, with refresh and retry on a
            // 401.
            using (WebClient client = CreateClient(true, false, brandingID, version))
            {
                if (callback == null)
                {
                    try
                    {
                        var result = client.DownloadString(request.RequestUri);
                        return JsonConvert.DeserializeObject<ResponseGetNodesRoomsRoomIdKeyPair>(result, jsonConvertSettings);
                    }
                    catch (WebException e)
                    {
                        ApiException apiEx = CheckErrorResponse<ApiException_GetNodesRoomsRoomIdKeyPair>(e);
                        if (apiEx.StatusCode == (int)HttpStatusCode.Unauthorized)
                        {
                            try
                            {
                                RefreshOAuthToken(refreshRequest, currentOAuthToken.RefreshToken, null, brandingID, version, null);
                                // After a refresh, the key pair comes from the repeated call.
                                return GetNodesRoomsRoomIdKeyPair(request, refreshRequest, brandingID, version, callback);
                            }
                            catch (WebException refEx)
                            {
                                throw CheckErrorResponse<ApiException_GetNodesRoomsRoomIdKeyPair>(refEx);
                            }
                        }
                        throw apiEx;
                    }
                }
                else
                {
                    client.DownloadStringCompleted += delegate (Object s, DownloadStringCompletedEventArgs e)
                    {
                        if (e.Error == null)
                        {
                            callback.RequestCompleted(JsonConvert.DeserializeObject<ResponseGetNodesRoomsRoomIdKeyPair>(e.Result, jsonConvertSettings));
                        }
                        else
                        {
                            ApiException e1;
                            try
                            {
                                e1 = CheckErrorResponse<ApiException_GetNodesRoomsRoomIdKeyPair>((WebException)e.Error);
                                if (e1.StatusCode == (int)HttpStatusCode.Unauthorized)
                                {
                                    try
                                    {
                                        RefreshOAuthToken(refreshRequest, currentOAuthToken.RefreshToken, null, brandingID, version, null);
                                        // Blocking retry inside the handler; the key pair is
                                        // reported through the callback.
                                        var result = GetNodesRoomsRoomIdKeyPair(request, refreshRequest, brandingID, version, null);
                                        callback.RequestCompleted(result);
                                        return;
                                    }
                                    catch (WebException refEx)
                                    {
                                        e1 = CheckErrorResponse<ApiException_GetNodesRoomsRoomIdKeyPair>(refEx);
                                    }
                                }
                            }
                            catch (ApiException apiEx)
                            {
                                e1 = apiEx;
                            }
                            callback.RequestCompleted(e1);
                        }
                    };
                    // The async download starts after the handler is attached, and null is
                    // returned right away.
                    client.DownloadStringAsync(request.RequestUri);

                    return null;
                }
            }

        }

        /// <summary>
        /// Lists missing file keys with the same blocking and async shape as the other GETs, using
        /// ApiException_GetNodesMissingFileKeys for errors.
        /// </summary>
        public static ResponseGetNodesMissingFileKeys GetNodesMissingFileKeys(RequestGetNodesMissingFileKeys request, RequestLoginOAuth refreshRequest, String brandingID, String version, IApiCallback callback)
        {
            using (WebClient client = CreateClient(true, false, brandingID, version))
            {
                if (callback == null)
                {
                    try
                    {
                        var result = client.DownloadString(request.RequestUri);
                        return JsonConvert.DeserializeObject<ResponseGetNodesMissingFileKeys>(result, jsonConvertSettings);
                    }
                    catch (WebException e)
                    {
                        ApiException apiEx = CheckErrorResponse<ApiException_GetNodesMissingFileKeys>(e);
                        if (apiEx.StatusCode == (int)HttpStatusCode.Unauthorized)
                        {
                            try
                            {
                                RefreshOAuthToken(refreshRequest, currentOAuthToken.RefreshToken, null, brandingID, version, null);
                                // After a refresh, the list comes from the repeated call.
                                return GetNodesMissingFileKeys(request, refreshRequest, brandingID, version, callback);
                            }
                            catch (WebException refEx)
                            {
                                throw CheckErrorResponse<ApiException_GetNodesMissingFileKeys>(refEx);
                            }
                        }
                        throw apiEx;
                    }
                }
                else
                {
                    client.DownloadStringCompleted += delegate (Object s, DownloadStringCompletedEventArgs e)
                    {
                        if (e.Error == null)
                        {
                            callback.RequestCompleted(JsonConvert.DeserializeObject<ResponseGetNodesMissingFileKeys>(e.Result, jsonConvertSettings));
                        }
                        else
                        {
                            ApiException e1;
                            try
                            {
                                e1 = CheckErrorResponse<ApiException_GetNodesMissingFileKeys>((WebException)e.Error);
                                if (e1.StatusCode == (int)HttpStatusCode.Unauthorized)
                                {
                                    try
                                    {
                                        RefreshOAuthToken(refreshRequest, currentOAuthToken.RefreshToken, null, brandingID, version, null);
                                        // The retry result is reported in place of the error.
                                        var result = GetNodesMissingFileKeys(request, refreshRequest, brandingID, version, null);
                                        callback.RequestCompleted(result);
                                        return;
                                    }
                                    catch (WebException refEx)
                                    {
                                        e1 = CheckErrorResponse<ApiException_GetNodesMissingFileKeys>(refEx);
                                    }
                                }
                            }
                            catch (ApiException apiEx)
                            {
                                e1 = apiEx;
                            }
                            callback.RequestCompleted(e1);
                        }
                    };
                    client.DownloadStringAsync(request.RequestUri);

                    return null;
                }
            }

        }
        

        /// <summary>
        /// Posts file keys as JSON. It runs only in blocking mode and discards the response text.
        /// </summary>
        public static void PostNodesFilesKeys(RequestPostNodesFilesKeys request, RequestLoginOAuth refreshRequest, String brandingID, String version)
        {
            using (WebClient client = CreateClient(true, true, brandingID, version))
            {
                try
                {
                    client.UploadString(request.RequestUri, request.RequestMethod, request.SerializeMe());
                }
                catch (WebException e)
                {
                    var apiEx = CheckErrorResponse<ApiException_PostNodesFilesKeys>(e);
                    if (apiEx.StatusCode == (int)HttpStatusCode.Unauthorized)
                    {
                        try
                        {
                            RefreshOAuthToken(refreshRequest, currentOAuthToken.RefreshToken, null, brandingID, version, null);
                            // A successful retry after the refresh ends the catch block without a
                            // value.
                            PostNodesFilesKeys(request, refreshRequest, brandingID, version);
                        }
                        catch (WebException refEx)
                        {
                            throw CheckErrorResponse<ApiException_PostNodesFilesKeys>(refEx);
                        }
                    }
                    else
                    {
                        // Non-401 errors are thrown as ApiException_PostNodesFilesKeys.
                        throw apiEx;
                    }
                }
            }
        }

        /// <summary>
        /// Does a request for fetching the user file key of file specific by id.
        /// </summary>
        /// <param name="request">The request object: Url to function.</param>
        /// <returns>The object with the resources</returns>
        /// <exception cref="Newtonsoft.Json.JsonReaderException">Cannot parse the string to object. Wrong Json.</exception>
        /// <exception cref="Newtonsoft.Json.JsonSerializationException">Error on converting the string to the object.</exception>
        /// <exception cref="SdsApi.Model.Response.Exception.ApiException_GetNodesFilesFileIdUserFileKey" />
        public static FileKey GetNodesFilesFileIdUserFileKey(RequestGetNodesFilesFileIdUserFileKey request, RequestLoginOAuth refreshRequest, String brandingID, String version, IApiCallback callback)
        {
            // Fetches the user's file key for one file and parses it directly into FileKey.
            using (WebClient client = CreateClient(true, false, brandingID, version))
            {
                if (callback == null)
                {
                    try
                    {
                        var result = client.DownloadString(request.RequestUri);
                        return JsonConvert.DeserializeObject<FileKey>(result, jsonConvertSettings);
                    }
                    catch (WebException e)
                    {
                        ApiException apiEx = CheckErrorResponse<ApiException_GetNodesFilesFileIdUserFileKey>(e);
                        if (apiEx.StatusCode == (int)HttpStatusCode.Unauthorized)
                        {
                            try
                            {
                                RefreshOAuthToken(refreshRequest, currentOAuthToken.RefreshToken, null, brandingID, version, null);
                                // After a refresh, the file key comes from the repeated call.
                                return GetNodesFilesFileIdUserFileKey(request, refreshRequest, brandingID, version, callback);
                            }
                            catch (WebException refEx)
                            {
                                throw CheckErrorResponse<ApiException_GetNodesFilesFileIdUserFileKey>(refEx);
                            }
                        }
                        throw apiEx;
                    }
                }
                else
                {
                    client.DownloadStringCompleted += delegate (Object s, DownloadStringCompletedEventArgs e)
                    {
                        if (e.Error == null)
                        {
                            callback.RequestCompleted(JsonConvert.DeserializeObject<FileKey>(e.Result, jsonConvertSettings));
                        }
                        else
                        {
                            ApiException e1;
                            try
                            {
                                e1 = CheckErrorResponse<ApiException_GetNodesFilesFileIdUserFileKey>((WebException)e.Error);
                                if (e1.StatusCode == (int)HttpStatusCode.Unauthorized)
                                {
                                    try
                                    {
                                        RefreshOAuthToken(refreshRequest, currentOAuthToken.RefreshToken, null, brandingID, version, null);
                                        // Blocking retry inside the handler; the file key is
                                        // reported through the callback.
                                        var result = GetNodesFilesFileIdUserFileKey(request, refreshRequest, brandingID, version, null);
                                        callback.RequestCompleted(result);
                                        return;
                                    }
                                    catch (WebException refEx)
                                    {
                                        e1 = CheckErrorResponse<ApiException_GetNodesFilesFileIdUserFileKey>(refEx);
                                    }
                                }
                            }
                            catch (ApiException apiEx)
                            {
                                e1 = apiEx;
                            }
                            callback.RequestCompleted(e1);
                        }
                    };
                    client.DownloadStringAsync(request.RequestUri);

                    return null;
                }
            }

        }
        /// <summary>
        /// Does a request for fetching the shares downloads resources.
        /// </summary>
        /// <param name="request">The request object: Url to get the shares.</param>
        /// <returns>The object with the resources</returns>
        /// <exception cref="Newtonsoft.Json.JsonReaderException">Cannot parse the string to object. Wrong Json.</exception>
        /// <exception cref="Newtonsoft.Json.JsonSerializationException">Error on converting the string to the object.</exception>
        /// <exception cref="SdsApi.Model.Response.Exception.ApiException_GetSharesDownloads" />
        public static ResponseGetSharesDownloads GetSharesDownloads(RequestGetSharesDownloads request, RequestLoginOAuth refreshRequest, String brandingID, String version, IApiCallback callback)
        {
            // Lists download shares from the request's full URI with the same retry scheme.
            using (WebClient client = CreateClient(true, false, brandingID, version))
            {
                if (callback == null)
                {
                    try
                    {
                        var result = client.DownloadString(request.RequestUri);
                        return JsonConvert.DeserializeObject<ResponseGetSharesDownloads>(result, jsonConvertSettings);
                    }
                    catch (WebException e)
                    {
                        ApiException apiEx = CheckErrorResponse<ApiException_GetSharesDownloads>(e);
                        if (apiEx.StatusCode == (int)HttpStatusCode.Unauthorized)
                        {
                            try
                            {
                                RefreshOAuthToken(refreshRequest, currentOAuthToken.RefreshToken, null, brandingID, version, null);
                                // After a refresh, the share list comes from the repeated call.
                                return GetSharesDownloads(request, refreshRequest, brandingID, version, callback);
                            }
                            catch (WebException refEx)
                            {
                                throw CheckErrorResponse<ApiException_GetSharesDownloads>(refEx);
                            }
                        }
                        throw apiEx;
                    }
                }
                else
                {
                    client.DownloadStringCompleted += delegate (Object s, DownloadStringCompletedEventArgs e)
                    {
                        if (e.Error == null)
                        {
                            callback.RequestCompleted(JsonConvert.DeserializeObject<ResponseGetSharesDownloads>(e.Result, jsonConvertSettings));
                        }
                        else
                        {
                            ApiException e1;
                            try
                            {
                                e1 = CheckErrorResponse<ApiException_GetSharesDownloads>((WebException)e.Error);
                                if (e1.StatusCode == (int)HttpStatusCode.Unauthorized)
                                {
                                    try
                                    {
                                        RefreshOAuthToken(refreshRequest, currentOAuthToken.RefreshToken, null, brandingID, version, null);
                                        var result = GetSharesDownloads(request, refreshRequest, brandingID, version, null);
                                        callback.RequestCompleted(result);
                                        return;
                                    }
                                    catch (WebException refEx)
                                    {
                                        e1 = CheckErrorResponse<ApiException_GetSharesDownloads>(refEx);
                                    }
                                }
                            }
                            catch (ApiException apiEx)
                            {
                                e1 = apiEx;
                            }
                            callback.RequestCompleted(e1);
                        }
                    };
                    client.DownloadStringAsync(request.RequestUri);
                    return null;
                }
            }
        }
        /// <summary>
        /// Does a request for fetching the new created download share.
        /// </summary>
        /// <param name="request">The request object: Url to create the share.</param>
        /// <returns>The object with the new share informations</returns>
        /// <exception cref="Newtonsoft.Json.JsonReaderException">Cannot parse the string to object. Wrong Json.</exception>
        /// <exception cref="Newtonsoft.Json.JsonSerializationException">Error on converting the string to the object.</exception>
        /// <exception cref="SdsApi.Model.Response.Exception.ApiException_PostSharesDownloads" />
        public static ResponsePostSharesDownloads PostSharesDownloads(RequestPostSharesDownloads request, RequestLoginOAuth refreshRequest, String brandingID, String version, IApiCallback callback)
        {
            // Creates a download share from the serialized request, sent as JSON.
            using (WebClient client = CreateClient(true, true, brandingID, version))
            {
                if (callback == null)
                {
                    try
                    {
                        var result = client.UploadString(request.RequestUri, request.RequestMethod, request.SerializeMe());
                        return JsonConvert.DeserializeObject<ResponsePostSharesDownloads>(result, jsonConvertSettings);
                    }
                    catch (WebException e)
                    {
                        ApiException apiEx = CheckErrorResponse<ApiException_PostSharesDownloads>(e);
                        if (apiEx.StatusCode == (int)HttpStatusCode.Unauthorized)
                        {
                            try
                            {
                                RefreshOAuthToken(refreshRequest, currentOAuthToken.RefreshToken, null, brandingID, version, null);
                                // The retry re-sends the same share request with the refreshed
                                // token.
                                return PostSharesDownloads(request, refreshRequest, brandingID, version, callback);
                            }
                            catch (WebException refEx)
                            {
                                throw CheckErrorResponse<ApiException_PostSharesDownloads>(refEx);
                            }
                        }
                        throw apiEx;
                    }
                }
                else
                {
                    client.UploadStringCompleted += delegate (Object s, UploadStringCompletedEventArgs e)
                    {
                        if (e.Error == null)
                        {
                            callback.RequestCompleted(JsonConvert.DeserializeObject<ResponsePostSharesDownloads>(e.Result, jsonConvertSettings));
                        }
                        else
                        {
                            ApiException e1;
                            try
                            {
                                e1 = CheckErrorResponse<ApiException_PostSharesDownloads>((WebException)e.Error);
                                if (e1.StatusCode == (int)HttpStatusCode.Unauthorized)
                                {
                                    try
                                    {
                                        RefreshOAuthToken(refreshRequest, currentOAuthToken.RefreshToken, null, brandingID, version, null);
                                        var result = PostSharesDownloads(request, refreshRequest, brandingID, version, null);
                                        callback.RequestCompleted(result);
                                        return;
                                    }
                                    catch (WebException refEx)
                                    {
                                        e1 = CheckErrorResponse<ApiException_PostSharesDownloads>(refEx);
                                    }
                                }
                            }
                            catch (ApiException apiEx)
                            {
                                e1 = apiEx;
                            }
                            callback.RequestCompleted(e1);
                        }
                    };
                    client.UploadStringAsync(request.RequestUri, request.RequestMethod, request.SerializeMe());
                    return null;
                }
            }
        }
        /// <summary>
        /// Does a request to delete an specifc download share.
        /// </summary>
        /// <param name="request">The request object: Url to delete the share.</param>
        /// <exception cref="Newtonsoft.Json.JsonReaderException">Cannot parse the string to object. Wrong Json.</exception>
        /// <exception cref="Newtonsoft.Json.JsonSerializationException">Error on converting the string to the object.</exception>
        /// <exception cref="SdsApi.Model.Response.Exception.ApiException_DeleteSharesDownloadsShareId" />
        public static void DeleteSharesDownloadsShareId(RequestDeleteSharesDownloadsShareId request, RequestLoginOAuth refreshRequest, String brandingID, String version)
        {
            // Deletes a download share. It runs only in blocking mode, sends the serialized
            // request as body and discards the response.
            using (WebClient client = CreateClient(true, false, brandingID, version))
            {
                try
                {
                    client.UploadString(request.RequestUri, request.RequestMethod, request.SerializeMe());
                }
                catch (WebException e)
                {
                    ApiException apiEx = CheckErrorResponse<ApiException_DeleteSharesDownloadsShareId>(e);
                    if (apiEx.StatusCode == (int)HttpStatusCode.Unauthorized)
                    {
                        try
                        {
                            RefreshOAuthToken(refreshRequest, currentOAuthToken.RefreshToken, null, brandingID, version, null);
                            // A successful retry ends the method without a value.
                            DeleteSharesDownloadsShareId(request, refreshRequest, brandingID, version);
                        }
                        catch (WebException refEx)
                        {
                            throw CheckErrorResponse<ApiException_DeleteSharesDownloadsShareId>(refEx);
                        }
                    }
                    else
                    {
                        throw apiEx;
                    }
                }
            }
        }
        /// <summary>
        /// Does a request for fetching the shares uploads resources.
        /// </summary>
        /// <param name="request">The request object: Url to get the shares.</param>
        /// <returns>The object with the resources</returns>
        /// <exception cref="Newtonsoft.Json.JsonReaderException">Cannot parse the string to object. Wrong Json.</exception>
        /// <exception cref="Newtonsoft.Json.JsonSerializationException">Error on converting the string to the object.</exception>
        /// <exception cref="SdsApi.Model.Response.Exception.ApiException_GetSharesUploads" />
        public static ResponseGetSharesUploads GetSharesUploads(RequestGetSharesUploads request, RequestLoginOAuth refreshRequest, String brandingID, String version, IApiCallback callback)
        {
            // Lists upload shares from the request's full URI.
            using (WebClient client = CreateClient(true, false, brandingID, version))
            {
                if (callback == null)
                {
                    try
                    {
                        var result = client.DownloadString(request.RequestUri);
                        return JsonConvert.DeserializeObject<ResponseGetSharesUploads>(result, jsonConvertSettings);
                    }
                    catch (WebException e)
                    {
                        ApiException apiEx = CheckErrorResponse<ApiException_GetSharesUploads>(e);
                        if (apiEx.StatusCode == (int)HttpStatusCode.Unauthorized)
                        {
                            try
                            {
                                RefreshOAuthToken(refreshRequest, currentOAuthToken.RefreshToken, null, brandingID, version, null);
                                // After a refresh, the list comes from the repeated call.
                                return GetSharesUploads(request, refreshRequest, brandingID, version, callback);
                            }
                            catch (WebException refEx)
                            {
                                throw CheckErrorResponse<ApiException_GetSharesUploads>(refEx);
                            }
                        }
                        throw apiEx;
                    }
                }
                else
                {
                    client.DownloadStringCompleted += delegate (Object s, DownloadStringCompletedEventArgs e)
                    {
                        if (e.Error == null)
                        {
                            callback.RequestCompleted(JsonConvert.DeserializeObject<ResponseGetSharesUploads>(e.Result, jsonConvertSettings));
                        }
                        else
                        {
                            ApiException e1;
                            try
                            {
                                e1 = CheckErrorResponse<ApiException_GetSharesUploads>((WebException)e.Error);
                                if (e1.StatusCode == (int)HttpStatusCode.Unauthorized)
                                {
                                    try
                                    {
                                        RefreshOAuthToken(refreshRequest, currentOAuthToken.RefreshToken, null, brandingID, version, null);
                                        var result = GetSharesUploads(request, refreshRequest, brandingID, version, null);
                                        callback.RequestCompleted(result);
                                        return;
                                    }
                                    catch (WebException refEx)
                                    {
                                        e1 = CheckErrorResponse<ApiException_GetSharesUploads>(refEx);
                                    }
                                }
                            }
                            catch (ApiException apiEx)
                            {
                                e1 = apiEx;
                            }
                            callback.RequestCompleted(e1);
                        }
                    };
                    client.DownloadStringAsync(request.RequestUri);
                    return null;
                }
            }
        }

        /// <summary>
        /// Does a request for create a new file upload.
        /// </summary>
        /// <param name="request">The request object: Url to create the upload share.</param>
        /// <returns>The object with the upload informations</returns>
        /// <exception cref="Newtonsoft.Json.JsonReaderException">Cannot parse the string to object. Wrong Json.</exception>
        /// <exception cref="Newtonsoft.Json.JsonSerializationException">Error on converting the string to the object.</exception>
        /// <exception cref="SdsApi.Model.Response.Exception.ApiException_PostSharesUploads" />
        public static ResponseSharesUploadsItem PostSharesUploads(RequestPostSharesUploads request, RequestLoginOAuth refreshRequest, String brandingID, String version, IApiCallback callback)
        {
            // Creates an upload share from the JSON body and parses the new share item.
            using (WebClient client = CreateClient(true, true, brandingID, version))
            {
                if (callback == null)
                {
                    try
                    {
                        var result = client.UploadString(request.RequestUri, request.RequestMethod, request.SerializeMe());
                        return JsonConvert.DeserializeObject<ResponseSharesUploadsItem>(result, jsonConvertSettings);
                    }
                    catch (WebException e)
                    {
                        ApiException apiEx = CheckErrorResponse<ApiException_PostSharesUploads>(e);
                        if (apiEx.StatusCode == (int)HttpStatusCode.Unauthorized)
                        {
                            try
                            {
                                RefreshOAuthToken(refreshRequest, currentOAuthToken.RefreshToken, null, brandingID, version, null);
                                // The retry re-sends the same share request.
                                return PostSharesUploads(request, refreshRequest, brandingID, version, callback);
                            }
                            catch (WebException refEx)
                            {
                                throw CheckErrorResponse<ApiException_PostSharesUploads>(refEx);
                            }
                        }
                        throw apiEx;
                    }
                }
                else
                {
                    client.UploadStringCompleted += delegate (Object s, UploadStringCompletedEventArgs e)
                    {
                        if (e.Error == null)
                        {
                            callback.RequestCompleted(JsonConvert.DeserializeObject<ResponseSharesUploadsItem>(e.Result, jsonConvertSettings));
                        }
                        else
                        {
                            ApiException e1;
                            try
                            {
                                e1 = CheckErrorResponse<ApiException_PostSharesUploads>((WebException)e.Error);
                                if (e1.StatusCode == (int)HttpStatusCode.Unauthorized)
                                {
                                    try
                                    {
                                        RefreshOAuthToken(refreshRequest, currentOAuthToken.RefreshToken, null, brandingID, version, null);
                                        // The retry result is reported in place of the error.
                                        var result = PostSharesUploads(request, refreshRequest, brandingID, version, null);
                                        callback.RequestCompleted(result);
                                        return;
                                    }
                                    catch (WebException refEx)
                                    {
                                        e1 = CheckErrorResponse<ApiException_PostSharesUploads>(refEx);
                                    }
                                }
                            }
                            catch (ApiException apiEx)
                            {
                                e1 = apiEx;
                            }
                            callback.RequestCompleted(e1);
                        }
                    };
                    client.UploadStringAsync(request.RequestUri, request.RequestMethod, request.SerializeMe());
                    return null;
                }
            }
        }





        /// <summary>
        /// Does a request to logout current session.
        /// </summary>
        /// <param name="request">The request object: Url to logout.</param>
        public static Boolean PostUserLogout(RequestPostUserLogout request, String brandingID, String version)
        {
            // With an OAuth token, logout is local only. No server call is made; the OAuth token,
            // user info and status are cleared, and currentSdsAuthToken is left untouched.
            if (currentOAuthToken != null)
            {
                currentOAuthToken = null;
                currentUserInfo = null;
                currentConnectionStatus = ApiConnectionStatus.NotLoggedIn;
                return true;
            }
            else
            {

                // Session logout: the client is built before the token is cleared, so the logout
                // request still carries X-Sds-Auth-Token. With no token at all, CreateClient
                // throws the missing-token exception instead.
                using (WebClient client = CreateClient(true, false, brandingID, version))
                {
                    try
                    {
                        // Local state is cleared before the server call, so the user counts as
                        // logged out whether or not the request succeeds.
                        currentConnectionStatus = ApiConnectionStatus.NotLoggedIn;
                        currentSdsAuthToken = null;
                        currentUserInfo = null;

                        // Sends the serialized logout body so the server ends the session; its
                        // response is ignored.
                        client.UploadString(request.RequestUri, request.RequestMethod, request.SerializeMe());
                        return true;
                    }
                    catch (WebException)
                    {
                        // Server or network errors still return true, since the local state is
                        // already cleared.
                        return true;
                    }
                }
            }
        }

        /// <summary>
        /// Does a request for fetching the actual user account informations.
        /// </summary>
        /// <param name="request">The request object: Url to the user account</param>
        /// <returns>The object with the user account informations</returns>
        /// <exception cref="Newtonsoft.Json.JsonReaderException">Cannot parse the string to object. Wrong Json.</exception>
        /// <exception cref="Newtonsoft.Json.JsonSerializationException">Error on converting the string to the object.</exception>
        /// <exception cref="SdsApi.Model.Response.Exception.ApiException_GetUserAccount" />
        public static ResponseGetUserAccount GetUserAccount(RequestGetUserAccount request, RequestLoginOAuth refreshRequest, String brandingID, String version, IApiCallback callback)
        {
            // Loads the current user's account and keeps it in currentUserInfo. It is also the
            // last step of the OAuth login and of each refresh, and there it sets
            // currentConnectionStatus.
            using (WebClient client = CreateClient(true, false, brandingID, version))
            {
                if (callback == null)
                {
                    try
                    {
                        var result = client.DownloadString(request.RequestUri);

                        // The account is stored before the status changes to LoggedIn.
                        currentUserInfo = JsonConvert.DeserializeObject<ResponseGetUserAccount>(result, jsonConvertSettings);
                        currentConnectionStatus = ApiConnectionStatus.LoggedIn;

                        return currentUserInfo;
                    }
                    catch (WebException e)
                    {
                        ApiException apiEx = CheckErrorResponse<ApiException_GetUserAccount>(e);
                        if (apiEx.StatusCode == (int)HttpStatusCode.Unauthorized)
                        {
                            try
                            {
                                // A 401 here triggers a refresh. Because RefreshOAuthToken itself
                                // calls GetUserAccount, the account is loaded inside the refresh
                                // and then again by the retry.
                                RefreshOAuthToken(refreshRequest, currentOAuthToken.RefreshToken, null, brandingID, version, null);
                                return GetUserAccount(request, refreshRequest, brandingID, version, callback);
                            }
                            catch (WebException refEx)
                            {
                                // Unlike most endpoints, failures here also mark the connection as
                                // LoginFailed.
                                currentConnectionStatus = ApiConnectionStatus.LoginFailed;
                                throw CheckErrorResponse<ApiException_GetUserAccount>(refEx);
                            }
                        }
                            
                        currentConnectionStatus = ApiConnectionStatus.LoginFailed;
                        throw apiEx;
                    }
                }
                else
                {
                    // Async branch: the account is stored and LoggedIn set before the callback
                    // runs.
                    client.DownloadStringCompleted += delegate (Object s, DownloadStringCompletedEventArgs e)
                    {
                        if (e.Error == null)
                        {
                            currentUserInfo = JsonConvert.DeserializeObject<ResponseGetUserAccount>(e.Result, jsonConvertSettings);
                            currentConnectionStatus = ApiConnectionStatus.LoggedIn;

                            callback.RequestCompleted(currentUserInfo);
                        }
                        else
                        {
                            ApiException e1;
                            try
                            {
                                e1 = CheckErrorResponse<ApiException_GetUserAccount>((WebException)e.Error);
                                if (e1.StatusCode == (int)HttpStatusCode.Unauthorized)
                                {
                                    try
                                    {
                                        RefreshOAuthToken(refreshRequest, currentOAuthToken.RefreshToken, null, brandingID, version, null);
                                        // The blocking retry inside the handler also stores the
                                        // account before its result is reported.
                                        var result = GetUserAccount(request, refreshRequest, brandingID, version, null);
                                        callback.RequestCompleted(result);
                                        return;
                                    }
                                    catch (WebException refEx)
                                    {
                                        currentConnectionStatus = ApiConnectionStatus.LoginFailed;
                                        e1 = CheckErrorResponse<ApiException_GetUserAccount>(refEx);
                                    }
                                }
                            }
                            catch (ApiException apiEx)
                            {
                                // Any ApiException from the conversion, the refresh or the retry
                                // marks LoginFailed before it is reported.
                                currentConnectionStatus = ApiConnectionStatus.LoginFailed;
                                e1 = apiEx;
                            }

                            callback.RequestCompleted(e1);
                        }
                    };
                    client.DownloadStringAsync(request.RequestUri);
                    return null;
                }                
            }
        }
        /// <summary>
        /// Does a request for fetching KeyPair from public user account.
        /// </summary>
        /// <param name="request">The request object: Url to get key</param>
        /// <returns>The object with the key informations</returns>
        /// <exception cref="Newtonsoft.Json.JsonReaderException">Cannot parse the string to object. Wrong Json.</exception>
        /// <exception cref="Newtonsoft.Json.JsonSerializationException">Error on converting the string to the object.</exception>
        /// <exception cref="SdsApi.Model.Response.Exception.ApiException_GetUserAccountCustomerKeyPair" />
        public static ResponseGetUserAccountCustomerKeyPair GetUserAccountCustomerKeyPair(RequestGetUserAccountCustomerKeyPair request, RequestLoginOAuth refreshRequest, String brandingID, String version, IApiCallback callback)
        {
            // Fetches the customer key pair with the usual refresh and retry on a 401.
            using (WebClient client = CreateClient(true, false, brandingID, version))
            {
                if (callback == null)
                {
                    try
                    {
                        var result = client.DownloadString(request.RequestUri);
                        return JsonConvert.DeserializeObject<ResponseGetUserAccountCustomerKeyPair>(result, jsonConvertSettings);
                    }
                    catch (WebException e)
                    {
                        ApiException apiEx = CheckErrorResponse<ApiException_GetUserAccountCustomerKeyPair>(e);
                        if (apiEx.StatusCode == (int)HttpStatusCode.Unauthorized)
                        {
                            try
                            {
                                RefreshOAuthToken(refreshRequest, currentOAuthToken.RefreshToken, null, brandingID, version, null);
                                // After a refresh, the key pair comes from the repeated call.
                                return GetUserAccountCustomerKeyPair(request, refreshRequest, brandingID, version, callback);
                            }
                            catch (WebException refEx)
                            {
                                throw CheckErrorResponse<ApiException_GetUserAccountCustomerKeyPair>(refEx);
                            }
                        }
                        throw apiEx;
                    }
                }
                else
                {
                    client.DownloadStringCompleted += delegate (Object s, DownloadStringCompletedEventArgs e)
                    {
                        if (e.Error == null)
                        {
                            callback.RequestCompleted(JsonConvert.DeserializeObject<ResponseGetUserAccountCustomerKeyPair>(e.Result, jsonConvertSettings));
                        }
                        else
                        {
                            ApiException e1;
                            try
                            {
                                e1 = CheckErrorResponse<ApiException_GetUserAccountCustomerKeyPair>((WebException)e.Error);
                                if (e1.StatusCode == (int)HttpStatusCode.Unauthorized)
                                {
                                    try
                                    {
                                        RefreshOAuthToken(refreshRequest, currentOAuthToken.RefreshToken, null, brandingID, version, null);
                                        // Blocking retry inside the handler; the key pair is
                                        // reported through the callback.
                                        var result = GetUserAccountCustomerKeyPair(request, refreshRequest, brandingID, version, null);
                                        callback.RequestCompleted(result);
                                        return;
                                    }
                                    catch (WebException refEx)
                                    {
                                        e1 = CheckErrorResponse<ApiException_GetUserAccountCustomerKeyPair>(refEx);
                                    }
                                }
                            }
                            catch (ApiException apiEx)
                            {
                                e1 = apiEx;
                            }
                            callback.RequestCompleted(e1);
                        }
                    };
                    client.DownloadStringAsync(request.RequestUri);
                    return null;
                }
            }
        }

        /// <summary>
        /// Does a request for fetching user's KeyPair from public user account.
        /// </summary>
        /// <param name="request">The request object: Url to get key</param>
        /// <returns>The object with the key informations</returns>
        /// <exception cref="Newtonsoft.Json.JsonReaderException">Cannot parse the string to object. Wrong Json.</exception>
        /// <exception cref="Newtonsoft.Json.JsonSerializationException">Error on converting the string to the object.</exception>
        /// <exception cref="SdsApi.Model.Response.Exception.ApiException_GetUserAccountKeyPair" />
        public static ResponseGetUserAccountKeyPair GetUserAccountKeyPair(RequestGetUserAccountKeyPair request, RequestLoginOAuth refreshRequest, String brandingID, String version, IApiCallback callback)
        {
            // Fetches the user's own key pair; errors use ApiException_GetUserAccountKeyPair.
            using (WebClient client = CreateClient(true, false, brandingID, version))
            {
                if (callback == null)
                {
                    try
                    {
                        var result = client.DownloadString(request.RequestUri);
                        return JsonConvert.DeserializeObject<ResponseGetUserAccountKeyPair>(result, jsonConvertSettings);
                    }
                    catch (WebException e)
                    {
                        ApiException apiEx = CheckErrorResponse<ApiException_GetUserAccountKeyPair>(e);
                        if (apiEx.StatusCode == (int)HttpStatusCode.Unauthorized)
                        {
                            try
                            {
                                RefreshOAuthToken(refreshRequest, currentOAuthToken.RefreshToken, null, brandingID, version, null);
                                // After a refresh, the key pair comes from the repeated call.
                                return GetUserAccountKeyPair(request, refreshRequest, brandingID, version, callback);
                            }
                            catch (WebException refEx)
                            {
                                throw CheckErrorResponse<ApiException_GetUserAccountKeyPair>(refEx);
                            }
                        }
                        throw apiEx;
                    }
                }
                else
                {
                    client.DownloadStringCompleted += delegate (Object s, DownloadStringCompletedEventArgs e)
                    {
                        if (e.Error == null)
                        {
                            callback.RequestCompleted(JsonConvert.DeserializeObject<ResponseGetUserAccountKeyPair>(e.Result, jsonConvertSettings));
                        }
                        else
                        {
                            ApiException e1;
                            try
                            {
                                e1 = CheckErrorResponse<ApiException_GetUserAccountKeyPair>((WebException)e.Error);
                                if (e1.StatusCode == (int)HttpStatusCode.Unauthorized)
                                {
                                    try
                                    {
                                        RefreshOAuthToken(refreshRequest, currentOAuthToken.RefreshToken, null, brandingID, version, null);
                                        // The retry result is reported in place of the error.
                                        var result = GetUserAccountKeyPair(request, refreshRequest, brandingID, version, null);
                                        callback.RequestCompleted(result);
                                        return;
                                    }
                                    catch (WebException refEx)
                                    {
                                        e1 = CheckErrorResponse<ApiException_GetUserAccountKeyPair>(refEx);
                                    }
                                }
                            }
                            catch (ApiException apiEx)
                            {
                                e1 = apiEx;
                            }
                            callback.RequestCompleted(e1);
                        }
                    };
                    client.DownloadStringAsync(request.RequestUri);
                    return null;
                }
            }
        }

        /// <summary>
        /// Login state values, written by the login, refresh, account and error-handling code and
        /// read through currentConnectionStatus.
        /// </summary>
        public enum ApiConnectionStatus
        {
            /// <summary>
            /// The initial value. It is set again by logout, an unreachable or dropped connection,
            /// a missing token, or a 401 on a refresh.
            /// </summary>
            NotLoggedIn,
            /// <summary>
            /// Set after a password login, a successful account fetch or a successful
            /// config-settings fetch.
            /// </summary>
            LoggedIn,
            UserIsLocked,
            /// <summary>
            /// Set when a login, token exchange, refresh or account fetch fails.
            /// </summary>
            LoginFailed
        }

        /// <summary>
        /// Public and static, so one status is shared by all callers and threads. It is also
        /// written from the asynchronous completion handlers.
        /// </summary>
        public static ApiConnectionStatus currentConnectionStatus = ApiConnectionStatus.NotLoggedIn;
    }
}
