/*
 * Builds a GET request for a room's key pair by formatting roomId into the path template behind
 * server address and API prefix.
 */
using System;
using SdsApi.Properties;

namespace SdsApi.Model.Request
{
	public class RequestGetNodesRoomsRoomIdKeyPair : Abstract_Request
	{
		#region Implementation...

		public RequestGetNodesRoomsRoomIdKeyPair(string serverAddress, long roomId) : base(

			new Uri(serverAddress + ApiPathConfig.api_prefix +
				string.Format(ApiPathConfig.api_nodes_rooms_roomid_keypair_get, roomId)),
			"GET")
		{ }

		#endregion
	}
}
