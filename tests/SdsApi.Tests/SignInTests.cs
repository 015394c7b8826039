using SdsApi.Model.Request;
using SdsApi.Model.Response;
using SdsApi.Model.Response.Exception;
using SdsApi.Properties;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Threading;
using Xunit;
using Status = SdsApi.ApiCallManager.ApiConnectionStatus;

namespace SdsApi.Tests
{
    /// <summary>
    /// Every way in and out through ApiCallManager against the stand-in service.
    /// </summary>
    public class SignInTests
    {
        [Fact]
        public void BrowserSignInEndsInTheAccountAndLoggedIn()
        {
            ResponsePostOAuthToken token = Service.SignIn();

            Assert.Equal("Bearer", token.TokenType);
            Assert.Same(token, ApiCallManager.currentOAuthToken);
            Assert.Equal("alice", ApiCallManager.currentUserInfo.Login);
            Assert.Equal(Status.LoggedIn, ApiCallManager.currentConnectionStatus);
        }

        [Fact]
        public void BrowserSignInWithCallbackHandsOnTheTokenAndTheAccount()
        {
            var callback = new Callback();
            Assert.Null(ApiCallManager.PostAuthLogin(Service.OAuth, null, null, "test", "1.0", callback));

            var results = new[] { callback.Next(), callback.Next() };
            Assert.Contains(results, r => r is ResponsePostOAuthToken);
            Assert.Equal("alice", results.OfType<ResponseGetUserAccount>().Single().Login);
            Assert.Equal(Status.LoggedIn, ApiCallManager.currentConnectionStatus);
            // The library closes its redirect listener just after handing on the token; the next
            // sign-in listens on the same address.
            Thread.Sleep(200);
        }

        [Fact]
        public void UnknownClientIdEndsInAnApiExceptionAndLoginFailed()
        {
            Service.SignIn();
            var wrongClient = new RequestLoginOAuth(Service.Address, "unknown-client", "secret");

            var e = Assert.Throws<ApiException>(() => ApiCallManager.PostAuthLogin(wrongClient, null, null, "test", "1.0", null));
            Assert.Equal("unauthorized_client", e.GetLocalizedMessage());
            Assert.Null(ApiCallManager.currentOAuthToken);
            Assert.Equal(Status.LoginFailed, ApiCallManager.currentConnectionStatus);
        }

        [Fact]
        public void CallbackSignInHandsOnAWrongClientIdOrSecretAndSignsInAfterwards()
        {
            var callback = new Callback();
            ApiCallManager.PostAuthLogin(new RequestLoginOAuth(Service.Address, "unknown-client", "secret"), null, null, "test", "1.0", callback);
            Assert.Equal("unauthorized_client", Assert.IsType<ApiException>(callback.Next()).GetLocalizedMessage());
            Thread.Sleep(200);

            ApiCallManager.PostAuthLogin(new RequestLoginOAuth(Service.Address, Service.OAuth.ClientId, "wrong-secret"), null, null, "test", "1.0", callback);
            Assert.Equal("invalid_client", Assert.IsType<ApiException_OAuth>(callback.Next()).Error);
            Assert.Equal(Status.LoginFailed, ApiCallManager.currentConnectionStatus);
            Thread.Sleep(200);

            ApiCallManager.PostAuthLogin(Service.OAuth, null, null, "test", "1.0", callback);
            Assert.Contains(new[] { callback.Next(), callback.Next() }, r => r is ResponsePostOAuthToken);
            Thread.Sleep(200);
        }

        [Fact]
        public void StoredTokenSkipsTheBrowser()
        {
            ResponsePostOAuthToken stored = Service.SignIn();
            Assert.True(ApiCallManager.PostUserLogout(new RequestPostUserLogout(Service.Address, false), "test", "1.0"));
            Assert.Null(ApiCallManager.currentUserInfo);

            Assert.Null(ApiCallManager.PostAuthLogin(Service.OAuth, null, stored, "test", "1.0", null));
            Assert.Equal("alice", ApiCallManager.currentUserInfo.Login);
            Assert.Equal(Status.LoggedIn, ApiCallManager.currentConnectionStatus);
        }

        [Fact]
        public void StaleAccessTokenIsRefreshedOn401AndTheCallRepeated()
        {
            ResponsePostOAuthToken token = Service.SignIn();
            ApiCallManager.SetOAuthToken(new ResponsePostOAuthToken { AccessToken = "stale", TokenType = "Bearer", RefreshToken = token.RefreshToken });

            ResponseGetNodes rooms = ApiCallManager.GetNodes(new RequestGetNodes(Service.Address, 0, 0, 10, true), Service.OAuth, "test", "1.0", null);

            Assert.Contains(rooms.Items, n => n.Name == "Plain room");
            Assert.NotEqual("stale", ApiCallManager.currentOAuthToken.AccessToken);
            Assert.Equal(token.RefreshToken, ApiCallManager.currentOAuthToken.RefreshToken);
        }

        [Fact]
        public void RefusedRefreshDropsBothTokens()
        {
            Service.SignIn();
            ApiCallManager.SetOAuthToken(new ResponsePostOAuthToken { AccessToken = "stale", TokenType = "Bearer", RefreshToken = "unknown" });

            var e = Assert.Throws<ApiException_OAuth>(() => ApiCallManager.GetNodes(new RequestGetNodes(Service.Address, 0, 0, 10, true), Service.OAuth, "test", "1.0", null));

            Assert.Equal("invalid_grant", e.Error);
            Assert.Null(ApiCallManager.currentOAuthToken);
            Assert.Equal(Status.NotLoggedIn, ApiCallManager.currentConnectionStatus);
        }

        [Fact]
        public void PasswordSignInThenLogoutEndsThatSessionAtTheService()
        {
            var e = Assert.Throws<ApiException_PostAuthLogin>(() => ApiCallManager.PostAuthLogin(new RequestPostAuthLogin(Service.Address, "alice", "wrong"), "test", "1.0", null));
            Assert.Equal(Strings.ApiException_PostAuthLogin_401, e.GetLocalizedMessage());
            Assert.Equal(Status.LoginFailed, ApiCallManager.currentConnectionStatus);

            ResponsePostAuthLogin session = ApiCallManager.PostAuthLogin(new RequestPostAuthLogin(Service.Address, "alice", "alice-secret"), "test", "1.0", null);
            Assert.Equal(Status.LoggedIn, ApiCallManager.currentConnectionStatus);
            Assert.Null(ApiCallManager.currentOAuthToken);
            Assert.Equal("alice", ApiCallManager.GetUserAccount(new RequestGetUserAccount(Service.Address), null, "test", "1.0", null).Login);

            Assert.True(ApiCallManager.PostUserLogout(new RequestPostUserLogout(Service.Address, false), "test", "1.0"));
            Assert.Equal(Status.NotLoggedIn, ApiCallManager.currentConnectionStatus);
            using (var http = new HttpClient())
            {
                var request = new HttpRequestMessage(HttpMethod.Get, Service.Address + "/api/v4/user/account");
                request.Headers.Add("X-Sds-Auth-Token", session.Token);
                Assert.Equal(HttpStatusCode.Unauthorized, http.Send(request).StatusCode);
            }
        }
    }
}
