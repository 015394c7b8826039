using Newtonsoft.Json;

namespace SdsApi.Model.Response.Exception
{
	/// <summary>
	/// Base of every error the calls report. The endpoint-specific subclasses are read from the
	/// service's error body and fill LocalizedMessage from Strings; errors raised by the client itself
	/// carry their text as the exception message.
	/// </summary>
	public class ApiException : System.Exception
	{
		/// <summary>
		/// The HTTP status the service puts into the error body; a 401 starts the token refresh.
		/// </summary>
		[JsonProperty("code")]
		public int StatusCode { get; set; }

		[JsonIgnore]
		public string LocalizedMessage { get; set; }

		public ApiException()
		{
		}

		public ApiException(string message) : base(message)
		{
		}

		/// <summary>
		/// The localized text, or the message given to the constructor when nothing localized it.
		/// </summary>
		public string GetLocalizedMessage()
		{
			return LocalizedMessage ?? Message;
		}
	}
}
