/*
 * Builds a POST that marks a node as favorite, the node id being placed into the path template.
 */
using System;

using SdsApi.Model;
using SdsApi.Properties;

namespace SdsApi.Model.Request
{
    public class RequestPostNodesNodeIdFavorite : Abstract_Request
    {
        public RequestPostNodesNodeIdFavorite(string serverAddress, string nodeId)
            : base(new Uri(serverAddress + ApiPathConfig.api_prefix + string.Format(ApiPathConfig.api_nodes_nodeid_favorite_post, nodeId)), "POST")
        {
        }
    }
}
