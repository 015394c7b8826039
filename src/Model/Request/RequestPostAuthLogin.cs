/*
 * Builds the POST body for a login call, serializing login and password to JSON together with an
 * optional authType field.
 */
using Newtonsoft.Json;

using System;

using SdsApi.Model;
using SdsApi.Properties;

namespace SdsApi.Model.Request
{
    public class RequestPostAuthLogin : Abstract_Request
    {
        [JsonProperty("login")]
        public string Login { get; }
        [JsonProperty("password")]
        public string Password { get; }
        /// <summary>
        /// Ignore drops authType from the JSON while it is null, so it is only sent once a value is
        /// set; login and password are written even when null.
        /// </summary>
        [JsonProperty("authType", DefaultValueHandling = DefaultValueHandling.Ignore)]
        public string AuthType { get; set;  }

        public RequestPostAuthLogin(string serverAddress, string login, string password)
            : base(new Uri(serverAddress + ApiPathConfig.api_prefix +  ApiPathConfig.api_auth_login_post), "POST")
        {
            Login = login;
            Password = password;
        }
    }
}
