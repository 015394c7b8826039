/*
 * Builds a GET request for one user's download shares, filtered by user id and sorted by creation
 * time, descending.
 */
using System;
using SdsApi.Properties;
using System.Web;

namespace SdsApi.Model.Request
{
	public class RequestGetSharesDownloads : Abstract_Request
	{
		public RequestGetSharesDownloads(string serverAddress, long userAccountId) : base(

			new Uri(serverAddress + ApiPathConfig.api_prefix + ApiPathConfig.api_shares_downloads_get + "?" +
			        CreateQueryParams(userAccountId)),
			"GET")
		{ }

		#region Implementation...

		private static string CreateQueryParams(long userAccountId)
		{
			var queryParameterCollection = HttpUtility.ParseQueryString(string.Empty);
			// userAccountId 7 gives filter userId:eq:7, and the sort below puts the newest shares
			// first.
			queryParameterCollection["filter"] = "userId:eq:" + userAccountId;
			queryParameterCollection["sort"] = "createdAt:desc";
			return queryParameterCollection.ToString();
		}

		#endregion
	}
}
