using SdsApi.Model;
using SdsApi.Model.Request;
using SdsApi.Model.Response;
using StandIn;
using System;
using System.Collections.Concurrent;
using System.Text;
using Xunit;

// ApiCallManager keeps its state in static fields: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SdsApi.Tests
{
    /// <summary>
    /// The stand-in service of stubs/Server, started once in this process on 127.0.0.2:80. The
    /// browser sign-in needs stubs/ first on PATH (the stand-in xdg-open).
    /// </summary>
    public static class Service
    {
        public static readonly string Address = "http://127.0.0.2";
        /// <summary>The stand-in's two top-level rooms.</summary>
        public const long PlainRoom = 1, EncryptedRoom = 2;
        private static readonly StandInServer server;

        static Service()
        {
            server = new StandInServer(Address + "/");
        }

        public static RequestLoginOAuth OAuth => new RequestLoginOAuth(Address, StandInServer.ClientId, StandInServer.ClientSecret);

        /// <summary>Signs in through the browser, blocking, as the service's first user.</summary>
        public static ResponsePostOAuthToken SignIn()
        {
            return ApiCallManager.PostAuthLogin(OAuth, null, null, "test", "1.0", null);
        }

        /// <summary>Signs in and creates a folder with a new name in the plain room.</summary>
        public static ResponseNodesItem NewFolder()
        {
            SignIn();
            return ApiCallManager.PostNodesFolders(new RequestPostNodesFolders(Address, PlainRoom, Guid.NewGuid().ToString("N")), OAuth, "test", "1.0", null);
        }

        /// <summary>Opens an upload, sends the content in one chunk and completes it.</summary>
        public static ResponseNodesItem Upload(long parentId, string name, string content, FileKey fileKey = null)
        {
            string uploadId = ApiCallManager.PostNodesFilesUploads(new RequestPostNodesFilesUploads(Address, parentId, name, 1), OAuth, "test", "1.0", null).UploadId;
            byte[] bytes = Encoding.UTF8.GetBytes(content);
            ApiCallManager.PostNodesFilesUploadsUploadId(new RequestPostNodesFilesUploadsUploadsId(Address, uploadId, bytes, 0, bytes.Length, name), OAuth, "test", "1.0", null);
            return ApiCallManager.PutNodesFilesUploadsUploadId(new RequestPutNodesFilesUploadsUploadId(Address, uploadId) { EncryptedFileKey = fileKey }, OAuth, "test", "1.0", null);
        }
    }

    /// <summary>Collects what a call hands to its callback.</summary>
    public class Callback : IApiCallback
    {
        private readonly BlockingCollection<object> results = new BlockingCollection<object>();

        public void RequestCompleted(object result)
        {
            results.Add(result);
        }

        public object Next()
        {
            Assert.True(results.TryTake(out object result, TimeSpan.FromSeconds(20)), "no callback within 20 s");
            return result;
        }
    }
}
