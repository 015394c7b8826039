/*
 * Builds the PUT body that completes an upload by id, carrying the resolution strategy, the file
 * name, the file key and a list of per-user file keys.
 */
using Newtonsoft.Json;
using System;
using SdsApi.Properties;

using SdsApi.Model;

namespace SdsApi.Model.Request
{
    public class RequestPutNodesFilesUploadsUploadId : Abstract_Request
    {
        /// <summary>
        /// None of the four properties has Ignore, so each is always serialized and unset ones are
        /// sent as null.
        /// </summary>
        [JsonProperty("resolutionStrategy")]
        public String ResolutionStrategy { get; set; }
        [JsonProperty("fileName")]
        public String FileName { get; set; }
        [JsonProperty("fileKey")]
        public FileKey EncryptedFileKey { get; set; }
        [JsonProperty("userFileKeyList")]
        public UserFileKey[] UserFileKeyList { get; set; }

        /// <summary>
        /// The upload id is appended after a slash, so the configured path must not already end
        /// with one.
        /// </summary>
        public RequestPutNodesFilesUploadsUploadId(string serverAddress, string uploadId)
            : base(new Uri(serverAddress + ApiPathConfig.api_prefix +  ApiPathConfig.api_nodes_files_uploads_uploadid_put + "/" + uploadId), "PUT")
        {
        }
    }
}
