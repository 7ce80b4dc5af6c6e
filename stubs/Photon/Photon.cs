// Stand-in for the Photon client library (ExitGames.Client.Photon): the peer's operations,
// responses and events travel in-process to a LocalPhotonServer registered at the address the
// peer connects to; there is no UDP/TCP transport and no encryption.
using System;
using System.Collections.Generic;

namespace ExitGames.Client.Photon
{
    public enum ConnectionProtocol { Udp = 0, Tcp = 1 }

    public enum DebugLevel { OFF = 0, ERROR = 1, WARNING = 2, INFO = 3, ALL = 5 }

    public enum StatusCode { Connect = 1024, Disconnect = 1025, Exception = 1026, ExceptionOnConnect = 1023, DisconnectByServer = 2041 }

    public enum PeerStateValue { Disconnected, Connecting, Connected, Disconnecting }

    /// <summary>A table of property keys and values; reading a missing key gives null.</summary>
    public class Hashtable : Dictionary<object, object>
    {
        public new object this[object key]
        {
            get { object value; return TryGetValue(key, out value) ? value : null; }
            set { base[key] = value; }
        }
    }

    public class OperationRequest
    {
        public byte OperationCode;
        public Dictionary<byte, object> Parameters;
    }

    public class OperationResponse
    {
        public byte OperationCode;
        public short ReturnCode;
        public string DebugMessage;
        public Dictionary<byte, object> Parameters = new Dictionary<byte, object>();
    }

    public class EventData
    {
        public byte Code;
        public Dictionary<byte, object> Parameters = new Dictionary<byte, object>();
    }

    public interface IPhotonPeerListener
    {
        void DebugReturn(DebugLevel level, string message);
        void OnOperationResponse(OperationResponse operationResponse);
        void OnStatusChanged(StatusCode statusCode);
        void OnEvent(EventData eventData);
    }

    /// <summary>
    /// Queues outgoing operations until Service (or SendOutgoingCommands) hands them to the server,
    /// and queues what the server sends until Service dispatches it to the listener.
    /// </summary>
    public class PhotonPeer
    {
        /// <summary>When set, the peer connects here instead of the address the caller names.</summary>
        public const string ServerAddressSetting = "PHOTON_SERVER_ADDRESS";

        readonly object sync = new object();
        readonly Queue<OperationRequest> outgoing = new Queue<OperationRequest>();
        readonly Queue<Action> incoming = new Queue<Action>();
        LocalPhotonServer server;

        public IPhotonPeerListener Listener { get; private set; }
        public PeerStateValue PeerState { get; private set; }

        public PhotonPeer(IPhotonPeerListener listener, ConnectionProtocol protocolType)
        {
            Listener = listener;
        }

        public virtual bool Connect(string serverAddress, string applicationName)
        {
            if (PeerState != PeerStateValue.Disconnected)
                return false;
            PeerState = PeerStateValue.Connecting;
            server = LocalPhotonServer.At(Environment.GetEnvironmentVariable(ServerAddressSetting) ?? serverAddress);
            if (server == null)
            {
                Receive(delegate
                {
                    PeerState = PeerStateValue.Disconnected;
                    Listener.OnStatusChanged(StatusCode.ExceptionOnConnect);
                    Listener.OnStatusChanged(StatusCode.Disconnect);
                });
                return true;
            }
            server.Accept(this);
            return true;
        }

        public virtual void Disconnect()
        {
            if (PeerState == PeerStateValue.Disconnected)
                return;
            PeerState = PeerStateValue.Disconnecting;
            if (server != null)
                server.Drop(this);
            server = null;
            Receive(delegate
            {
                PeerState = PeerStateValue.Disconnected;
                Listener.OnStatusChanged(StatusCode.Disconnect);
            });
        }

        public virtual bool OpCustom(byte customOpCode, Dictionary<byte, object> customOpParameters, bool sendReliable)
        {
            if (PeerState != PeerStateValue.Connected)
                return false;
            lock (sync)
                outgoing.Enqueue(new OperationRequest { OperationCode = customOpCode, Parameters = customOpParameters ?? new Dictionary<byte, object>() });
            return true;
        }

        /// <summary>Acknowledgements belong to the transport, which is in-process here.</summary>
        public virtual bool SendAcksOnly()
        {
            return PeerState == PeerStateValue.Connected;
        }

        public virtual bool SendOutgoingCommands()
        {
            var requests = new List<OperationRequest>();
            lock (sync)
                while (outgoing.Count > 0)
                    requests.Add(outgoing.Dequeue());
            foreach (var request in requests)
                if (server != null)
                    server.Handle(this, request);
            return false;
        }

        public virtual bool DispatchIncomingCommands()
        {
            Action next;
            lock (sync)
            {
                if (incoming.Count == 0)
                    return false;
                next = incoming.Dequeue();
            }
            next();
            return true;
        }

        public virtual void Service()
        {
            SendOutgoingCommands();
            while (DispatchIncomingCommands())
            {
            }
        }

        internal void Receive(Action delivery)
        {
            lock (sync)
                incoming.Enqueue(delivery);
        }

        internal void Connected()
        {
            Receive(delegate
            {
                PeerState = PeerStateValue.Connected;
                Listener.OnStatusChanged(StatusCode.Connect);
            });
        }

        internal void DisconnectedByServer()
        {
            server = null;
            Receive(delegate
            {
                PeerState = PeerStateValue.Disconnected;
                Listener.OnStatusChanged(StatusCode.DisconnectByServer);
                Listener.OnStatusChanged(StatusCode.Disconnect);
            });
        }
    }
}
