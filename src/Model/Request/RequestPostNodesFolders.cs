/*
 * Builds the POST body that creates a folder with the given name under a parent node.
 */
using Newtonsoft.Json;

using System;

using SdsApi.Model;
using SdsApi.Properties;


namespace SdsApi.Model.Request
{
    public class RequestPostNodesFolders : Abstract_Request
    {
        [JsonProperty("parentId")]
        public long ParentId { get; }
        [JsonProperty("name")]
        public string Name { get; }

        /// <summary>
        /// Both fields are read-only and always serialized, so a null name is sent as null.
        /// </summary>
        public RequestPostNodesFolders(string serverAddress, long parentId, string name)
            : base(new Uri(serverAddress + ApiPathConfig.api_prefix + ApiPathConfig.api_nodes_folders_post), "POST")
        {
            ParentId = parentId;
            Name = name;
        }
    }
}
