using Newtonsoft.Json;
using System;

namespace SdsApi.Model.Request
{
	/// <summary>
	/// Expiration part of a share request body.
	/// </summary>
	public class Expiration
	{
		#region Implementation...

		//-- Properties [public] --

		/// <summary>
		/// Expiration date for the upload share in UTC (Coordinated Universal Time time).
		/// Must be specified, if Expiration enabled.
		/// If not, assumes a forever share which means no expiration date.
		/// </summary>
		[JsonProperty("expireAt", DefaultValueHandling = DefaultValueHandling.Ignore)]
		public DateTime ExpireAt { get; set; }

		/// <summary>
		/// Switch on / off expiration of this share.
		/// </summary>
		[JsonProperty("enableExpiration")]
		public bool EnableExpiration { get; }

		//-- Methods [public] --

		/// <summary>
		/// ctor.
		/// </summary>
		public Expiration(bool enableExpiration)
		{
			// Read-only after construction; always serialized, even when false.
			EnableExpiration = enableExpiration;
		}

		#endregion
	}
}
