using SdsApi.Model.Request;
using System.Web;
using Xunit;

namespace SdsApi.Tests
{
    /// <summary>
    /// Request URLs built from the embedded ApiPathConfig resource.
    /// </summary>
    public class RequestUrlTests
    {
        private const string Server = "http://127.0.0.2";

        [Fact]
        public void SearchSendsAllWhenEmptyAndJoinsTheFilters()
        {
            var uri = new RequestGetNodesSearch(Server, "", 5, -1, false, true, true, 20, 10).RequestUri;
            Assert.Equal("/api/v4/nodes/search", uri.AbsolutePath);
            var query = HttpUtility.ParseQueryString(uri.Query);
            Assert.Equal("*", query["search_string"]);
            Assert.Equal("5", query["parent_id"]);
            Assert.Equal("-1", query["depth_level"]);
            Assert.Equal("20", query["offset"]);
            Assert.Equal("10", query["limit"]);
            Assert.Equal("type:eq:file|isFavorite:eq:true", query["filter"]);

            var favoritesOnly = HttpUtility.ParseQueryString(new RequestGetNodesSearch(Server, "report", 0, 0, false, false, true, 0, 1).RequestUri.Query);
            Assert.Equal("report", favoritesOnly["search_string"]);
            Assert.Equal("isFavorite:eq:true", favoritesOnly["filter"]);
            var bothTypes = HttpUtility.ParseQueryString(new RequestGetNodesSearch(Server, "", 0, 0, true, true, false, 0, 1).RequestUri.Query);
            Assert.Equal("type:eq:room:folder|type:eq:file", bothTypes["filter"]);
        }

        [Fact]
        public void MissingFileKeysLeavesOutEveryFilterGivenAsMinusOne()
        {
            var uri = new RequestGetNodesMissingFileKeys(Server, 50, 7, -1, -1).RequestUri;
            Assert.Equal("/api/v4/nodes/files/missingfilekeys", uri.AbsolutePath);
            var query = HttpUtility.ParseQueryString(uri.Query);
            Assert.Equal(new[] { "limit", "room_id" }, query.AllKeys);
            Assert.Equal("7", query["room_id"]);
        }

        [Fact]
        public void IdsAreAppendedAfterThePathOrFilledIntoIt()
        {
            Assert.Equal(Server + "/api/v4/nodes/files/uploads/up-1",
                new RequestPostNodesFilesUploadsUploadsId(Server, "up-1", new byte[1], 0, 1, "a.txt").RequestUri.AbsoluteUri);
            Assert.Equal(Server + "/api/v4/nodes/files/uploads/up-1", new RequestPutNodesFilesUploadsUploadId(Server, "up-1").RequestUri.AbsoluteUri);
            Assert.Equal(Server + "/api/v4/nodes/files/uploads/up-1", new RequestDeleteNodesFilesUploadsUploadId(Server, "up-1").RequestUri.AbsoluteUri);
            Assert.Equal(Server + "/api/v4/nodes/42", new RequestGetNodesNodeId(Server, 42).RequestUri.AbsoluteUri);
            Assert.Equal(Server + "/api/v4/nodes/42/favorite", new RequestPostNodesNodeIdFavorite(Server, "42").RequestUri.AbsoluteUri);
            Assert.Equal(Server + "/api/v4/nodes/rooms/3/keypair", new RequestGetNodesRoomsRoomIdKeyPair(Server, 3).RequestUri.AbsoluteUri);
            Assert.Equal(Server + "/api/v4/nodes/files/9/userfilekey", new RequestGetNodesFilesFileIdUserFileKey(Server, "9").RequestUri.AbsoluteUri);
            Assert.Equal(Server + "/api/v4/shares/downloads/11", new RequestDeleteSharesDownloadsShareId(Server, 11).RequestUri.AbsoluteUri);
        }
    }
}
