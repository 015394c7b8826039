/*
 * Builds a GET request that lists nodes below a parent, appending a query string with depth,
 * parent id, limit and an optional room-and-folder type filter.
 */
using SdsApi.Properties;
using System;
using System.Web;

namespace SdsApi.Model.Request
{
	public class RequestGetNodes : Abstract_Request
	{
		#region Implementation...

		//-- Methods [public] --

		public RequestGetNodes(string serverAddress, long parentNodeId, int depthLevel, int limit, bool onlyRoomAndFolders) : base(

			new Uri(serverAddress + ApiPathConfig.api_prefix + ApiPathConfig.api_nodes_get + "?" +
				CreateQueryParams(parentNodeId, depthLevel, limit, onlyRoomAndFolders)),
			"GET")
		{ }

		//-- Methods [private static] --

		private static string CreateQueryParams(long parentNodeId, int depthLevel, int limit,
			bool onlyRoomAndFolders)
		{
			// The empty parsed collection's ToString URL-encodes values and joins the pairs with
			// &.
			var queryParameterCollection = HttpUtility.ParseQueryString(string.Empty);
			queryParameterCollection["depth_level"] = depthLevel.ToString();
			queryParameterCollection["parent_id"] = parentNodeId.ToString();
			queryParameterCollection["limit"] = limit.ToString();
			if (onlyRoomAndFolders)
			{
				// Appending to the absent key yields just this text; ToString percent-encodes its
				// colons.
				queryParameterCollection["filter"] += "type:eq:room:folder";
			}
			return queryParameterCollection.ToString();
		}

		#endregion
	}
}
