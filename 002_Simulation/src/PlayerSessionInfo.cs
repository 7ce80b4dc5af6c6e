internal sealed partial class PlayerSessionInfo
{
    public string LobbyName;
    public string Password;
    public string Region;
    public string Description;
    public string Version;
    public Steamworks.CSteamID OwnerSteamId;
    public ConnectionType Kind;

    public PlayerSessionInfo(ConnectionType kind, string lobbyName, string description, string version)
    {
        LobbyName = lobbyName;
        Description = description;
        Kind = kind;
        Version = version;

        // The owner ID is filled only for Steam connections and otherwise keeps its default value.
        // The constructor sets neither Password nor Region.
        if (Kind == ConnectionType.Steam)
        {
            OwnerSteamId = Steamworks.SteamUser.GetSteamID();
        }
    }
}
