/*
 * Builds a GET request for upload shares with one filter that combines a name condition and a user
 * id condition.
 */
using System;
using SdsApi.Properties;
using System.Web;

namespace SdsApi.Model.Request
{
	public class RequestGetSharesUploads : Abstract_Request
	{
		public RequestGetSharesUploads(string serverAddress, string aliasName, long userId)
			: base(

				new Uri(serverAddress + ApiPathConfig.api_prefix + ApiPathConfig.api_shares_uploads_get + "?" +
				        CreateQueryParams(aliasName, userId)),
				"GET")
		{ }

		#region Implementation...

		private static string CreateQueryParams(string aliasName, long userId)
		{
			var queryParameterCollection = HttpUtility.ParseQueryString(string.Empty);
			// aliasName "in" and userId 7 give name:cn:in|userId:eq:7; a null aliasName
			// concatenates as empty, giving name:cn:|userId:eq:7.
			queryParameterCollection["filter"] = "name:cn:" + aliasName + "|userId:eq:" + userId;
			return queryParameterCollection.ToString();
		}

		#endregion
	}
}
