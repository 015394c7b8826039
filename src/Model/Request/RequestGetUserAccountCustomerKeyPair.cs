/*
 * Builds a GET request for the customer key pair endpoint by appending the API prefix and path to
 * the server address.
 */
using System;

using SdsApi.Model;
using SdsApi.Properties;

namespace SdsApi.Model.Request
{
    public class RequestGetUserAccountCustomerKeyPair : Abstract_Request
    {
        /// <summary>
        /// The pieces are joined by plain concatenation, so serverAddress must already form a valid
        /// absolute URI prefix, or the Uri constructor throws.
        /// </summary>
        public RequestGetUserAccountCustomerKeyPair(string serverAddress)
            : base(new Uri(serverAddress + ApiPathConfig.api_prefix + ApiPathConfig.api_user_account_customer_keypair_get), "GET")
        {
        }
    }
}
