// Plain local stand-in of the game's room server (not the real one): clients join with a join
// key the API handed out; each room message goes to the room's other clients; pings are echoed;
// lobby messages are kept for their lifetime, listed, removed and forwarded to the lobby chat.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using PlayerIOClient;
using PlayerIOClient.Internal;
using Format = PlayerIOClient.Internal.RoomMessageFormat;

namespace Backend
{
    public sealed class RoomServer : IDisposable
    {
        readonly TcpListener listener;
        readonly BackendServer api;
        readonly object sync = new object();
        readonly List<Member> members = new List<Member>();
        readonly Dictionary<string, List<Stored>> lobbies = new Dictionary<string, List<Stored>>();

        public int Port { get; private set; }

        class Member
        {
            public string Room;
            public Stream Stream;
            public bool InLobbyChat;
        }

        class Stored
        {
            public int Index;
            public string Type;
            public byte[] Frame;
            public DateTime Expires;
        }

        public RoomServer(BackendServer api, int port)
        {
            this.api = api;
            listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            Port = ((IPEndPoint)listener.LocalEndpoint).Port;
            new Thread(Accept) { IsBackground = true, Name = "RoomServer" }.Start();
        }

        void Accept()
        {
            while (true)
            {
                TcpClient client;
                try { client = listener.AcceptTcpClient(); }
                catch (SocketException) { return; }
                catch (ObjectDisposedException) { return; }
                new Thread(() => Serve(client)) { IsBackground = true }.Start();
            }
        }

        void Serve(TcpClient client)
        {
            var member = new Member { Stream = client.GetStream() };
            try
            {
                Message join = Format.ReadFrame(member.Stream);
                string room = null, user = null;
                if (join != null && join.Type == Format.Join && join.Count > 0)
                    user = api.TakeJoinKey(join.GetString(0), out room);
                if (user == null)
                {
                    Send(member, Message.Create(Format.Refused, "Unknown or used join key"));
                    client.Close();
                    return;
                }
                member.Room = room;
                lock (sync)
                    members.Add(member);
                Send(member, Message.Create(Format.Joined));
                Message message;
                while ((message = Format.ReadFrame(member.Stream)) != null)
                    Handle(member, message);
            }
            catch (IOException) { }
            catch (ObjectDisposedException) { }
            finally
            {
                lock (sync)
                    members.Remove(member);
                client.Close();
            }
        }

        void Handle(Member member, Message message)
        {
            switch (message.Type)
            {
                case Format.Ping:
                    Send(member, Message.Create(Format.Pong, message.GetInt(0)));
                    break;
                case Format.LobbyJoin:
                    member.InLobbyChat = true;
                    break;
                case Format.LobbyLeave:
                    member.InLobbyChat = false;
                    break;
                case Format.LobbyStore:
                    byte[] frame = message.GetByteArray(1);
                    Message inner = Format.ReadFrame(new MemoryStream(frame));
                    lock (sync)
                    {
                        var list = Lobby(member.Room);
                        list.Add(new Stored { Index = list.Count == 0 ? 0 : list[list.Count - 1].Index + 1, Type = inner.Type, Frame = frame, Expires = DateTime.UtcNow.AddSeconds(message.GetInt(0)) });
                    }
                    foreach (var other in Others(member, true))
                        Send(other, Message.Create(Format.LobbyStore, 0, frame));
                    break;
                case Format.LobbyGet:
                    var types = new HashSet<string>();
                    for (uint i = 1; i < message.Count; i++)
                        types.Add(message.GetString(i));
                    var found = Message.Create(Format.LobbyMessages, message.GetInt(0));
                    lock (sync)
                        foreach (var stored in Lobby(member.Room))
                            if (stored.Expires > DateTime.UtcNow && (types.Count == 0 || types.Contains(stored.Type)))
                                found.Add(stored.Frame);
                    Send(member, found);
                    break;
                case Format.LobbyRemove:
                    var removed = Message.Create(Format.LobbyRemoved, message.GetInt(0));
                    lock (sync)
                    {
                        var list = Lobby(member.Room);
                        for (uint i = 1; i < message.Count; i++)
                            removed.Add(list.RemoveAll(s => s.Index == message.GetInt(i)) > 0);
                    }
                    Send(member, removed);
                    break;
                default:
                    foreach (var other in Others(member, false))
                        Send(other, message);
                    break;
            }
        }

        /// <summary>How many clients are in a room now.</summary>
        public int CountIn(string room)
        {
            lock (sync)
                return members.FindAll(m => m.Room == room).Count;
        }

        List<Stored> Lobby(string room)
        {
            List<Stored> list;
            if (!lobbies.TryGetValue(room, out list))
                lobbies[room] = list = new List<Stored>();
            return list;
        }

        List<Member> Others(Member member, bool lobbyChatOnly)
        {
            lock (sync)
                return members.FindAll(m => m != member && m.Room == member.Room && (!lobbyChatOnly || m.InLobbyChat));
        }

        static void Send(Member member, Message message)
        {
            byte[] frame = Format.Frame(message);
            lock (member)
                member.Stream.Write(frame, 0, frame.Length);
        }

        public void Dispose()
        {
            listener.Stop();
            lock (sync)
                foreach (var member in members)
                    member.Stream.Close();
        }
    }
}
