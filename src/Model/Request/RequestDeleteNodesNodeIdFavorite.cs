/*
 * Builds a DELETE request by formatting nodeId into the favorite path template behind server
 * address and API prefix.
 */
using System;
using SdsApi.Properties;

namespace SdsApi.Model.Request
{
	public class RequestDeleteNodesNodeIdFavorite : Abstract_Request
	{
		public RequestDeleteNodesNodeIdFavorite(string serverAddress, string nodeId) : base(

		new Uri(serverAddress + ApiPathConfig.api_prefix + string.Format(
				ApiPathConfig.api_nodes_nodeid_favorite_delete, nodeId)), "DELETE")
		{ }
	}
}
