/*
 * Builds the POST body for an upload share on a target node. The target id is always sent, name is
 * set at construction, and the optional fields are omitted while they hold their defaults.
 */
using Newtonsoft.Json;

using System;

using SdsApi.Model;
using SdsApi.Properties;

namespace SdsApi.Model.Request
{
    public class RequestPostSharesUploads : Abstract_Request
    {
        /// <summary>
        /// The C# name differs from the JSON name, which is "targetId", so tracing the wire format
        /// must go by the attribute.
        /// </summary>
        [JsonProperty("targetId")]
        public long NodeId { get; }
        /// <summary>
        /// Not marked Ignore, so a null account name is sent as null.
        /// </summary>
        [JsonProperty("name")]
        public string AccountName { get; set; }
        [JsonProperty("password", DefaultValueHandling = DefaultValueHandling.Ignore)]
        public string Password { get; set;  }
        /// <summary>
        /// Sent as "maxSlots"; a value of 0 is omitted, just like leaving it unset.
        /// </summary>
        [JsonProperty("maxSlots", DefaultValueHandling = DefaultValueHandling.Ignore)]
        public int MaxUploads { get; set;  }
        [JsonProperty("expiration", DefaultValueHandling = DefaultValueHandling.Ignore)]
        public Expiration UploadAccountExpiration { get; set;  }
        /// <summary>
        /// Booleans are written only when true, so false and unset cannot be told apart on the
        /// wire.
        /// </summary>
        [JsonProperty("notifyCreator", DefaultValueHandling = DefaultValueHandling.Ignore)]
        public bool NotifyCreator { get; set;  }
        [JsonProperty("sendSms", DefaultValueHandling = DefaultValueHandling.Ignore)]
        public bool SendSMS { get; set;  }
        [JsonProperty("smsRecipients", DefaultValueHandling = DefaultValueHandling.Ignore)]
        public string SMSRecipients { get; set;  }

        public RequestPostSharesUploads(string serverAddress, long nodeId, string accountName)
            : base(new Uri(serverAddress + ApiPathConfig.api_prefix + ApiPathConfig.api_shares_uploads_post), "POST")
        {
            NodeId = nodeId;
            AccountName = accountName;
        }
    }
}
