/*
 * Base for request models: subclasses pass the built endpoint URI and HTTP verb to the
 * constructor, both are kept out of the JSON, and SerializeMe writes the rest as the body.
 */
using Newtonsoft.Json;
using System;

namespace SdsApi.Model.Request
{
	public abstract class Abstract_Request
	{
		#region Internal Properties...

		[JsonIgnore]
		internal Uri RequestUri { get; }

		[JsonIgnore]
		internal string RequestMethod { get; }

		#endregion

		#region Implementation...

		/// <summary>
		/// Local handling converts UTC DateTime values to local time when the JSON is written.
		/// </summary>
		[JsonIgnore]
		protected JsonSerializerSettings jsonConvertSettings =
			new JsonSerializerSettings
			{
				DateTimeZoneHandling = DateTimeZoneHandling.Local
			};

		protected Abstract_Request(Uri uri, string method)
		{
			RequestUri = uri;
			RequestMethod = method;
		}

		/// <summary>
		/// Serialize data into json.
		/// </summary>
		/// <returns>Serialized json.</returns>
		public string SerializeMe()
		{
			return JsonConvert.SerializeObject(this, this.jsonConvertSettings);
		}

		#endregion
	}
}
