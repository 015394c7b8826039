/*
 * Deserialization target that reads the size and hash fields from a JSON response.
 */
using Newtonsoft.Json;

namespace SdsApi.Model.Request
{
    public class ResponsePostNodesFilesUploadsUploadId
    {
        [JsonProperty("size")]
        public long Size { get; set; }

        [JsonProperty("hash")]
        public string Hash { get; set; }
    }
}
