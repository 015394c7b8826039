using SdsApi.Model.Request;
using SdsApi.Model.Response;
using SdsApi.Model.Response.Exception;
using SdsApi.Properties;
using System.Linq;
using Xunit;
using static SdsApi.ApiCallManager;

namespace SdsApi.Tests
{
    /// <summary>
    /// Resources, settings and nodes through ApiCallManager against the stand-in service.
    /// </summary>
    public class NodesTests
    {
        const string B = "test", V = "1.0";
        static readonly string S = Service.Address;
        static RequestLoginOAuth O => Service.OAuth;

        [Fact]
        public void AuthResourcesAreReadWithoutSignInAndFailWhereNothingListens()
        {
            ResponseGetAuthResources resources = GetAuthResources(new RequestGetAuthResources(S), B, V, null);
            Assert.Contains(resources.Languages, l => l.IsoCode == "en");
            Assert.NotEmpty(resources.AuthTypes);

            Assert.Throws<ApiException>(() => GetAuthResources(new RequestGetAuthResources("http://127.0.0.3"), B, V, null));
        }

        [Fact]
        public void ConfigSettingsAreReadSignedInAndAreNullWithoutAnyToken()
        {
            ResponsePostOAuthToken token = Service.SignIn();
            Assert.Contains(GetConfigSettings(new RequestGetConfigSettings(S), O, B, V, null).Items, i => i.Key == "system_name");
            Assert.Throws<ApiException>(() => PostAuthLogin(new RequestLoginOAuth(S, "unknown-client", "secret"), null, null, B, V, null));
            SetOAuthToken(token);
            var callback = new Callback();
            GetConfigSettings(new RequestGetConfigSettings(S), O, B, V, callback);
            Assert.IsType<ResponseGetConfigSettings>(callback.Next());
            Assert.Equal(ApiConnectionStatus.LoggedIn, currentConnectionStatus);

            PostUserLogout(new RequestPostUserLogout(S, false), B, V);
            Assert.Null(GetConfigSettings(new RequestGetConfigSettings(S), O, B, V, null));
            Assert.Equal(ApiConnectionStatus.NotLoggedIn, currentConnectionStatus);
        }

        [Fact]
        public void ListingFiltersRoomsAndFolders()
        {
            ResponseNodesItem folder = Service.NewFolder();
            PostNodesFolders(new RequestPostNodesFolders(S, folder.Id, "sub"), O, B, V, null);
            Service.Upload(folder.Id, "file.txt", "x");

            Assert.Equal(new[] { "sub" }, GetNodes(new RequestGetNodes(S, folder.Id, 0, 10, true), O, B, V, null).Items.Select(n => n.Name));
            Assert.Equal(2, GetNodes(new RequestGetNodes(S, folder.Id, 0, 10, false), O, B, V, null).Items.Length);
        }

        [Fact]
        public void GetsOneNodeAndNamesAnUnknownOne()
        {
            ResponseNodesItem folder = Service.NewFolder();
            Assert.Equal(folder.Name, GetNodesNodeId(new RequestGetNodesNodeId(S, folder.Id), O, B, V, null).Name);

            var e = Assert.Throws<ApiException_GetNodesNodeId>(() => GetNodesNodeId(new RequestGetNodesNodeId(S, 99999), O, B, V, null));
            Assert.Equal(Strings.ErrorCodes_NodeNotFound, e.GetLocalizedMessage());
        }

        [Fact]
        public void FolderNameTakenGivesThe409Text()
        {
            ResponseNodesItem folder = Service.NewFolder();
            Assert.Equal(Service.PlainRoom, folder.ParentId);

            var e = Assert.Throws<ApiException_PostNodesFolders>(() => PostNodesFolders(new RequestPostNodesFolders(S, Service.PlainRoom, folder.Name), O, B, V, null));
            Assert.Equal(409, e.StatusCode);
            Assert.Equal(Strings.ApiException_PostNodesFolders_409, e.GetLocalizedMessage());
        }

        [Fact]
        public void FavoriteOnAndOffAndOffTwiceFails()
        {
            ResponseNodesItem folder = Service.NewFolder();
            Assert.True(PostNodesNodeIdFavorite(new RequestPostNodesNodeIdFavorite(S, folder.Id.ToString()), O, B, V, null).IsFavorite);

            DeleteNodesNodeIdFavorite(new RequestDeleteNodesNodeIdFavorite(S, folder.Id.ToString()), O, B, V, null);
            Assert.False(GetNodesNodeId(new RequestGetNodesNodeId(S, folder.Id), O, B, V, null).IsFavorite);
            var e = Assert.Throws<ApiException_DeleteNodesNodeIdFavorite>(() => DeleteNodesNodeIdFavorite(new RequestDeleteNodesNodeIdFavorite(S, folder.Id.ToString()), O, B, V, null));
            Assert.Equal(Strings.ErrorCodes_NodeIsNotSetAsFavorite, e.GetLocalizedMessage());

            PostNodesNodeIdFavorite(new RequestPostNodesNodeIdFavorite(S, folder.Id.ToString()), O, B, V, null);
            var callback = new Callback();
            DeleteNodesNodeIdFavorite(new RequestDeleteNodesNodeIdFavorite(S, folder.Id.ToString()), O, B, V, callback);
            Assert.Null(callback.Next());
            Assert.False(GetNodesNodeId(new RequestGetNodesNodeId(S, folder.Id), O, B, V, null).IsFavorite);
        }

        [Fact]
        public void SearchFindsBelowTheParentWithTheFilters()
        {
            ResponseNodesItem folder = Service.NewFolder();
            ResponseNodesItem sub = PostNodesFolders(new RequestPostNodesFolders(S, folder.Id, "report-dir"), O, B, V, null);
            ResponseNodesItem favorite = Service.Upload(sub.Id, "report.txt", "a");
            Service.Upload(folder.Id, "report-2.txt", "b");
            PostNodesNodeIdFavorite(new RequestPostNodesNodeIdFavorite(S, favorite.Id.ToString()), O, B, V, null);

            var favoriteFiles = GetNodesSearch(new RequestGetNodesSearch(S, "report", folder.Id, -1, false, true, true, 0, 10), O, B, V, null);
            Assert.Equal(new[] { favorite.Id }, favoriteFiles.Items.Select(n => n.Id));
            var folders = GetNodesSearch(new RequestGetNodesSearch(S, null, folder.Id, -1, true, false, false, 0, 10), O, B, V, null);
            Assert.Equal(new[] { sub.Id }, folders.Items.Select(n => n.Id));
            Assert.Single(GetNodesSearch(new RequestGetNodesSearch(S, "report", folder.Id, -1, false, false, false, 2, 10), O, B, V, null).Items);
        }

        [Fact]
        public void CallbackFormHandsOnResultsAndErrors()
        {
            ResponseNodesItem folder = Service.NewFolder();
            var callback = new Callback();

            Assert.Null(GetNodesNodeId(new RequestGetNodesNodeId(S, folder.Id), O, B, V, callback));
            Assert.Equal(folder.Id, Assert.IsType<ResponseNodesItem>(callback.Next()).Id);
            Assert.Null(PostNodesFolders(new RequestPostNodesFolders(S, folder.Id, "async"), O, B, V, callback));
            Assert.Equal("async", Assert.IsType<ResponseNodesItem>(callback.Next()).Name);
            PostNodesFolders(new RequestPostNodesFolders(S, folder.Id, "async"), O, B, V, callback);
            Assert.Equal(409, Assert.IsType<ApiException_PostNodesFolders>(callback.Next()).StatusCode);
        }
    }
}
