/*
 * Builds the POST body for a download share of one node. Only nodeId is always sent; every other
 * field is optional and is left out while it holds its type's default.
 */
using Newtonsoft.Json;

using System;

using SdsApi.Model;
using SdsApi.Properties;

namespace SdsApi.Model.Request
{
    public class RequestPostSharesDownloads : Abstract_Request
    {
        /// <summary>
        /// Read-only and always serialized, even when it is 0.
        /// </summary>
        [JsonProperty("nodeId")]
        public long NodeId { get; }
        [JsonProperty("password",DefaultValueHandling = DefaultValueHandling.Ignore)]
        public string Password { get; set;  }
        /// <summary>
        /// With Ignore, false, 0 and null are not written, so NotifyCreator and SendSMS only appear
        /// when true and a MaxDownloads of 0 is never sent.
        /// </summary>
        [JsonProperty("notifyCreator", DefaultValueHandling = DefaultValueHandling.Ignore)]
        public bool NotifyCreator { get; set;  }
        [JsonProperty("maxDownloads", DefaultValueHandling = DefaultValueHandling.Ignore)]
        public int MaxDownloads { get; set;  }
        /// <summary>
        /// KeyPair and FileKey are omitted while null, so a share without them carries no key
        /// material in the body.
        /// </summary>
        [JsonProperty("keyPair", DefaultValueHandling = DefaultValueHandling.Ignore)]
        public KeyPair KeyPair { get; set;  }
        [JsonProperty("fileKey", DefaultValueHandling = DefaultValueHandling.Ignore)]
        public FileKey FileKey { get; set;  }
        [JsonProperty("sendSms", DefaultValueHandling = DefaultValueHandling.Ignore)]
        public bool SendSMS { get; set;  }
        /// <summary>
        /// A single string, not an array, so any list of recipients must already be joined into one
        /// value.
        /// </summary>
        [JsonProperty("smsRecipients", DefaultValueHandling = DefaultValueHandling.Ignore)]
        public string SMSRecipients { get; set;  }
        [JsonProperty("expiration", DefaultValueHandling = DefaultValueHandling.Ignore)]
        public Expiration ShareLinkExpiration { get; set;  }

        public RequestPostSharesDownloads(string serverAddress, long nodeId)
            : base(new Uri(serverAddress + ApiPathConfig.api_prefix + ApiPathConfig.api_shares_downloads_post), "POST")
        {
            NodeId = nodeId;
        }
    }
}
