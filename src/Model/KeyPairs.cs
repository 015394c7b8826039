using System;
using Newtonsoft.Json;

namespace SdsApi.Model
{
    /// <summary>
    /// A user's key pair as sent by the server, with private and public parts in separate
    /// containers.
    /// </summary>
    public class KeyPair
    {
        [JsonProperty("privateKeyContainer")]
        public PrivateKeyContainer PrivateKey { get; set; }

        [JsonProperty("publicKeyContainer")]
        public PublicKeyContainer PublicKey { get; set; }
    }

    /// <summary>
    /// Version travels with the key so the key string can be read in the format it was written in.
    /// </summary>
    public class PrivateKeyContainer
    {
        [JsonProperty("version")]
        public string Version { get; set; }

        [JsonProperty("privateKey")]
        public string PrivateKey { get; set; }
    }

    public class PublicKeyContainer
    {
        [JsonProperty("version")]
        public string Version { get; set; }

        [JsonProperty("publicKey")]
        public string PublicKey { get; set; }
    }
}
