/*
 * Builds a logout POST whose query string carries one flag saying whether sessions everywhere are
 * invalidated.
 */
using System;
using System.Web;

using SdsApi.Model;
using SdsApi.Properties;

namespace SdsApi.Model.Request
{
    public class RequestPostUserLogout : Abstract_Request
    {
        public RequestPostUserLogout(string serverAddress, Boolean invalidateAll)
            : base(new Uri(serverAddress + ApiPathConfig.api_prefix + ApiPathConfig.api_user_logout_post + "?" + CreateQueryParams(invalidateAll)), "POST")
        {
        }

        /// <summary>
        /// An empty parsed query collection is used because its ToString URL-encodes the pairs;
        /// true gives "everywhere=True", since Boolean.ToString is capitalized.
        /// </summary>
        static private string CreateQueryParams(Boolean invalidateAll)
        {
            var queryParams = HttpUtility.ParseQueryString(string.Empty);

            queryParams["everywhere"] = invalidateAll.ToString();

            return queryParams.ToString();
        }
    }
}
