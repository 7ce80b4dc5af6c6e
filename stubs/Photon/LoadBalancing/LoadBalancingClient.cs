// Stand-in for the Photon LoadBalancing client (compiled into Simulation beside the LoadBalancing
// classes the project holds, which it uses): connect and authenticate to the master server,
// then join or create a room, with each state change reported through OnStateChangeAction.
using System;

namespace ExitGames.Client.Photon.LoadBalancing
{
    public class LoadBalancingClient : IPhotonPeerListener
    {
        public LoadBalancingPeer loadBalancingPeer;
        public Action<ClientState> OnStateChangeAction;
        public bool AutoJoinLobby = true;
        public string AppId;
        public string AppVersion;
        public string NickName;
        public AuthenticationValues AuthValues;
        public DisconnectCause DisconnectedCause { get; protected set; }

        ClientState state = ClientState.Uninitialized;

        public ClientState State
        {
            get { return state; }
            protected set
            {
                state = value;
                if (OnStateChangeAction != null)
                    OnStateChangeAction(state);
            }
        }

        public LoadBalancingClient(ConnectionProtocol protocol)
        {
            loadBalancingPeer = new LoadBalancingPeer(this, protocol);
            state = ClientState.PeerCreated;
        }

        public virtual bool Connect(string masterServerAddress, string appId, string appVersion, string nickName, AuthenticationValues authValues)
        {
            AppId = appId;
            AppVersion = appVersion;
            NickName = nickName;
            AuthValues = authValues;
            DisconnectedCause = DisconnectCause.None;
            if (!loadBalancingPeer.Connect(masterServerAddress, appId))
                return false;
            State = ClientState.ConnectingToMasterserver;
            return true;
        }

        public void Disconnect()
        {
            if (State == ClientState.Disconnected || State == ClientState.PeerCreated)
                return;
            State = ClientState.Disconnecting;
            loadBalancingPeer.Disconnect();
        }

        public void Service()
        {
            loadBalancingPeer.Service();
        }

        public bool OpJoinOrCreateRoom(string roomName, int actorNumber, RoomOptions roomOptions)
        {
            if (State != ClientState.ConnectedToMaster || !loadBalancingPeer.OpJoinRoom(roomName, true, actorNumber))
                return false;
            State = ClientState.Joining;
            return true;
        }

        public virtual void DebugReturn(DebugLevel level, string message)
        {
        }

        public virtual void OnOperationResponse(OperationResponse operationResponse)
        {
            if (operationResponse.ReturnCode != 0)
                DebugReturn(DebugLevel.ERROR, operationResponse.DebugMessage);
            switch (operationResponse.OperationCode)
            {
                case LoadBalancingPeer.Authenticate:
                    if (operationResponse.ReturnCode == 0)
                    {
                        State = ClientState.ConnectedToMaster;
                        return;
                    }
                    DisconnectedCause = DisconnectCause.InvalidAuthentication;
                    Disconnect();
                    break;
                case LoadBalancingPeer.JoinGame:
                    if (operationResponse.ReturnCode == 0)
                        State = ClientState.Joined;
                    else
                        State = ClientState.ConnectedToMaster;
                    break;
            }
        }

        public virtual void OnStatusChanged(StatusCode statusCode)
        {
            switch (statusCode)
            {
                case StatusCode.Connect:
                    State = ClientState.Authenticating;
                    loadBalancingPeer.OpAuthenticate(AppId, AppVersion, NickName, AuthValues != null ? AuthValues.AuthParameters : null);
                    break;
                case StatusCode.ExceptionOnConnect:
                    DisconnectedCause = DisconnectCause.ExceptionOnConnect;
                    break;
                case StatusCode.DisconnectByServer:
                    DisconnectedCause = DisconnectCause.DisconnectByServer;
                    break;
                case StatusCode.Disconnect:
                    State = ClientState.Disconnected;
                    break;
            }
        }

        public virtual void OnEvent(EventData eventData)
        {
        }
    }
}
