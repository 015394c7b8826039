/*
 * Defines ApiException subclasses for error responses, each pairing a nullable ErrorCodes enum
 * read from the errorCode member of the body with a post-deserialization hook that fills
 * LocalizedMessage. Json.NET builds the object and sets ErrorCode, which stays at NotProvided when
 * the body has no code or a null one, then calls the [OnDeserialized] method. That method tries
 * three sources in order: a resource keyed by the enum type name and member name, then one keyed
 * by the exception class name and StatusCode, and finally the ApiException_StatusUnknown pattern
 * filled with both values. Every class repeats the same hook; only the enum members differ.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using SdsApi.Properties;
using System.Runtime.Serialization;

namespace SdsApi.Model.Response.Exception
{
	/// <summary>
	/// Its enum maps numeric errorCode values to member names, and the name, not the number, forms
	/// the first resource key: a body with -10005 becomes UserIsTemporarilyLocked and looks up
	/// ErrorCodes_UserIsTemporarilyLocked.
	/// </summary>
	public class ApiException_PostAuthLogin : ApiException
	{
		/// <summary>
		/// StringEnumConverter writes members by name and on reading accepts either a name or an
		/// integer, so the server's numeric code lands on the member with that value.
		/// </summary>
		[JsonConverter(typeof(StringEnumConverter))]
		public enum ErrorCodes
		{
			/// <summary>
			/// Zero default: a body without errorCode leaves the field at this member, whose
			/// resource key is ErrorCodes_NotProvided.
			/// </summary>
			NotProvided = 0,

			/// <summary>
			/// Resource keys follow member names, so renaming a member also means renaming its
			/// resource entry; reordering members changes nothing.
			/// </summary>
			LanguageIsNotSupported  = -10010,
			InvalidAuthenticationMethod = -10100,
			/// <summary>
			/// The number -80000 has other names in other classes (NotOptionalFieldsCannotBeEmpty,
			/// InputCanNotBeEmpty), so the same server code reads a different resource entry
			/// depending on the class.
			/// </summary>
			MandatoryFieldsCannotBeEmpty = -80000,
			DomainError = -90057,
			RadiusChallenge = -10108,
			UserIsLockedByAdmin = -10003,
			UserHasExpired = -10004,
			UserIsTemporarilyLocked = -10005,
			CustomerIsLocked = -10007,
			CouldNotCreateHomeRoot = -40010,
			InvalidADConfig = -90055,
			RadiusConnectionFailed = -90070,
		}

		/// <summary>
		/// NullValueHandling.Ignore skips an explicit JSON null, so deserialization leaves this
		/// initialised value in place; the hook's ErrorCode.GetType() needs a value, since GetType
		/// on an empty nullable throws NullReferenceException.
		/// </summary>
		[JsonProperty("errorCode", NullValueHandling = NullValueHandling.Ignore)]
		public ErrorCodes? ErrorCode = ErrorCodes.NotProvided;

		/// <summary>
		/// Json.NET calls this after it has filled the object from the response body, so ErrorCode
		/// already holds the parsed code.
		/// </summary>
		[OnDeserialized]
		internal void OnDeserializedMethod(StreamingContext context)
		{
			// GetType() on the boxed value returns the enum type, whose Name is plain ErrorCodes
			// without the outer class, so this key is the same in all classes for members of the
			// same name.
			LocalizedMessage = Strings.ResourceManager.GetString(this.ErrorCode.GetType().Name + "_" + this.ErrorCode.ToString());
			// ResourceManager.GetString returns null when neither the current UI culture nor its
			// fallback resources hold the key, and a null here moves the lookup on to the next
			// source.
			if (LocalizedMessage == null)
			{
				// The second source is the runtime class name plus the status code text, e.g.
				// ApiException_PostAuthLogin_ followed by StatusCode.ToString(); it is reached
				// only when the error code name has no entry, ErrorCodes_NotProvided included.
				LocalizedMessage = Strings.ResourceManager.GetString(GetType().Name + "_" + StatusCode.ToString());
				if (LocalizedMessage == null)
				{
					// The last source is the ApiException_StatusUnknown pattern, which gets
					// StatusCode as argument 0 and the code name as argument 1; an enum value with
					// no named member prints as its digits.
					LocalizedMessage = string.Format(Strings.ApiException_StatusUnknown, StatusCode, this.ErrorCode.ToString());
				}
			}
		}
	}

	//==== oauth/token ================================
	public class ApiException_OAuth : ApiException
	{
		/// <summary>
		/// Error response of the OAuth token endpoint, for a code or a refresh token.
		/// </summary>
		[JsonConverter(typeof(StringEnumConverter))]
		public enum ErrorCodes
		{
			/// <summary>
			/// Sole member: without an errorCode in the body, the first key tried is
			/// ErrorCodes_NotProvided.
			/// </summary>
			NotProvided = 0
		}

		/// <summary>
		/// The OAuth 2.0 error body of the token endpoint, e.g. "invalid_grant".
		/// </summary>
		[JsonProperty("error")]
		public string Error { get; set; }

		/// <summary>
		/// Filled from error_description, the optional human-readable text that OAuth 2.0 allows
		/// next to the error value.
		/// </summary>
		[JsonProperty("error_description")]
		public string ErrorDescription { get; set; }

		/// <summary>
		/// Set only from an errorCode member; the error and error_description values go to the
		/// properties above and leave this field at NotProvided.
		/// </summary>
		[JsonProperty("errorCode", NullValueHandling = NullValueHandling.Ignore)]
		public ErrorCodes? ErrorCode = ErrorCodes.NotProvided;

		[OnDeserialized]
		internal void OnDeserializedMethod(StreamingContext context)
		{
			// Same chain as in the other classes; here the second key is ApiException_OAuth_ plus
			// the status text.
			LocalizedMessage = Strings.ResourceManager.GetString(this.ErrorCode.GetType().Name + "_" + this.ErrorCode.ToString());
			if (LocalizedMessage == null)
			{
				LocalizedMessage = Strings.ResourceManager.GetString(GetType().Name + "_" + StatusCode.ToString());
				if (LocalizedMessage == null)
				{
					LocalizedMessage = string.Format(Strings.ApiException_StatusUnknown, StatusCode, this.ErrorCode.ToString());
				}
			}
		}
	}// Exception OAuth

	//==== api auth/resources ================================
	public class ApiException_GetAuthResources : ApiException
	{
		/// <summary>
		/// Error response of reading the auth resources; called before login.
		/// </summary>
		[JsonConverter(typeof(StringEnumConverter))]
		public enum ErrorCodes
		{
			/// <summary>
			/// This is the only member, and the first lookup uses ErrorCodes_NotProvided, so an
			/// entry under that key takes precedence over ApiException_GetAuthResources_ plus the
			/// status.
			/// </summary>
			NotProvided = 0
		}

		[JsonProperty("errorCode", NullValueHandling = NullValueHandling.Ignore)]
		public ErrorCodes? ErrorCode = ErrorCodes.NotProvided;

		[OnDeserialized]
		internal void OnDeserializedMethod(StreamingContext context)
		{
			LocalizedMessage = Strings.ResourceManager.GetString(this.ErrorCode.GetType().Name + "_" + this.ErrorCode.ToString());
			if (LocalizedMessage == null)
			{
				// The status key is specific to the class, e.g. ApiException_GetAuthResources_
				// plus StatusCode.ToString(), so each class can have its own text for each status.
				LocalizedMessage = Strings.ResourceManager.GetString(GetType().Name + "_" + StatusCode.ToString());
				if (LocalizedMessage == null)
				{
					LocalizedMessage = string.Format(Strings.ApiException_StatusUnknown, StatusCode, this.ErrorCode.ToString());
				}
			}
		}
	}// Exception GetAuthResources

	//==== api config/settings ================================
	public class ApiException_GetConfigSettings : ApiException
	{
		/// <summary>
		/// Error response of reading the configuration settings.
		/// </summary>
		[JsonConverter(typeof(StringEnumConverter))]
		public enum ErrorCodes
		{
			NotProvided = 0
		}

		/// <summary>
		/// Initialised to NotProvided so that the GetType call below has a value when the body has
		/// no errorCode.
		/// </summary>
		[JsonProperty("errorCode", NullValueHandling = NullValueHandling.Ignore)]
		public ErrorCodes? ErrorCode = ErrorCodes.NotProvided;

		[OnDeserialized]
		internal void OnDeserializedMethod(StreamingContext context)
		{
			LocalizedMessage = Strings.ResourceManager.GetString(this.ErrorCode.GetType().Name + "_" + this.ErrorCode.ToString());
			if (LocalizedMessage == null)
			{
				LocalizedMessage = Strings.ResourceManager.GetString(GetType().Name + "_" + StatusCode.ToString());
				if (LocalizedMessage == null)
				{
					// string.Format ignores arguments that the pattern does not reference, so a
					// StatusUnknown text without {1} simply leaves out the code name.
					LocalizedMessage = string.Format(Strings.ApiException_StatusUnknown, StatusCode, this.ErrorCode.ToString());
				}
			}
		}
	}// Exception GetConfigSettings

	//==== api nodes ================================
	public class ApiException_GetNodes : ApiException
	{
		/// <summary>
		/// Error response of listing or searching nodes below a parent.
		/// </summary>
		[JsonConverter(typeof(StringEnumConverter))]
		public enum ErrorCodes
		{
			NotProvided = 0,

			/// <summary>
			/// A body with errorCode -41000 maps here and reads ErrorCodes_NodeNotFound, the same
			/// entry that every other class with a NodeNotFound member uses.
			/// </summary>
			NodeNotFound = -41000
		}

		[JsonProperty("errorCode", NullValueHandling = NullValueHandling.Ignore)]
		public ErrorCodes? ErrorCode = ErrorCodes.NotProvided;

		[OnDeserialized]
		internal void OnDeserializedMethod(StreamingContext context)
		{
			LocalizedMessage = Strings.ResourceManager.GetString(this.ErrorCode.GetType().Name + "_" + this.ErrorCode.ToString());
			if (LocalizedMessage == null)
			{
				// For this class the status key is ApiException_GetNodes_ followed by the status
				// code text.
				LocalizedMessage = Strings.ResourceManager.GetString(GetType().Name + "_" + StatusCode.ToString());
				if (LocalizedMessage == null)
				{
					LocalizedMessage = string.Format(Strings.ApiException_StatusUnknown, StatusCode, this.ErrorCode.ToString());
				}
			}
		}
	}// Exception GetNodes

	//==== api nodes/{nodeId} ================================
	public class ApiException_GetNodesNodeId : ApiException
	{
		/// <summary>
		/// Error response of reading one node.
		/// </summary>
		[JsonConverter(typeof(StringEnumConverter))]
		public enum ErrorCodes
		{
			NotProvided = 0,

			/// <summary>
			/// Same name and value as in ApiException_GetNodes, so both classes show the same text
			/// for this code.
			/// </summary>
			NodeNotFound = -41000
		}

		/// <summary>
		/// A response that sends only a status leaves NotProvided here; the class-specific status
		/// key is tried only if ErrorCodes_NotProvided has no entry.
		/// </summary>
		[JsonProperty("errorCode", NullValueHandling = NullValueHandling.Ignore)]
		public ErrorCodes? ErrorCode = ErrorCodes.NotProvided;

		[OnDeserialized]
		internal void OnDeserializedMethod(StreamingContext context)
		{
			LocalizedMessage = Strings.ResourceManager.GetString(this.ErrorCode.GetType().Name + "_" + this.ErrorCode.ToString());
			if (LocalizedMessage == null)
			{
				LocalizedMessage = Strings.ResourceManager.GetString(GetType().Name + "_" + StatusCode.ToString());
				if (LocalizedMessage == null)
				{
					LocalizedMessage = string.Format(Strings.ApiException_StatusUnknown, StatusCode, this.ErrorCode.ToString());
				}
			}
		}
	}// Exception GetNodesNodeId

	//==== api nodes/files =================================
	public class ApiException_PostNodesFilesUploads : ApiException
	{
		/// <summary>
		/// A body with -40755 deserializes as BadFileName and reads ErrorCodes_BadFileName.
		/// </summary>
		[JsonConverter(typeof(StringEnumConverter))]
		public enum ErrorCodes
		{
			NotProvided = 0,

			BadFileName = -40755,
			IlegalClassificationCode = -40756,
			PathIsTooLong = -41200,
			/// <summary>
			/// -80000 is named NotOptionalFieldsCannotBeEmpty here, so its key differs from the
			/// names that the login and share classes give the same number.
			/// </summary>
			NotOptionalFieldsCannotBeEmpty = -80000,
			/// <summary>
			/// -80001 is NotValidNonNegativeNumber here but NotValidPositiveNumber in the folder
			/// and share classes, which gives two resource keys for one server code.
			/// </summary>
			NotValidNonNegativeNumber = -80001,
			NotValidBooleanValue = -80005,
			ExpirationDateIsInThePast = -80006,
			MaximumAllowedLengthIsExceeded = -80007,
			TheYearIsTooFarInTheFuture = -80008,
			/// <summary>
			/// -40000 is ParentNotFound here; other classes name the same number ContainerNotFound,
			/// NodeNotFound or TargetRoomOrFolderNotFound.
			/// </summary>
			ParentNotFound = -40000,
			/// <summary>
			/// These three -1010x members recur with identical names and values in several classes,
			/// so each of them resolves to one shared resource entry.
			/// </summary>
			EulaMustBeAccepted = -10103,
			PasswordMustBeChanged = -10104,
			UsernameMustBeChanged = -10106,
			ExceedsTheFreeNodeQuotaInRoom = -40200,
			ExceedsTheFreeCustomerQuota = -90200,
			ExceedsTheFreeCustomerPhysicalDiskSpace = -90201,
		}

		[JsonProperty("errorCode", NullValueHandling = NullValueHandling.Ignore)]
		public ErrorCodes? ErrorCode = ErrorCodes.NotProvided;

		[OnDeserialized]
		internal void OnDeserializedMethod(StreamingContext context)
		{
			LocalizedMessage = Strings.ResourceManager.GetString(this.ErrorCode.GetType().Name + "_" + this.ErrorCode.ToString());
			if (LocalizedMessage == null)
			{
				LocalizedMessage = Strings.ResourceManager.GetString(GetType().Name + "_" + StatusCode.ToString());
				if (LocalizedMessage == null)
				{
					LocalizedMessage = string.Format(Strings.ApiException_StatusUnknown, StatusCode, this.ErrorCode.ToString());
				}
			}
		}
	}// Exception PostNodesFiles

	//==== api nodes/files/uploads/{uploadId} ================================
	public class ApiException_DeleteNodesFilesUploadsUploadId : ApiException
	{
		/// <summary>
		/// Error response of cancelling an upload.
		/// </summary>
		[JsonConverter(typeof(StringEnumConverter))]
		public enum ErrorCodes
		{
			/// <summary>
			/// Only NotProvided; a body without errorCode tries ErrorCodes_NotProvided first, then
			/// ApiException_DeleteNodesFilesUploadsUploadId_ plus the status text.
			/// </summary>
			NotProvided = 0
		}

		[JsonProperty("errorCode", NullValueHandling = NullValueHandling.Ignore)]
		public ErrorCodes? ErrorCode = ErrorCodes.NotProvided;

		[OnDeserialized]
		internal void OnDeserializedMethod(StreamingContext context)
		{
			LocalizedMessage = Strings.ResourceManager.GetString(this.ErrorCode.GetType().Name + "_" + this.ErrorCode.ToString());
			if (LocalizedMessage == null)
			{
				LocalizedMessage = Strings.ResourceManager.GetString(GetType().Name + "_" + StatusCode.ToString());
				if (LocalizedMessage == null)
				{
					LocalizedMessage = string.Format(Strings.ApiException_StatusUnknown, StatusCode, this.ErrorCode.ToString());
				}
			}
		}
	}// Exception DeleteNodesFilesUploadsUploadId

      //==== api nodes/files/uploads/{uploadId} =================================
	public class ApiException_PostNodesFilesUploadsUploadId : ApiException
	{
		[JsonConverter(typeof(StringEnumConverter))]
		public enum ErrorCodes
		{
			NotProvided = 0,

			/// <summary>
			/// -80021 appears only in this class, so ErrorCodes_IncorrectUploadContentRange is read
			/// only for this response.
			/// </summary>
			IncorrectUploadContentRange = -80021,
			EulaMustBeAccepted = -10103,
			PasswordMustBeChanged = -10104,
			UsernameMustBeChanged = -10106,
			/// <summary>
			/// The three quota members repeat the names and values of
			/// ApiException_PostNodesFilesUploads, so both classes share their texts.
			/// </summary>
			ExceedsTheFreeNodeQuotaInRoom = -40200,
			ExceedsTheFreeCustomerQuota = -90200,
			ExceedsTheFreeCustomerPhysicalDiskSpace = -90201,
	}

		[JsonProperty("errorCode", NullValueHandling = NullValueHandling.Ignore)]
		public ErrorCodes? ErrorCode = ErrorCodes.NotProvided;

		[OnDeserialized]
		internal void OnDeserializedMethod(StreamingContext context)
		{
			LocalizedMessage = Strings.ResourceManager.GetString(this.ErrorCode.GetType().Name + "_" + this.ErrorCode.ToString());
			if (LocalizedMessage == null)
			{
				// The status key here is ApiException_PostNodesFilesUploadsUploadId_ plus the
				// status text; the Delete and Put classes have status keys of their own.
				LocalizedMessage = Strings.ResourceManager.GetString(GetType().Name + "_" + StatusCode.ToString());
				if (LocalizedMessage == null)
				{
					LocalizedMessage = string.Format(Strings.ApiException_StatusUnknown, StatusCode, this.ErrorCode.ToString());
				}
			}
		}
	}//Exception PostNodesFilesUploadsUploadId

	//==== api nodes/files/uploads/{uploadId} =================================
	public class ApiException_PutNodesFilesUploadsUploadId : ApiException
	{
		[JsonConverter(typeof(StringEnumConverter))]
		public enum ErrorCodes 
		{
			NotProvided = 0,

			/// <summary>
			/// A body with -40763 maps to this member and reads
			/// ErrorCodes_FileKeyMustBeSetForUploadIntoEncryptedRoom.
			/// </summary>
			FileKeyMustBeSetForUploadIntoEncryptedRoom = -40763,
			InputCanNotBeEmpty = -80000,
			KeepShareLinksIsOnlyAllowedWithConflictmodeOverwrite = -80034,
			/// <summary>
			/// -40010 is named AContainerCanNotBeOverwritten here and CouldNotCreateHomeRoot in the
			/// login class, so the texts differ by class.
			/// </summary>
			AContainerCanNotBeOverwritten = -40010,
			EulaMustBeAccepted = -10103,
			PasswordMustBeChanged = -10104,
			UsernameMustBeChanged = -10106
		}

		[JsonProperty("errorCode", NullValueHandling = NullValueHandling.Ignore)]
		public ErrorCodes? ErrorCode = ErrorCodes.NotProvided;

		[OnDeserialized]
		internal void OnDeserializedMethod(StreamingContext context)
		{
			LocalizedMessage = Strings.ResourceManager.GetString(this.ErrorCode.GetType().Name + "_" + this.ErrorCode.ToString());
			if (LocalizedMessage == null)
			{
				LocalizedMessage = Strings.ResourceManager.GetString(GetType().Name + "_" + StatusCode.ToString());
				if (LocalizedMessage == null)
				{
					LocalizedMessage = string.Format(Strings.ApiException_StatusUnknown, StatusCode, this.ErrorCode.ToString());
				}
			}
		}
	}// Exception PutNodesFilesUploadsUploadId

	//==== api nodes/folders ================================
	public class ApiException_PostNodesFolders : ApiException
	{
		[JsonConverter(typeof(StringEnumConverter))]
		public enum ErrorCodes
		{
			NotProvided = 0,
			
			/// <summary>
			/// -40000 is named ContainerNotFound here, so this class reads
			/// ErrorCodes_ContainerNotFound where the upload class reads ErrorCodes_ParentNotFound.
			/// </summary>
			ContainerNotFound = -40000,
			NodeNotFound = -41000,
			PathIsTooLong = -41200,
			/// <summary>
			/// -80001 is NotValidPositiveNumber here, as in the share classes.
			/// </summary>
			NotValidPositiveNumber = -80001,
			EulaMustBeAccepted = -10103,
			PasswordMustBeChanged = -10104,
			UsernameMustBeChanged = -10106
		}

		[JsonProperty("errorCode", NullValueHandling = NullValueHandling.Ignore)]
		public ErrorCodes? ErrorCode = ErrorCodes.NotProvided;

		[OnDeserialized]
		internal void OnDeserializedMethod(StreamingContext context)
		{
			LocalizedMessage = Strings.ResourceManager.GetString(this.ErrorCode.GetType().Name + "_" + this.ErrorCode.ToString());
			if (LocalizedMessage == null)
			{
				LocalizedMessage = Strings.ResourceManager.GetString(GetType().Name + "_" + StatusCode.ToString());
				if (LocalizedMessage == null)
				{
					LocalizedMessage = string.Format(Strings.ApiException_StatusUnknown, StatusCode, this.ErrorCode.ToString());
				}
			}
		}
	}// Exception PostNodesFolders

	//==== api nodes/{nodeId}/favorite ================================
	public class ApiException_PostNodesNodeIdFavorite : ApiException
	{
		[JsonConverter(typeof(StringEnumConverter))]
		public enum ErrorCodes
		{
			NotProvided = 0,

			/// <summary>
			/// -41000 is the only named code besides NotProvided and is read under
			/// ErrorCodes_NodeNotFound.
			/// </summary>
			NodeNotFound = -41000
		}

		[JsonProperty("errorCode", NullValueHandling = NullValueHandling.Ignore)]
		public ErrorCodes? ErrorCode = ErrorCodes.NotProvided;

		[OnDeserialized]
		internal void OnDeserializedMethod(StreamingContext context)
		{
			LocalizedMessage = Strings.ResourceManager.GetString(this.ErrorCode.GetType().Name + "_" + this.ErrorCode.ToString());
			if (LocalizedMessage == null)
			{
				// The status key is ApiException_PostNodesNodeIdFavorite_ plus the status text,
				// distinct from the key of the delete class.
				LocalizedMessage = Strings.ResourceManager.GetString(GetType().Name + "_" + StatusCode.ToString());
				if (LocalizedMessage == null)
				{
					LocalizedMessage = string.Format(Strings.ApiException_StatusUnknown, StatusCode, this.ErrorCode.ToString());
				}
			}
		}
	}// Exception PostNodesNodeIdFavorite

	//==== api nodes/{nodeId}/favorite ================================
	public class ApiException_DeleteNodesNodeIdFavorite : ApiException
	{
		/// <summary>
		/// Error response of removing the favourite mark of a node.
		/// </summary>
		[JsonConverter(typeof(StringEnumConverter))]
		public enum ErrorCodes
		{
			NotProvided = 0,

			NodeNotFound = -41000,
			/// <summary>
			/// -41001 occurs only in this enum; a body with it maps here and reads
			/// ErrorCodes_NodeIsNotSetAsFavorite.
			/// </summary>
			NodeIsNotSetAsFavorite = -41001
		}

		[JsonProperty("errorCode", NullValueHandling = NullValueHandling.Ignore)]
		public ErrorCodes? ErrorCode = ErrorCodes.NotProvided;

		[OnDeserialized]
		internal void OnDeserializedMethod(StreamingContext context)
		{
			LocalizedMessage = Strings.ResourceManager.GetString(this.ErrorCode.GetType().Name + "_" + this.ErrorCode.ToString());
			if (LocalizedMessage == null)
			{
				LocalizedMessage = Strings.ResourceManager.GetString(GetType().Name + "_" + StatusCode.ToString());
				if (LocalizedMessage == null)
				{
					LocalizedMessage = string.Format(Strings.ApiException_StatusUnknown, StatusCode, this.ErrorCode.ToString());
				}
			}
		}
	}// Exception DeleteNodesNodeIdFavorite

	//==== api nodes/rooms/{roomId}/keypair ================================
	public class ApiException_GetNodesRoomsRoomIdKeyPair : ApiException
	{
		/// <summary>
		/// Error response of reading the rescue key pair of a room.
		/// </summary>
		[JsonConverter(typeof(StringEnumConverter))]
		public enum ErrorCodes
		{
			NotProvided = 0,

			/// <summary>
			/// RoomNotFound keeps -40002 both in this class and in
			/// ApiException_GetNodesMissingFileKeys, so the two share ErrorCodes_RoomNotFound.
			/// </summary>
			RoomNotFound = -40002,
			RoomIsNotEncrypted = -40003,
			/// <summary>
			/// -70021 maps here and reads ErrorCodes_NoDataRoomRescueKeyFound.
			/// </summary>
			NoDataRoomRescueKeyFound = -70021
		}

		[JsonProperty("errorCode", NullValueHandling = NullValueHandling.Ignore)]
		public ErrorCodes? ErrorCode = ErrorCodes.NotProvided;

		[OnDeserialized]
		internal void OnDeserializedMethod(StreamingContext context)
		{
			LocalizedMessage = Strings.ResourceManager.GetString(this.ErrorCode.GetType().Name + "_" + this.ErrorCode.ToString());
			if (LocalizedMessage == null)
			{
				LocalizedMessage = Strings.ResourceManager.GetString(GetType().Name + "_" + StatusCode.ToString());
				if (LocalizedMessage == null)
				{
					LocalizedMessage = string.Format(Strings.ApiException_StatusUnknown, StatusCode, this.ErrorCode.ToString());
				}
			}
		}
	}// Exception GetNodesRoomsRoomIdKeyPair

	//==== api nodes/files/missingfilekeys ================================
	public class ApiException_GetNodesMissingFileKeys : ApiException
	{
		/// <summary>
		/// Error response of listing the missing file keys.
		/// </summary>
		[JsonConverter(typeof(StringEnumConverter))]
		public enum ErrorCodes
		{
			NotProvided = 0,

			RoomNotFound = -40002,
			/// <summary>
			/// A body with -80003 maps here and reads ErrorCodes_FileIdMustBePositive.
			/// </summary>
			FileIdMustBePositive = -80003
		}

		[JsonProperty("errorCode", NullValueHandling = NullValueHandling.Ignore)]
		public ErrorCodes? ErrorCode = ErrorCodes.NotProvided;

		[OnDeserialized]
		internal void OnDeserializedMethod(StreamingContext context)
		{
			LocalizedMessage = Strings.ResourceManager.GetString(this.ErrorCode.GetType().Name + "_" + this.ErrorCode.ToString());
			if (LocalizedMessage == null)
			{
				// The status key here is ApiException_GetNodesMissingFileKeys_ plus the status
				// text.
				LocalizedMessage = Strings.ResourceManager.GetString(GetType().Name + "_" + StatusCode.ToString());
				if (LocalizedMessage == null)
				{
					LocalizedMessage = string.Format(Strings.ApiException_StatusUnknown, StatusCode, this.ErrorCode.ToString());
				}
			}
		}
	}// Exception GetNodesMissingFileKeys

	//==== api nodes/files/{fileId}/userfilekey ================================
	public class ApiException_GetNodesFilesFileIdUserFileKey : ApiException
	{
		/// <summary>
		/// Error response of reading the signed-in user's file key of a file.
		/// </summary>
		[JsonConverter(typeof(StringEnumConverter))]
		public enum ErrorCodes
		{
			NotProvided = 0,

			/// <summary>
			/// -40751 and -40762 map to FileNotFound and FileKeyNotFound, read under
			/// ErrorCodes_FileNotFound and ErrorCodes_FileKeyNotFound.
			/// </summary>
			FileNotFound = -40751,
			FileKeyNotFound = -40762
		}

		[JsonProperty("errorCode", NullValueHandling = NullValueHandling.Ignore)]
		public ErrorCodes? ErrorCode = ErrorCodes.NotProvided;

		[OnDeserialized]
		internal void OnDeserializedMethod(StreamingContext context)
		{
			LocalizedMessage = Strings.ResourceManager.GetString(this.ErrorCode.GetType().Name + "_" + this.ErrorCode.ToString());
			if (LocalizedMessage == null)
			{
				LocalizedMessage = Strings.ResourceManager.GetString(GetType().Name + "_" + StatusCode.ToString());
				if (LocalizedMessage == null)
				{
					LocalizedMessage = string.Format(Strings.ApiException_StatusUnknown, StatusCode, this.ErrorCode.ToString());
				}
			}
		}
	}// Exception GetNodesFilesFileIdUserFileKey

	//==== api shares/downloads =============================
	public class ApiException_GetSharesDownloads : ApiException
	{
		[JsonConverter(typeof(StringEnumConverter))]
		public enum ErrorCodes
		{
			NotProvided = 0,

			/// <summary>
			/// -80024 is InvalidRangeParameter both here and in ApiException_GetSharesUploads, so
			/// the two share one text.
			/// </summary>
			InvalidRangeParameter = -80024,
			EulaMustBeAccepted = -10103,
			PasswordMustBeChanged = -10104,
			UsernameMustBeChanged = -10106
		}

		[JsonProperty("errorCode", NullValueHandling = NullValueHandling.Ignore)]
		public ErrorCodes? ErrorCode = ErrorCodes.NotProvided;

		[OnDeserialized]
		internal void OnDeserializedMethod(StreamingContext context)
		{
			LocalizedMessage = Strings.ResourceManager.GetString(this.ErrorCode.GetType().Name + "_" + this.ErrorCode.ToString());
			if (LocalizedMessage == null)
			{
				// The status key is ApiException_GetSharesDownloads_ plus the status text.
				LocalizedMessage = Strings.ResourceManager.GetString(GetType().Name + "_" + StatusCode.ToString());
				if (LocalizedMessage == null)
				{
					LocalizedMessage = string.Format(Strings.ApiException_StatusUnknown, StatusCode, this.ErrorCode.ToString());
				}
			}
		}
	}// Exception GetSharesDownloads

	//==== api shares/downloads ================================= 
	public class ApiException_PostSharesDownloads : ApiException
	{
		[JsonConverter(typeof(StringEnumConverter))]
		public enum ErrorCodes
		{
			NotProvided = 0,
			
			UnsecurePassword = -10002,
			/// <summary>
			/// -50004 to -50007 appear only in this enum, and each is read under ErrorCodes_ plus
			/// its member name.
			/// </summary>
			DownloadSharesOfEncryptedContainersNotAllowed = -50004,
			FileKeyMustBeSetOnDownloadShareInEncryptedContainers = -50005,
			KeyPairMustBeSetOnDownloadShareInEncryptedContainers = -50006,
			DownloadSharesInUnencryptedRoomsMustNotHaveKeys = -50007,
			PublicKeyFormatIsNotValid = -70022,
			PrivateKeyFormatIsNotValid = -70023,
			InputCanNotBeEmpty = -80000,
			NotValidPositiveNumber = -80001,
			NotValidPhoneNumber = -80002,
			NotValidBooleanValue = -80005,
			ExpirationDateIsInThePast = -80006,
			MaximumAllowedLengthIsExceeded = -80007,
			TheYearIsTooFarInTheFuture = -80008,
			NotValidEmailAddress = -80009,
			SmsDisabled = -80030,
			/// <summary>
			/// NodeNotFound is -40000 here but -41000 in the node classes; both read
			/// ErrorCodes_NodeNotFound because the key ignores the number.
			/// </summary>
			NodeNotFound = -40000,
			 
			EulaMustBeAccepted = -10103,
			PasswordMustBeChanged = -10104,
			UsernameMustBeChanged = -10106,
			/// <summary>
			/// -90090 has this name both here and in ApiException_PostSharesUploads, so both read
			/// ErrorCodes_CouldNotSendSms.
			/// </summary>
			CouldNotSendSms = -90090
		}

		[JsonProperty("errorCode", NullValueHandling = NullValueHandling.Ignore)]
		public ErrorCodes? ErrorCode = ErrorCodes.NotProvided;

		[OnDeserialized]
		internal void OnDeserializedMethod(StreamingContext context)
		{
			LocalizedMessage = Strings.ResourceManager.GetString(this.ErrorCode.GetType().Name + "_" + this.ErrorCode.ToString());
			if (LocalizedMessage == null)
			{
				LocalizedMessage = Strings.ResourceManager.GetString(GetType().Name + "_" + StatusCode.ToString());
				if (LocalizedMessage == null)
				{
					LocalizedMessage = string.Format(Strings.ApiException_StatusUnknown, StatusCode, this.ErrorCode.ToString());
				}
			}
		}
	}// Exception PostSharesDownloads

	//==== api shares/downloads/{shareId} ================================
	public class ApiException_DeleteSharesDownloadsShareId : ApiException
	{
		/// <summary>
		/// Error response of deleting a download share.
		/// </summary>
		[JsonConverter(typeof(StringEnumConverter))]
		public enum ErrorCodes
		{
			NotProvided = 0
		}

		/// <summary>
		/// Initialised to NotProvided; NullValueHandling.Ignore also keeps it there when the body
		/// sends errorCode: null.
		/// </summary>
		[JsonProperty("errorCode", NullValueHandling = NullValueHandling.Ignore)]
		public ErrorCodes? ErrorCode = ErrorCodes.NotProvided;

		[OnDeserialized]
		internal void OnDeserializedMethod(StreamingContext context)
		{
			LocalizedMessage = Strings.ResourceManager.GetString(this.ErrorCode.GetType().Name + "_" + this.ErrorCode.ToString());
			if (LocalizedMessage == null)
			{
				LocalizedMessage = Strings.ResourceManager.GetString(GetType().Name + "_" + StatusCode.ToString());
				if (LocalizedMessage == null)
				{
					LocalizedMessage = string.Format(Strings.ApiException_StatusUnknown, StatusCode, this.ErrorCode.ToString());
				}
			}
		}
	}// Exception DeleteSharesDownloadsShareId

	/// <summary>
	/// Its enum has the same members and values as the enum of ApiException_GetSharesDownloads;
	/// only the class name in the status key differs.
	/// </summary>
	public class ApiException_GetSharesUploads : ApiException
	{
		[JsonConverter(typeof(StringEnumConverter))]
		public enum ErrorCodes
		{
			NotProvided = 0,

			InvalidRangeParameter = -80024,
			EulaMustBeAccepted = -10103,
			PasswordMustBeChanged = -10104,
			UsernameMustBeChanged = -10106
		}

		[JsonProperty("errorCode", NullValueHandling = NullValueHandling.Ignore)]
		public ErrorCodes? ErrorCode = ErrorCodes.NotProvided;

		[OnDeserialized]
		internal void OnDeserializedMethod(StreamingContext context)
		{
			LocalizedMessage = Strings.ResourceManager.GetString(this.ErrorCode.GetType().Name + "_" + this.ErrorCode.ToString());
			if (LocalizedMessage == null)
			{
				LocalizedMessage = Strings.ResourceManager.GetString(GetType().Name + "_" + StatusCode.ToString());
				if (LocalizedMessage == null)
				{
					LocalizedMessage = string.Format(Strings.ApiException_StatusUnknown, StatusCode, this.ErrorCode.ToString());
				}
			}
		}
	}// Exception GetSharesUploads

	//==== api shares/uploads ================================= 
	public class ApiException_PostSharesUploads : ApiException
	{
		[JsonConverter(typeof(StringEnumConverter))]
		public enum ErrorCodes
		{
			NotProvided = 0,
			
			/// <summary>
			/// Shares the password, validation and SMS codes with ApiException_PostSharesDownloads
			/// under the same names and values.
			/// </summary>
			UnsecurePassword = -10002,
			/// <summary>
			/// PathIsTooLong keeps -41200, as in the upload and folder classes.
			/// </summary>
			PathIsTooLong = -41200,
			InputCanNotBeEmpty = -80000,
			NotValidPositiveNumber = -80001,
			NotValidPhoneNumber = -80002,
			NotValidBooleanValue = -80005,
			ExpirationDateIsInThePast = -80006,
			MaximumAllowedLengthIsExceeded = -80007,
			TheYearIsTooFarInTheFuture = -80008,
			NotValidEmailAddress = -80009,
			SmsDisabled = -80030,
			/// <summary>
			/// -40000 is TargetRoomOrFolderNotFound here, a fourth name for that number across the
			/// classes.
			/// </summary>
			TargetRoomOrFolderNotFound = -40000,
			EulaMustBeAccepted = -10103,
			PasswordMustBeChanged = -10104,
			UsernameMustBeChanged = -10106,
			CouldNotSendSms = -90090
		}

		[JsonProperty("errorCode", NullValueHandling = NullValueHandling.Ignore)]
		public ErrorCodes? ErrorCode = ErrorCodes.NotProvided;

		[OnDeserialized]
		internal void OnDeserializedMethod(StreamingContext context)
		{
			LocalizedMessage = Strings.ResourceManager.GetString(this.ErrorCode.GetType().Name + "_" + this.ErrorCode.ToString());
			if (LocalizedMessage == null)
			{
				LocalizedMessage = Strings.ResourceManager.GetString(GetType().Name + "_" + StatusCode.ToString());
				if (LocalizedMessage == null)
				{
					LocalizedMessage = string.Format(Strings.ApiException_StatusUnknown, StatusCode, this.ErrorCode.ToString());
				}
			}
		}
	}// Exception PostSharesUploads


	//==== api user/account ================================= 
	public class ApiException_GetUserAccount : ApiException
	{
		[JsonConverter(typeof(StringEnumConverter))]
		public enum ErrorCodes
		{
			/// <summary>
			/// Only member; a response with no errorCode keeps it and reads ErrorCodes_NotProvided
			/// first.
			/// </summary>
			NotProvided = 0
		}

		[JsonProperty("errorCode", NullValueHandling = NullValueHandling.Ignore)]
		public ErrorCodes? ErrorCode = ErrorCodes.NotProvided;

		[OnDeserialized]
		internal void OnDeserializedMethod(StreamingContext context)
		{
			LocalizedMessage = Strings.ResourceManager.GetString(this.ErrorCode.GetType().Name + "_" + this.ErrorCode.ToString());
			if (LocalizedMessage == null)
			{
				// The status key here is ApiException_GetUserAccount_ plus the status text.
				LocalizedMessage = Strings.ResourceManager.GetString(GetType().Name + "_" + StatusCode.ToString());
				if (LocalizedMessage == null)
				{
					LocalizedMessage = string.Format(Strings.ApiException_StatusUnknown, StatusCode, this.ErrorCode.ToString());
				}
			}
		}
	}// Exception GetUserAccount

	//==== api user/account/keypair ================================
	public class ApiException_GetUserAccountKeyPair : ApiException
	{
		/// <summary>
		/// Error response of reading the user's key pair.
		/// </summary>
		[JsonConverter(typeof(StringEnumConverter))]
		public enum ErrorCodes
		{
			NotProvided = 0,

			/// <summary>
			/// -70020 maps here and reads ErrorCodes_TheUserDoesNotHaveAKeyPair; no other class
			/// names that number.
			/// </summary>
			TheUserDoesNotHaveAKeyPair = -70020
		}

		[JsonProperty("errorCode", NullValueHandling = NullValueHandling.Ignore)]
		public ErrorCodes? ErrorCode = ErrorCodes.NotProvided;

		[OnDeserialized]
		internal void OnDeserializedMethod(StreamingContext context)
		{
			LocalizedMessage = Strings.ResourceManager.GetString(this.ErrorCode.GetType().Name + "_" + this.ErrorCode.ToString());
			if (LocalizedMessage == null)
			{
				LocalizedMessage = Strings.ResourceManager.GetString(GetType().Name + "_" + StatusCode.ToString());
				if (LocalizedMessage == null)
				{
					LocalizedMessage = string.Format(Strings.ApiException_StatusUnknown, StatusCode, this.ErrorCode.ToString());
				}
			}
		}
	}// Exception GetUserAccountKeyPair

	//==== api user/account/customer/keypair ================================
	public class ApiException_GetUserAccountCustomerKeyPair : ApiException
	{
		/// <summary>
		/// Error response of reading the customer's key pair.
		/// </summary>
		[JsonConverter(typeof(StringEnumConverter))]
		public enum ErrorCodes
		{
			/// <summary>
			/// Sole member, so the first key is always ErrorCodes_NotProvided when the body carries
			/// no errorCode.
			/// </summary>
			NotProvided = 0
		}

		[JsonProperty("errorCode", NullValueHandling = NullValueHandling.Ignore)]
		public ErrorCodes? ErrorCode = ErrorCodes.NotProvided;

		[OnDeserialized]
		internal void OnDeserializedMethod(StreamingContext context)
		{
			LocalizedMessage = Strings.ResourceManager.GetString(this.ErrorCode.GetType().Name + "_" + this.ErrorCode.ToString());
			if (LocalizedMessage == null)
			{
				// The status key is ApiException_GetUserAccountCustomerKeyPair_ plus the status
				// text.
				LocalizedMessage = Strings.ResourceManager.GetString(GetType().Name + "_" + StatusCode.ToString());
				if (LocalizedMessage == null)
				{
					LocalizedMessage = string.Format(Strings.ApiException_StatusUnknown, StatusCode, this.ErrorCode.ToString());
				}
			}
		}
	}// Exception GetUserAccountCustomerKeyPair


	//==== api userinfo/logout ================================= 
	public class ApiException_PostUserLogout : ApiException
	{
		[JsonConverter(typeof(StringEnumConverter))]
		public enum ErrorCodes
		{
			/// <summary>
			/// Apart from NotProvided this enum holds only the three -1010x codes, which keep the
			/// same names and texts as in the other classes.
			/// </summary>
			NotProvided = 0,
			EulaMustBeAccepted = -10103,
			PasswordMustBeChanged = -10104,
			UsernameMustBeChanged = -10106
		}

		[JsonProperty("errorCode", NullValueHandling = NullValueHandling.Ignore)]
		public ErrorCodes? ErrorCode = ErrorCodes.NotProvided;

		[OnDeserialized]
		internal void OnDeserializedMethod(StreamingContext context)
		{
			LocalizedMessage = Strings.ResourceManager.GetString(this.ErrorCode.GetType().Name + "_" + this.ErrorCode.ToString());
			if (LocalizedMessage == null)
			{
				LocalizedMessage = Strings.ResourceManager.GetString(GetType().Name + "_" + StatusCode.ToString());
				if (LocalizedMessage == null)
				{
					// Final fallback for this class, which formats StatusCode and the code name
					// into ApiException_StatusUnknown.
					LocalizedMessage = string.Format(Strings.ApiException_StatusUnknown, StatusCode, this.ErrorCode.ToString());
				}
			}
		}
	}// Exception PostUserLogout
}
