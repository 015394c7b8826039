using System;
using SdsApi.Properties;

namespace SdsApi.Model.Request
{
	public class RequestDeleteSharesDownloadsShareId : Abstract_Request
	{
		#region Implementation...

		/// <summary>
		/// Appends the id as "/" + id; the parameter named nodeId fills the share id.
		/// </summary>
		public RequestDeleteSharesDownloadsShareId(string serverAddress, long nodeId) : base(

			new Uri(serverAddress + ApiPathConfig.api_prefix +
				ApiPathConfig.api_shares_downloads_shareid_delete + "/" +
				nodeId
			), "DELETE")
		{ }

		#endregion
	}
}
