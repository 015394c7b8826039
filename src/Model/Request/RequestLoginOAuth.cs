/*
 * Carries OAuth client credentials for a POST whose URI is the server address exactly as given.
 */
using System;

using SdsApi.Model;

namespace SdsApi.Model.Request
{
    public class RequestLoginOAuth : Abstract_Request
    {
        public string ClientId { get; }
        public string ClientSecret { get; }

        public RequestLoginOAuth(string serverAddress, string clientId, string clientSecret)
            : base(new Uri(serverAddress), "POST")
        {
            ClientId = clientId;
            ClientSecret = clientSecret;
        }
    }
}
