/*
 * Builds a parameterless GET request from server address, API prefix and the user-account path.
 */
using System;
using SdsApi.Properties;

namespace SdsApi.Model.Request
{
	public class RequestGetUserAccount : Abstract_Request
	{
		public RequestGetUserAccount(string serverAddress)
			: base(new Uri(serverAddress + ApiPathConfig.api_prefix + ApiPathConfig.api_user_account_get),
				"GET") { }
	}
}
