/*
 * Builds a parameterless GET request from server address, API prefix and the config-settings path.
 */
using System;
using SdsApi.Properties;

namespace SdsApi.Model.Request
{
	public class RequestGetConfigSettings : Abstract_Request
	{
		public RequestGetConfigSettings(string serverAddress)
			: base(
				new Uri(serverAddress + ApiPathConfig.api_prefix + ApiPathConfig.api_config_settings_get),
				"GET") { }
	}
}
