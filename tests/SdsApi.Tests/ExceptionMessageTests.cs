using Newtonsoft.Json;
using SdsApi.Model.Response.Exception;
using SdsApi.Properties;
using Xunit;

namespace SdsApi.Tests
{
    /// <summary>
    /// An error body of the service turned into its exception class: the text comes from the
    /// embedded Strings resource, by error code, then by class and status, then the unknown-status text.
    /// </summary>
    public class ExceptionMessageTests
    {
        private static string Text(string key)
        {
            string text = Strings.ResourceManager.GetString(key);
            Assert.False(string.IsNullOrEmpty(text), key + " is missing in Strings.resx");
            return text;
        }

        [Fact]
        public void TextIsChosenByErrorCodeThenByClassAndStatusThenUnknownStatus()
        {
            var byCode = JsonConvert.DeserializeObject<ApiException_GetNodesNodeId>("{\"code\":404,\"message\":\"gone\",\"errorCode\":-41000}");
            Assert.Equal(404, byCode.StatusCode);
            Assert.Equal(ApiException_GetNodesNodeId.ErrorCodes.NodeNotFound, byCode.ErrorCode);
            Assert.Equal(Text("ErrorCodes_NodeNotFound"), byCode.GetLocalizedMessage());

            var withoutCode = JsonConvert.DeserializeObject<ApiException_GetNodesNodeId>("{\"code\":404}");
            Assert.Equal(Text("ErrorCodes_NotProvided"), withoutCode.GetLocalizedMessage());

            var byStatus = JsonConvert.DeserializeObject<ApiException_PostAuthLogin>("{\"code\":401,\"errorCode\":-1}");
            Assert.Equal(Text("ApiException_PostAuthLogin_401"), byStatus.GetLocalizedMessage());
            var adConfig = JsonConvert.DeserializeObject<ApiException_PostAuthLogin>("{\"code\":401,\"errorCode\":-90055}");
            Assert.Equal(Text("ErrorCodes_InvalidADConfig"), adConfig.GetLocalizedMessage());

            var unknown = JsonConvert.DeserializeObject<ApiException_GetNodesNodeId>("{\"code\":500,\"errorCode\":-1}");
            Assert.Equal(string.Format(Text("ApiException_StatusUnknown"), 500, "-1"), unknown.GetLocalizedMessage());
        }

        [Fact]
        public void PerStatusTextsAndSharedCodeNamesAreFoundUnderTheirClass()
        {
            Assert.Equal(Text("ApiException_PostNodesFolders_409"),
                JsonConvert.DeserializeObject<ApiException_PostNodesFolders>("{\"code\":409,\"errorCode\":-1}").GetLocalizedMessage());
            Assert.Equal(Text("ApiException_GetAuthResources_404"),
                JsonConvert.DeserializeObject<ApiException_GetAuthResources>("{\"code\":404,\"errorCode\":-1}").GetLocalizedMessage());
            Assert.Equal(Text("ApiException_PostUserLogout_404"),
                JsonConvert.DeserializeObject<ApiException_PostUserLogout>("{\"code\":404,\"errorCode\":-1}").GetLocalizedMessage());
            Assert.Equal(Text("ApiException_PostSharesUploads_409"),
                JsonConvert.DeserializeObject<ApiException_PostSharesUploads>("{\"code\":409,\"errorCode\":-1}").GetLocalizedMessage());
            Assert.Equal(Text("ErrorCodes_TheYearIsTooFarInTheFuture"),
                JsonConvert.DeserializeObject<ApiException_PostSharesUploads>("{\"code\":400,\"errorCode\":-80008}").GetLocalizedMessage());
        }
    }
}
