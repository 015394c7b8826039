/*
 * Builds a GET request for missing file keys whose query always carries limit and adds room, file
 * and user ids as optional filters.
 */
using SdsApi.Properties;
using System;
using System.Web;

namespace SdsApi.Model.Request
{
	public class RequestGetNodesMissingFileKeys : Abstract_Request
	{
		#region Implementation...

		public RequestGetNodesMissingFileKeys(string serverAddress, long limit, long roomId, long fileId, long userId) : base(

			new Uri(
				serverAddress + ApiPathConfig.api_prefix + ApiPathConfig.api_nodes_missingfilekeys +
				"?" + CreateQueryParams(limit, roomId, fileId, userId)),
			"GET")
		{ }

		private static string CreateQueryParams(long limit, long roomId, long fileId, long userId)
		{
			var queryParameterCollection = HttpUtility.ParseQueryString(string.Empty);
			queryParameterCollection["limit"] = limit.ToString();
			// -1 marks an id as unset: room_id, file_id and user_id are each added only when not
			// -1, so all three at -1 send only limit.
			if (roomId != -1)
			{
				queryParameterCollection["room_id"] = roomId.ToString();
			}
			if (fileId != -1)
			{
				queryParameterCollection["file_id"] = fileId.ToString();
			}
			if (userId != -1)
			{
				queryParameterCollection["user_id"] = userId.ToString();
			}

			return queryParameterCollection.ToString();
		}

		#endregion
	}
}
