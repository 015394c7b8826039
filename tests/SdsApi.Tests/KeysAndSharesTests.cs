using SdsApi.Model;
using SdsApi.Model.Request;
using SdsApi.Model.Response;
using SdsApi.Model.Response.Exception;
using SdsApi.Properties;
using System;
using System.Linq;
using Xunit;
using static SdsApi.ApiCallManager;

namespace SdsApi.Tests
{
    /// <summary>
    /// Encryption keys and shares through ApiCallManager against the stand-in service.
    /// </summary>
    public class KeysAndSharesTests
    {
        const string B = "test", V = "1.0";
        static readonly string S = Service.Address;
        static RequestLoginOAuth O => Service.OAuth;

        [Fact]
        public void RoomUserAndCustomerKeyPairsAreRead()
        {
            Service.SignIn();
            KeyPair room = GetNodesRoomsRoomIdKeyPair(new RequestGetNodesRoomsRoomIdKeyPair(S, Service.EncryptedRoom), O, B, V, null);
            KeyPair user = GetUserAccountKeyPair(new RequestGetUserAccountKeyPair(S), O, B, V, null);
            KeyPair customer = GetUserAccountCustomerKeyPair(new RequestGetUserAccountCustomerKeyPair(S), O, B, V, null);

            Assert.StartsWith("-----BEGIN RSA PRIVATE KEY-----", room.PrivateKey.PrivateKey);
            Assert.Equal("A", user.PublicKey.Version);
            Assert.Equal(3, new[] { room, user, customer }.Select(k => k.PublicKey.PublicKey).Distinct().Count());
            var e = Assert.Throws<ApiException_GetNodesRoomsRoomIdKeyPair>(() => GetNodesRoomsRoomIdKeyPair(new RequestGetNodesRoomsRoomIdKeyPair(S, Service.PlainRoom), O, B, V, null));
            Assert.Equal(Strings.ErrorCodes_RoomIsNotEncrypted, e.GetLocalizedMessage());
        }

        [Fact]
        public void EncryptedUploadLeavesMissingFileKeysThatArePosted()
        {
            Service.SignIn();
            long me = currentUserInfo.Id;
            var e = Assert.Throws<ApiException_PutNodesFilesUploadsUploadId>(() => Service.Upload(Service.EncryptedRoom, Guid.NewGuid() + ".txt", "secret"));
            Assert.Equal(Strings.ErrorCodes_FileKeyMustBeSetForUploadIntoEncryptedRoom, e.GetLocalizedMessage());

            var myKey = new FileKey { Key = "key-of-alice", Iv = "iv", Version = "A", Tag = "tag" };
            ResponseNodesItem file = Service.Upload(Service.EncryptedRoom, Guid.NewGuid() + ".txt", "secret", myKey);
            Assert.True(file.IsEncrypted);

            ResponseGetNodesMissingFileKeys missing = GetNodesMissingFileKeys(new RequestGetNodesMissingFileKeys(S, 10, Service.EncryptedRoom, file.Id, -1), O, B, V, null);
            ResponseGetNodesMissingFileKeysItem item = Assert.Single(missing.MissingItems);
            Assert.NotEqual(me, item.UserId);
            Assert.StartsWith("-----BEGIN PUBLIC KEY-----", missing.Users.Single(u => u.UserId == item.UserId).UserPublicKey.PublicKey);
            Assert.Equal("key-of-alice", missing.Files.Single(f => f.Id == file.Id).FileKey.Key);

            var theirKey = new FileKey { Key = "key-of-bob", Iv = "iv", Version = "A", Tag = "tag" };
            PostNodesFilesKeys(new RequestPostNodesFilesKeys(S, new[] { new RequestPostNodesFilesKeysItem { FileId = file.Id, UserId = item.UserId, FileKey = theirKey } }), O, B, V);
            Assert.Empty(GetNodesMissingFileKeys(new RequestGetNodesMissingFileKeys(S, 10, -1, file.Id, -1), O, B, V, null).MissingItems);
            Assert.Equal("key-of-alice", GetNodesFilesFileIdUserFileKey(new RequestGetNodesFilesFileIdUserFileKey(S, file.Id.ToString()), O, B, V, null).Key);

            ResponseNodesItem plain = Service.Upload(Service.PlainRoom, Guid.NewGuid() + ".txt", "open");
            var noKey = Assert.Throws<ApiException_GetNodesFilesFileIdUserFileKey>(() => GetNodesFilesFileIdUserFileKey(new RequestGetNodesFilesFileIdUserFileKey(S, plain.Id.ToString()), O, B, V, null));
            Assert.Equal(Strings.ErrorCodes_FileKeyNotFound, noKey.GetLocalizedMessage());
        }

        [Fact]
        public void DownloadSharesAreListedNewestFirstAndDeleted()
        {
            ResponseNodesItem folder = Service.NewFolder();
            long me = currentUserInfo.Id;
            ResponsePostSharesDownloads older = PostSharesDownloads(new RequestPostSharesDownloads(S, folder.Id), O, B, V, null);
            ResponsePostSharesDownloads newer = PostSharesDownloads(new RequestPostSharesDownloads(S, folder.Id), O, B, V, null);
            Assert.Equal(folder.Id, newer.NodeId);
            Assert.NotEqual(older.AccessKey, newer.AccessKey);

            var listed = GetSharesDownloads(new RequestGetSharesDownloads(S, me), O, B, V, null).Items.Select(s => s.Id).ToList();
            Assert.True(listed.IndexOf(newer.Id) < listed.IndexOf(older.Id));

            DeleteSharesDownloadsShareId(new RequestDeleteSharesDownloadsShareId(S, newer.Id), O, B, V);
            Assert.DoesNotContain(newer.Id, GetSharesDownloads(new RequestGetSharesDownloads(S, me), O, B, V, null).Items.Select(s => s.Id));
        }

        [Fact]
        public void UploadSharesAreListedByName()
        {
            ResponseNodesItem folder = Service.NewFolder();
            string name = "inbox-" + Guid.NewGuid().ToString("N");
            ResponseSharesUploadsItem share = PostSharesUploads(new RequestPostSharesUploads(S, folder.Id, name), O, B, V, null);
            PostSharesUploads(new RequestPostSharesUploads(S, folder.Id, "other"), O, B, V, null);
            Assert.Equal(folder.Id, share.TargetId);

            ResponseSharesUploadsItem listed = Assert.Single(GetSharesUploads(new RequestGetSharesUploads(S, name, currentUserInfo.Id), O, B, V, null).Items);
            Assert.Equal(share.AccessKey, listed.AccessKey);
        }
    }
}
