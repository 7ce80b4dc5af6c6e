// Stand-in for the Photon LoadBalancing peer and its enums: the operations the LoadBalancing
// client sends (authenticate, join or create a room) with the codes LocalPhotonServer reads.
using System.Collections.Generic;

namespace ExitGames.Client.Photon.LoadBalancing
{
    public enum ClientState
    {
        Uninitialized, PeerCreated, ConnectingToMasterserver, Authenticating, ConnectedToMaster,
        Joining, Joined, Leaving, Disconnecting, Disconnected
    }

    public enum DisconnectCause
    {
        None, DisconnectByServerUserLimit, ExceptionOnConnect, DisconnectByServer, TimeoutDisconnect,
        Exception, InvalidAuthentication, MaxCcuReached, InvalidRegion, OperationNotAllowedInCurrentState,
        CustomAuthenticationFailed
    }

    public enum CustomAuthenticationType : byte { Custom = 0, Steam = 1, Facebook = 2, None = byte.MaxValue }

    public enum LobbyType : byte { Default = 0, SqlLobby = 2, AsyncRandomLobby = 3 }

    public class LoadBalancingPeer : PhotonPeer
    {
        public const byte Authenticate = 230, JoinGame = 226;
        public const byte AppId = 224, AppVersion = 220, UserId = 225, ClientAuthenticationParams = 216,
            RoomName = 255, CreateIfNotExists = 215, ActorNr = 254, ActorList = 252;

        public LoadBalancingPeer(IPhotonPeerListener listener, ConnectionProtocol protocolType) : base(listener, protocolType)
        {
        }

        public virtual bool OpAuthenticate(string appId, string appVersion, string userId, string authParameters)
        {
            var parameters = new Dictionary<byte, object>();
            parameters[AppId] = appId;
            parameters[AppVersion] = appVersion;
            if (userId != null)
                parameters[UserId] = userId;
            if (authParameters != null)
                parameters[ClientAuthenticationParams] = authParameters;
            return OpCustom(Authenticate, parameters, true);
        }

        public virtual bool OpJoinRoom(string roomName, bool createIfNotExists, int actorNumber)
        {
            var parameters = new Dictionary<byte, object>();
            parameters[RoomName] = roomName;
            parameters[CreateIfNotExists] = createIfNotExists;
            if (actorNumber != 0)
                parameters[ActorNr] = actorNumber;
            return OpCustom(JoinGame, parameters, true);
        }
    }
}
