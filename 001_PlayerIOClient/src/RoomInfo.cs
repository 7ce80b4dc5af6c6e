using System.Collections.Generic;

namespace PlayerIOClient
{
	/// <summary>
	/// A representation of a Multiplayer Room
	/// </summary>
	public class RoomInfo
	{
		internal RoomInfo(string id, string roomType, int onlineUsers, Dictionary<string, string> roomData)
		{
			Id = id;
			RoomType = roomType;
			OnlineUsers = onlineUsers;
			// A null room data dictionary becomes an empty one, so RoomData is never null.
			RoomData = roomData ?? new Dictionary<string, string>();
		}
		
		/// <summary>
		/// The id of the room
		/// </summary>
		public string Id { get; private set; }
		
		/// <summary>
		/// The type of the room
		/// </summary>
		public string RoomType { get; private set; }
		
		/// <summary>
		/// The amount of players currently playing in the room
		/// </summary>
		public int OnlineUsers { get; private set; }
		
		/// <summary>
		/// The metadata of the room. Only shows searchable values
		/// </summary>
		public Dictionary<string, string> RoomData { get; private set; }
	}
}
