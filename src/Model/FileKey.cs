using Newtonsoft.Json;

namespace SdsApi.Model
{
	/// <summary>
	/// JSON model of a file key; the property names must match the server's field names exactly.
	/// </summary>
	public class FileKey
	{
		[JsonProperty("key")]
		public string Key { get; set; }

		[JsonProperty("iv")]
		public string Iv { get; set; }

		[JsonProperty("version")]
		public string Version { get; set; }

		[JsonProperty("tag")]
		public string Tag { get; set; }

	}
}
