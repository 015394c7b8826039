/*
 * Builds a GET request for one node: server address, API prefix, node path, "/" and nodeId.
 */
using System;
using SdsApi.Properties;

namespace SdsApi.Model.Request
{
	public class RequestGetNodesNodeId : Abstract_Request
	{
		public RequestGetNodesNodeId(string serverAddress, long nodeId)
			: base(
				new Uri(serverAddress + ApiPathConfig.api_prefix + ApiPathConfig.api_nodes_nodeid_get + "/" + nodeId),
				"GET")
		{ }
	}
}
