/*
 * Builds a GET request for the user account key pair by concatenating the server address, API
 * prefix and key pair path.
 */
using System;

using SdsApi.Model;
using SdsApi.Properties;

namespace SdsApi.Model.Request
{
    public class RequestGetUserAccountKeyPair : Abstract_Request
    {
        public RequestGetUserAccountKeyPair(string serverAddress)
            : base(new Uri(serverAddress + ApiPathConfig.api_prefix +  ApiPathConfig.api_user_account_keypair_get), "GET")
        {
        }
    }
}
