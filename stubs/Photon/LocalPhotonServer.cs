// Plain in-process stand-in of a Photon server (not the real server): a peer reaches it through
// the address it is started at ("127.0.0.1:port"). It authenticates any client that names an
// application, puts clients in rooms by name, and answers every other operation with return code 0
// and the request's own parameters (parameter 0 carries the caller's call id back).
using System;
using System.Collections.Generic;
using ExitGames.Client.Photon.LoadBalancing;

namespace ExitGames.Client.Photon
{
    public sealed class LocalPhotonServer : IDisposable
    {
        static readonly Dictionary<string, LocalPhotonServer> listening = new Dictionary<string, LocalPhotonServer>();

        readonly object sync = new object();
        readonly Dictionary<PhotonPeer, int> actors = new Dictionary<PhotonPeer, int>();
        readonly Dictionary<PhotonPeer, string> rooms = new Dictionary<PhotonPeer, string>();
        int lastActor;

        public string Address { get; private set; }

        LocalPhotonServer(string address)
        {
            Address = address;
        }

        public static LocalPhotonServer Start(int port)
        {
            var server = new LocalPhotonServer("127.0.0.1:" + port);
            lock (listening)
                listening[server.Address] = server;
            return server;
        }

        internal static LocalPhotonServer At(string address)
        {
            LocalPhotonServer server;
            lock (listening)
                return address != null && listening.TryGetValue(address, out server) ? server : null;
        }

        /// <summary>Ops are only answered for authenticated peers; until then only authentication is.</summary>
        readonly HashSet<PhotonPeer> authenticated = new HashSet<PhotonPeer>();

        internal void Accept(PhotonPeer peer)
        {
            lock (sync)
                actors[peer] = ++lastActor;
            peer.Connected();
        }

        internal void Drop(PhotonPeer peer)
        {
            lock (sync)
            {
                LeaveRoom(peer);
                actors.Remove(peer);
                authenticated.Remove(peer);
            }
        }

        internal void Handle(PhotonPeer peer, OperationRequest request)
        {
            var response = new OperationResponse { OperationCode = request.OperationCode };
            lock (sync)
            {
                if (!actors.ContainsKey(peer))
                    return;
                if (request.OperationCode == LoadBalancingPeer.Authenticate)
                    Authenticate(peer, request, response);
                else if (!authenticated.Contains(peer))
                {
                    response.ReturnCode = -2;
                    response.DebugMessage = "Operation " + request.OperationCode + " before authentication";
                }
                else if (request.OperationCode == LoadBalancingPeer.JoinGame)
                    JoinRoom(peer, request, response);
                else
                    foreach (var parameter in request.Parameters)
                        response.Parameters[parameter.Key] = parameter.Value;
            }
            peer.Receive(delegate { peer.Listener.OnOperationResponse(response); });
        }

        void Authenticate(PhotonPeer peer, OperationRequest request, OperationResponse response)
        {
            object appId;
            if (!request.Parameters.TryGetValue(LoadBalancingPeer.AppId, out appId) || string.IsNullOrEmpty(appId as string))
            {
                response.ReturnCode = 32755;
                response.DebugMessage = "No application id";
                return;
            }
            authenticated.Add(peer);
            object userId;
            response.Parameters[LoadBalancingPeer.UserId] = request.Parameters.TryGetValue(LoadBalancingPeer.UserId, out userId) ? userId : "actor" + actors[peer];
        }

        void JoinRoom(PhotonPeer peer, OperationRequest request, OperationResponse response)
        {
            var name = (string)request.Parameters[LoadBalancingPeer.RoomName];
            object create;
            var exists = rooms.ContainsValue(name);
            if (!exists && !(request.Parameters.TryGetValue(LoadBalancingPeer.CreateIfNotExists, out create) && (bool)create))
            {
                response.ReturnCode = 32758;
                response.DebugMessage = "Game does not exist";
                return;
            }
            LeaveRoom(peer);
            rooms[peer] = name;
            var members = Members(name);
            response.Parameters[LoadBalancingPeer.ActorNr] = actors[peer];
            response.Parameters[LoadBalancingPeer.ActorList] = members.ConvertAll(p => actors[p]).ToArray();
            RaiseEvent(members, EventCode.Join, actors[peer]);
        }

        void LeaveRoom(PhotonPeer peer)
        {
            string name;
            if (!rooms.TryGetValue(peer, out name))
                return;
            rooms.Remove(peer);
            RaiseEvent(Members(name), EventCode.Leave, actors[peer]);
        }

        List<PhotonPeer> Members(string room)
        {
            var members = new List<PhotonPeer>();
            foreach (var entry in rooms)
                if (entry.Value == room)
                    members.Add(entry.Key);
            return members;
        }

        static void RaiseEvent(List<PhotonPeer> receivers, byte code, int actorNr)
        {
            foreach (var receiver in receivers)
            {
                var data = new EventData { Code = code };
                data.Parameters[LoadBalancingPeer.ActorNr] = actorNr;
                receiver.Receive(delegate { receiver.Listener.OnEvent(data); });
            }
        }

        public void Dispose()
        {
            lock (listening)
                listening.Remove(Address);
            List<PhotonPeer> peers;
            lock (sync)
            {
                peers = new List<PhotonPeer>(actors.Keys);
                actors.Clear();
                rooms.Clear();
                authenticated.Clear();
            }
            foreach (var peer in peers)
                peer.DisconnectedByServer();
        }

        static class EventCode
        {
            public const byte Join = 255, Leave = 254;
        }
    }
}
