using SdsApi;
using SdsApi.Model.Request;
using SdsApi.Model.Response;
using SdsApi.Model.Response.Exception;
using System;
using System.Linq;
using System.Text;

namespace Example
{
    /// <summary>
    /// Uses the library as a caller would. Arguments: server address, OAuth client id and secret,
    /// e.g. http://127.0.0.2 example-client example-secret
    /// </summary>
    public static class Program
    {
        const string Branding = "example", Version = "1.0";

        public static int Main(string[] args)
        {
            string server = args[0];
            var oauth = new RequestLoginOAuth(server, args[1], args[2]);
            try
            {
                ApiCallManager.PostAuthLogin(oauth, null, null, Branding, Version, null);
                ResponseGetUserAccount account = ApiCallManager.currentUserInfo;
                Console.WriteLine("Signed in as {0} (user {1}), status {2}", account.Login, account.Id, ApiCallManager.currentConnectionStatus);

                ResponseGetNodes rooms = ApiCallManager.GetNodes(new RequestGetNodes(server, 0, 0, 100, true), oauth, Branding, Version, null);
                foreach (ResponseNodesItem room in rooms.Items)
                    Console.WriteLine("Room {0}: {1}{2}", room.Id, room.Name, room.IsEncrypted ? " (encrypted)" : "");

                ResponseNodesItem plainRoom = rooms.Items.First(r => !r.IsEncrypted);
                ResponseNodesItem folder = ApiCallManager.PostNodesFolders(new RequestPostNodesFolders(server, plainRoom.Id, "Example folder"), oauth, Branding, Version, null);
                Console.WriteLine("Created folder {0}: {1}", folder.Id, folder.Name);

                byte[] content = Encoding.UTF8.GetBytes("Hello from the example, sent in two chunks.\n");
                int half = content.Length / 2;
                string uploadId = ApiCallManager.PostNodesFilesUploads(new RequestPostNodesFilesUploads(server, folder.Id, "hello.txt", 1) { Size = content.Length }, oauth, Branding, Version, null).UploadId;
                foreach (var (offset, length) in new[] { (0, half), (half, content.Length - half) })
                {
                    var chunk = new RequestPostNodesFilesUploadsUploadsId(server, uploadId, content.Skip(offset).Take(length).ToArray(), offset, content.Length, "hello.txt");
                    ResponsePostNodesFilesUploadsUploadId stored = ApiCallManager.PostNodesFilesUploadsUploadId(chunk, oauth, Branding, Version, null);
                    Console.WriteLine("Sent chunk at {0}: the service holds {1} bytes, MD5 {2}", offset, stored.Size, stored.Hash);
                }
                ResponseNodesItem file = ApiCallManager.PutNodesFilesUploadsUploadId(new RequestPutNodesFilesUploadsUploadId(server, uploadId) { ResolutionStrategy = "autorename" }, oauth, Branding, Version, null);
                Console.WriteLine("Uploaded file {0}: {1}, {2} bytes", file.Id, file.Name, file.Size);

                ResponseGetNodesSearch found = ApiCallManager.GetNodesSearch(new RequestGetNodesSearch(server, "hello", plainRoom.Id, -1, false, true, false, 0, 10), oauth, Branding, Version, null);
                Console.WriteLine("Search for \"hello\": {0}", string.Join(", ", found.Items.Select(n => n.Id + " " + n.Name)));

                ResponseNodesItem favorite = ApiCallManager.PostNodesNodeIdFavorite(new RequestPostNodesNodeIdFavorite(server, file.Id.ToString()), oauth, Branding, Version, null);
                Console.WriteLine("Favourite {0}: {1}", favorite.Name, favorite.IsFavorite);

                ResponsePostSharesDownloads downloadShare = ApiCallManager.PostSharesDownloads(new RequestPostSharesDownloads(server, file.Id), oauth, Branding, Version, null);
                Console.WriteLine("Download share {0} for node {1}, access key {2}", downloadShare.Id, downloadShare.NodeId, downloadShare.AccessKey);
                ResponseSharesUploadsItem uploadShare = ApiCallManager.PostSharesUploads(new RequestPostSharesUploads(server, folder.Id, "Example inbox"), oauth, Branding, Version, null);
                Console.WriteLine("Upload share {0} into node {1}: {2}, access key {3}", uploadShare.Id, uploadShare.TargetId, uploadShare.Name, uploadShare.AccessKey);

                foreach (ResponsePostSharesDownloads share in ApiCallManager.GetSharesDownloads(new RequestGetSharesDownloads(server, account.Id), oauth, Branding, Version, null).Items)
                    Console.WriteLine("Listed download share {0} for node {1}", share.Id, share.NodeId);
                foreach (ResponseSharesUploadsItem share in ApiCallManager.GetSharesUploads(new RequestGetSharesUploads(server, "Example", account.Id), oauth, Branding, Version, null).Items)
                    Console.WriteLine("Listed upload share {0}: {1}", share.Id, share.Name);

                ApiCallManager.PostUserLogout(new RequestPostUserLogout(server, false), Branding, Version);
                Console.WriteLine("Logged out, status {0}", ApiCallManager.currentConnectionStatus);
                return 0;
            }
            catch (ApiException e)
            {
                Console.Error.WriteLine("Failed: " + e.GetLocalizedMessage());
                return 1;
            }
        }
    }
}
