using Newtonsoft.Json;

namespace SdsApi.Model
{
	/// <summary>
	/// Links one file key to one user; both values are fixed at construction and cannot change
	/// later.
	/// </summary>
	public class UserFileKey
	{
		/// <summary>
		/// Creates a new container for a user, file combination which is identified by the file id.
		/// </summary>
		/// <param name="userId">The user's id.</param>
		/// <param name="fileKey">The file key data.</param>
		public UserFileKey(long userId, FileKey fileKey)
		{
			// A null fileKey is stored as given, since the constructor does not check it.
			UserId = userId;
			FileKey = fileKey;
		}

		/// <summary>
		/// The id of the user this file key belongs to.
		/// </summary>
		[JsonProperty("userId")]
		public long UserId { get; }

		/// <summary>
		/// The key of the file.
		/// </summary>
		[JsonProperty("fileKey")]
		public FileKey FileKey { get; }
	}
}
