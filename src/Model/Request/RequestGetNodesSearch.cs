/*
 * Builds a GET search request whose query holds the search string, parent id, depth, offset and
 * limit, plus a filter that joins up to three conditions with "|" in a fixed order: type
 * room/folder, type file, favorite.
 */
using SdsApi.Properties;
using System;
using System.Web;

namespace SdsApi.Model.Request
{
	public class RequestGetNodesSearch : Abstract_Request
	{
		#region Implementation...

		//-- Methods [public] --

		public RequestGetNodesSearch(string serverAddress, string searchString, long parentNodeId,
			int depthLevel, bool onlyRoomAndFolders, bool onlyFiles, bool onlyFavorites, int offset, int limit) : base(

			new Uri(serverAddress + ApiPathConfig.api_prefix + ApiPathConfig.api_nodes_search_get + "?" +
				CreateQueryParams(searchString, parentNodeId, depthLevel, onlyRoomAndFolders, onlyFiles,
					onlyFavorites,
					offset, limit)),
			"GET")
		{ }

		//-- Methods [private static] --

		private static string CreateQueryParams(string searchString, long parentNodeId, int depthLevel,
			bool onlyRoomAndFolders,
			bool onlyFiles,
			bool onlyFavorites,
			int offset, int limit)
		{
			var queryParameterCollection = HttpUtility.ParseQueryString(string.Empty);

			// A null or empty search string is sent as "*" instead of being left out.
			if (string.IsNullOrEmpty(searchString))
			{
				queryParameterCollection["search_string"] = "*";
			}
			else
			{
				queryParameterCollection["search_string"] = searchString;
			}

			queryParameterCollection["depth_level"] = depthLevel.ToString();
			queryParameterCollection["parent_id"] = parentNodeId.ToString();
			queryParameterCollection["offset"] = offset.ToString();
			queryParameterCollection["limit"] = limit.ToString();
			if (onlyRoomAndFolders)
			{
				queryParameterCollection["filter"] += "type:eq:room:folder";
			}
			if (onlyFiles)
			{
				// A later condition gets a leading "|" only when a filter already exists, so the
				// first condition never starts with one.
				if (string.IsNullOrEmpty(queryParameterCollection["filter"]))
				{
					queryParameterCollection["filter"] += "type:eq:file";
				}
				else
				{
					queryParameterCollection["filter"] += "|type:eq:file";
				}
			}
			if (onlyFavorites)
			{
				if (string.IsNullOrEmpty(queryParameterCollection["filter"]))
				{
					queryParameterCollection["filter"] += "isFavorite:eq:true";
				}
				else
				{
					queryParameterCollection["filter"] += "|isFavorite:eq:true";
				}
			}

			// Example: onlyRoomAndFolders and onlyFavorites true, onlyFiles false gives filter
			// type:eq:room:folder|isFavorite:eq:true, percent-encoded by ToString; with all three
			// false no filter is sent.
			return queryParameterCollection.ToString();
		}

		#endregion
	}
}
