using Newtonsoft.Json;
using SdsApi.Model.Request;
using SdsApi.Model.Response;
using SdsApi.Model.Response.Exception;
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using Xunit;
using static SdsApi.ApiCallManager;

namespace SdsApi.Tests
{
    /// <summary>
    /// Chunked uploads, in every form ApiCallManager offers, against the stand-in service.
    /// </summary>
    public class UploadTests
    {
        const string B = "test", V = "1.0";
        static readonly string S = Service.Address;
        static RequestLoginOAuth O => Service.OAuth;

        static string Open(long parentId, string name)
        {
            return PostNodesFilesUploads(new RequestPostNodesFilesUploads(S, parentId, name, 1), O, B, V, null).UploadId;
        }

        static string Md5(byte[] bytes) => Convert.ToHexString(MD5.HashData(bytes)).ToLowerInvariant();

        static byte[] Multipart(string boundary, byte[] content)
        {
            byte[] head = Encoding.UTF8.GetBytes("--" + boundary + "\r\nContent-Disposition: form-data; name=\"file\"; filename=\"f.txt\"\r\n\r\n");
            return head.Concat(content).Concat(Encoding.UTF8.GetBytes("\r\n--" + boundary + "--")).ToArray();
        }

        [Fact]
        public void ChunksAreStoredAtTheirRangeAndATakenNameIsRenamed()
        {
            ResponseNodesItem folder = Service.NewFolder();
            Service.Upload(folder.Id, "data.bin", "taken");
            byte[] content = Encoding.UTF8.GetBytes("first half|second half");
            string uploadId = Open(folder.Id, "data.bin");

            var first = PostNodesFilesUploadsUploadId(new RequestPostNodesFilesUploadsUploadsId(S, uploadId, content.Take(11).ToArray(), 0, content.Length, "data.bin"), O, B, V, null);
            Assert.Equal(11, first.Size);
            var second = PostNodesFilesUploadsUploadId(new RequestPostNodesFilesUploadsUploadsId(S, uploadId, content.Skip(11).ToArray(), 11, content.Length, "data.bin"), O, B, V, null);
            Assert.Equal(content.Length, second.Size);
            Assert.Equal(Md5(content), second.Hash);

            ResponseNodesItem file = PutNodesFilesUploadsUploadId(new RequestPutNodesFilesUploadsUploadId(S, uploadId) { ResolutionStrategy = "autorename" }, O, B, V, null);
            Assert.Equal("data (1).bin", file.Name);
            Assert.Equal(content.Length, file.Size);
        }

        [Fact]
        public void CancelledUploadIsGone()
        {
            ResponseNodesItem folder = Service.NewFolder();
            string uploadId = Open(folder.Id, "gone.txt");

            DeleteNodesFilesUploadsUploadId(new RequestDeleteNodesFilesUploadsUploadId(S, uploadId), O, B, V);

            var e = Assert.Throws<ApiException_DeleteNodesFilesUploadsUploadId>(() => DeleteNodesFilesUploadsUploadId(new RequestDeleteNodesFilesUploadsUploadId(S, uploadId), O, B, V));
            Assert.Equal(404, e.StatusCode);
            Assert.Throws<ApiException_PutNodesFilesUploadsUploadId>(() => PutNodesFilesUploadsUploadId(new RequestPutNodesFilesUploadsUploadId(S, uploadId), O, B, V, null));
        }

        [Fact]
        public void StreamFormSendsTheBodyTheCallerWrites()
        {
            ResponseNodesItem folder = Service.NewFolder();
            string uploadId = Open(folder.Id, "stream.txt");
            byte[] content = Encoding.UTF8.GetBytes("streamed");

            object[] handle = PostNodesFilesUploadsUploadId_Stream(new RequestPostNodesFilesUploadsUploadsId(S, uploadId, content, 0, content.Length, "stream.txt"), B, V, null);
            using (var stream = (Stream)handle[0])
                stream.Write(Multipart((string)handle[1], content));

            Assert.Equal(content.Length, PutNodesFilesUploadsUploadId(new RequestPutNodesFilesUploadsUploadId(S, uploadId), O, B, V, null).Size);
        }

        [Fact]
        public void ClientFormSendsTheBodyTheCallerWritesAndReadsSizeAndHash()
        {
            ResponseNodesItem folder = Service.NewFolder();
            string uploadId = Open(folder.Id, "client.txt");
            byte[] content = Encoding.UTF8.GetBytes("from the client form");
            byte[] body = Multipart("boundary42", content);

            HttpWebRequest request = PostNodesFilesUploadsUploadId_Client(S, "boundary42", uploadId, "client.txt", body.Length);
            using (Stream stream = request.GetRequestStream())
                stream.Write(body);
            using (var reader = new StreamReader(request.GetResponse().GetResponseStream()))
            {
                var stored = JsonConvert.DeserializeObject<ResponsePostNodesFilesUploadsUploadId>(reader.ReadToEnd());
                Assert.Equal(content.Length, stored.Size);
                Assert.Equal(Md5(content), stored.Hash);
            }
        }
    }
}
