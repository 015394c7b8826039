/*
 * Builds a DELETE request whose URI joins server address, API prefix, upload-delete path, "/" and
 * uploadId as plain strings.
 */
using System;
using SdsApi.Properties;

namespace SdsApi.Model.Request
{
	public class RequestDeleteNodesFilesUploadsUploadId : Abstract_Request
	{
		#region Implementation...

		public RequestDeleteNodesFilesUploadsUploadId(string serverAddress, string uploadId) : base(

			new Uri(serverAddress + ApiPathConfig.api_prefix +
				ApiPathConfig.api_nodes_files_uploads_uploadid_delete + "/" +
				uploadId
			), "DELETE")
		{ }

		#endregion
	}
}
