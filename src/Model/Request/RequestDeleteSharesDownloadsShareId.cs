/*
 * Builds a DELETE request for one download share: server address, API prefix and share path, then
 * "/" and the id, so id 42 ends the URI in "/42".
 */
using System;
using SdsApi.Properties;

namespace SdsApi.Model.Request
{
	public class RequestDeleteSharesDownloadsShareId : Abstract_Request
	{
		#region Implementation...

		/// <summary>
		/// Appends the share id as "/" + id.
		/// </summary>
		public RequestDeleteSharesDownloadsShareId(string serverAddress, long shareId) : base(

			new Uri(serverAddress + ApiPathConfig.api_prefix +
				ApiPathConfig.api_shares_downloads_shareid_delete + "/" +
				shareId
			), "DELETE")
		{ }

		#endregion
	}
}
