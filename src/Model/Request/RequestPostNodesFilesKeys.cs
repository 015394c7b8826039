/*
 * Wraps an array of file-key items into one POST body under "items", each item pairing a file, a
 * user and that user's file key.
 */
using Newtonsoft.Json;

using System;

using SdsApi.Model;
using SdsApi.Properties;

namespace SdsApi.Model.Request
{
    public class RequestPostNodesFilesKeys : Abstract_Request
    {
        /// <summary>
        /// The array is stored as passed, not copied, so changing it after construction changes
        /// what gets serialized.
        /// </summary>
        [JsonProperty("items")]
        public RequestPostNodesFilesKeysItem[] Items { get; }
        public RequestPostNodesFilesKeys(string serverAddress, RequestPostNodesFilesKeysItem[] fileKeyItems)
            : base(new Uri(serverAddress + ApiPathConfig.api_prefix + ApiPathConfig.api_nodes_files_keys_post), "POST")
        {
            Items = fileKeyItems;
        }
    }

    /// <summary>
    /// One entry in the items array; all three fields are always serialized, including zero ids and
    /// a null key.
    /// </summary>
    public class RequestPostNodesFilesKeysItem
    {
        [JsonProperty("fileId")]
        public long FileId { get; set; }
        [JsonProperty("userId")]
        public long UserId { get; set; }
        [JsonProperty("fileKey")]
        public FileKey FileKey { get; set; }
    }
}
