/*
 * Builds a GET request for a file's user file key by formatting fileId into the path template
 * behind server address and API prefix.
 */
using System;
using SdsApi.Properties;

namespace SdsApi.Model.Request
{
	public class RequestGetNodesFilesFileIdUserFileKey : Abstract_Request
	{
		#region Implementation...

		public RequestGetNodesFilesFileIdUserFileKey(string serverAddress, string fileId)
			: base(

				new Uri(serverAddress + ApiPathConfig.api_prefix +
					string.Format(ApiPathConfig.api_nodes_files_fileid_userfilekey_get, fileId)),
				"GET")
		{ }

		#endregion
	}
}
