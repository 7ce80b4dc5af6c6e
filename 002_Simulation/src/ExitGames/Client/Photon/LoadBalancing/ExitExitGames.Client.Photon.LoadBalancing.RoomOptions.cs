/*
 * Holds the settings a client passes when creating a room: visibility, openness, player cap,
 * time-to-live values, cache cleanup and custom properties.
 */
namespace ExitGames.Client.Photon.LoadBalancing
{
	using ExitGames.Client.Photon;

	public class RoomOptions
	{
		public bool IsVisible = true;

		public bool IsOpen = true;

		public byte MaxPlayers;

		public int PlayerTtl;

		public int EmptyRoomTtl;

		public bool CheckUserOnJoin;

		public bool CleanupCacheOnLeave = true;

		public Hashtable CustomRoomProperties;

		public string[] CustomRoomPropertiesForLobby = new string[0];

		public RoomOptions()
		{
		}
	}
}
