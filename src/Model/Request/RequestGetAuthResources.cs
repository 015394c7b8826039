/*
 * Builds a parameterless GET request from server address, API prefix and the auth-resources path.
 */
using System;
using SdsApi.Properties;

namespace SdsApi.Model.Request
{
	public class RequestGetAuthResources : Abstract_Request
	{
		public RequestGetAuthResources(string serverAddress)
			: base(
				new Uri(serverAddress + ApiPathConfig.api_prefix + ApiPathConfig.api_auth_resources_get),
				"GET") { }
	}
}
