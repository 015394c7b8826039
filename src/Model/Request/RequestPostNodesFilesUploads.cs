/*
 * Builds the POST body that opens a file upload under a parent node: parent id, name and
 * classification are always sent, while size and expiration are optional.
 */
using Newtonsoft.Json;

using System;

using SdsApi.Model;
using SdsApi.Properties;

namespace SdsApi.Model.Request
{
    public class RequestPostNodesFilesUploads : Abstract_Request
    {
        [JsonProperty("parentId")]
        public long ParentId { get; }
        [JsonProperty("name")]
        public string NodeName { get; }
        [JsonProperty("classification")]
        public int Classification { get; }
        /// <summary>
        /// Ignore omits the value 0, so a size of zero is never sent and looks the same as a size
        /// that was never set.
        /// </summary>
        [JsonProperty("size", DefaultValueHandling = DefaultValueHandling.Ignore)]
        public long Size { get; set; }
        /// <summary>
        /// Left out of the JSON while null, so an upload without expiration just never sets this
        /// property.
        /// </summary>
        [JsonProperty("expiration", DefaultValueHandling = DefaultValueHandling.Ignore)]
        public Expiration UploadExpiration { get; set; }

        public RequestPostNodesFilesUploads(string serverAddress, long parentId, string nodeName, int classification)
            : base(new Uri(serverAddress + ApiPathConfig.api_prefix +  ApiPathConfig.api_nodes_files_uploads_post), "POST")
        {
            ParentId = parentId;
            NodeName = nodeName;
            Classification = classification;
        }
    }
}
