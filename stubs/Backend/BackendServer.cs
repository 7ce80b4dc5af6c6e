// Plain local stand-in of the game backend's HTTP API (not the real service): it listens on
// 127.0.0.1, decodes each request with the client's own message classes and answers with them,
// keeping users, BigDB objects and rooms in memory. Replies use the framing the client's HTTP
// channel reads: a token block when a token is issued, then 1 and the output, or 0 and an error.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using PlayerIOClient.Internal;
using Api = PlayerIOClient.Internal.ApiChannelBase;
using ErrorCode = PlayerIOClient.ErrorCode;

namespace Backend
{
    public sealed class BackendServer : IDisposable
    {
        /// <summary>The setting (environment variable) that names the API port; 0 picks a free one.</summary>
        public const string PortSetting = "BACKEND_PORT";
        /// <summary>The setting that names the port the room endpoints point at.</summary>
        public const string RoomPortSetting = "BACKEND_ROOM_PORT";

        readonly HttpListener listener = new HttpListener();
        readonly object sync = new object();
        readonly Dictionary<string, string> userOfToken = new Dictionary<string, string>();
        readonly Dictionary<string, string> passwordOfUser = new Dictionary<string, string>();
        readonly Dictionary<string, string> userOfEmail = new Dictionary<string, string>();
        readonly Dictionary<string, Dictionary<string, Api.identifier249>> tables = new Dictionary<string, Dictionary<string, Api.identifier249>>();
        readonly Dictionary<string, Room> rooms = new Dictionary<string, Room>();
        int lastVersion;

        RoomServer roomServer;

        public int Port { get; private set; }
        public int RoomPort { get { return roomServer.Port; } }
        public string ApiUrl { get { return "http://127.0.0.1:" + Port + "/api"; } }

        class Room
        {
            public string Type;
            public bool Visible;
            public List<Api.identifier116> Data = new List<Api.identifier116>();
            public readonly Dictionary<string, string> JoinKeys = new Dictionary<string, string>();
        }

        class Failure : Exception
        {
            public readonly ErrorCode Code;
            public Failure(ErrorCode code, string message) : base(message) { Code = code; }
            public virtual IProtobufMessage Body() { return new ManagementClient.ErrorOutput { ErrorCode = (int)Code, Message = Message }; }
        }

        /// <summary>A refused registration, in the layout registration errors are read in.</summary>
        class RegistrationFailure : Failure
        {
            readonly string usernameError, passwordError;
            public RegistrationFailure(string message, string usernameError, string passwordError) : base(ErrorCode.GeneralError, message) { this.usernameError = usernameError; this.passwordError = passwordError; }
            public override IProtobufMessage Body() { return new Api.identifier574 { ErrorCode = (int)Code, Message = Message, UsernameError = usernameError, PasswordError = passwordError }; }
        }

        public static BackendServer Start(int port, int roomPort = 0)
        {
            var server = new BackendServer();
            server.roomServer = new RoomServer(server, roomPort);
            server.Port = port != 0 ? port : FreePort();
            server.listener.Prefixes.Add("http://127.0.0.1:" + server.Port + "/api/");
            server.listener.Start();
            new Thread(server.Serve) { IsBackground = true, Name = "Backend" }.Start();
            return server;
        }

        static int FreePort()
        {
            var probe = new System.Net.Sockets.TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }

        void Serve()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try { context = listener.GetContext(); }
                catch (HttpListenerException) { return; }
                catch (ObjectDisposedException) { return; }
                try { Answer(context); }
                catch (Exception e) { Console.Error.WriteLine("backend: " + e); context.Response.Abort(); }
            }
        }

        void Answer(HttpListenerContext context)
        {
            var body = new MemoryStream();
            context.Request.InputStream.CopyTo(body);
            int method = int.Parse(context.Request.Url.Segments[context.Request.Url.Segments.Length - 1]);
            string token = context.Request.Headers["playertoken"];
            var reply = new MemoryStream();
            try
            {
                string newToken = null;
                IProtobufMessage output;
                lock (sync)
                    output = Handle(method, new MemoryStream(body.ToArray()), token, ref newToken);
                if (newToken != null)
                {
                    byte[] bytes = Encoding.UTF8.GetBytes(newToken);
                    reply.WriteByte(1);
                    reply.WriteByte((byte)(bytes.Length >> 8));
                    reply.WriteByte((byte)bytes.Length);
                    reply.Write(bytes, 0, bytes.Length);
                }
                else
                    reply.WriteByte(0);
                reply.WriteByte(1);
                Serializer.Serialize(reply, output);
            }
            catch (Failure failure)
            {
                reply.SetLength(0);
                reply.WriteByte(0);
                reply.WriteByte(0);
                Serializer.Serialize(reply, failure.Body());
            }
            context.Response.OutputStream.Write(reply.ToArray(), 0, (int)reply.Length);
            context.Response.Close();
        }

        static T Read<T>(Stream body) where T : IProtobufMessage, new()
        {
            return Serializer.Deserialize<T>(body);
        }

        IProtobufMessage Handle(int method, Stream body, string token, ref string newToken)
        {
            switch (method)
            {
                case 10: return Connect(Read<Api.identifier107>(body), ref newToken);
                case 13: return Authenticate(Read<Messages.ResolveGameAndConnectionIdRequest>(body), ref newToken);
                case 400: return SimpleConnect(Read<Api.identifier540>(body), ref newToken);
                case 403: return SimpleRegister(Read<Api.identifier555>(body), ref newToken);
                case 406:
                    var recover = Read<Api.RecoverPasswordArgsProto>(body);
                    throw new Failure(ErrorCode.GeneralError, "No user with the name or email " + recover.UsernameOrEmail);
            }
            string user;
            if (token == null || !userOfToken.TryGetValue(token, out user))
                throw new Failure(ErrorCode.AccessDenied, "Unknown or missing player token");
            switch (method)
            {
                case 24: return JoinRoom(Read<Api.identifier164>(body), user);
                case 27: return CreateJoinRoom(Read<Api.identifier175>(body), user);
                case 30: return ListRooms(Read<Api.identifier187>(body));
                case 50: Read<Api.identifier207>(body); return new Api.identifier213();
                case 82: return CreateObjects(Read<Api.identifier221>(body));
                case 88: return SaveObjectChanges(Read<Api.identifier264>(body));
                case 85: return new Api.identifier261 { identifier262 = LoadObjects(Read<Api.identifier256>(body).identifier257) };
                case 103: return new Api.identifier307 { identifier308 = LoadOrCreate("PlayerObjects", user) };
                case 163: return new Api.identifier326 { identifier327 = new Api.identifier328 { identifier329 = "0", identifier330 = 0, identifier331 = new List<Api.identifier332>() } };
                case 181:
                case 184: throw new Failure(ErrorCode.GeneralError, "The purchase is refused: the user has not paid");
                case 213: return new PlayerIOChannel.NotificationsRefreshOutput { Version = "0", Endpoints = new List<PlayerIOChannel.NotificationsEndpoint>() };
                default: throw new Failure(ErrorCode.GeneralError, "Method " + method + " is not served by the local backend");
            }
        }

        Api.identifier119 Connect(Api.identifier107 args, ref string newToken)
        {
            if (string.IsNullOrEmpty(args.identifier110))
                throw new Failure(ErrorCode.AccessDenied, "A user id is needed to connect");
            return new Api.identifier119 { Token = NewToken(args.identifier110, ref newToken), UserId = args.identifier110, ShowBranding = false };
        }

        /// <summary>A simple user signs in with name (or email) and password; its connect user id is "simple" and the name.</summary>
        Api.identifier547 SimpleConnect(Api.identifier540 args, ref string newToken)
        {
            string user = SimpleUser(args.identifier542, args.identifier543);
            return new Api.identifier547 { identifier548 = NewToken(user, ref newToken), identifier549 = user };
        }

        string SimpleUser(string nameOrEmail, string password)
        {
            string user = nameOrEmail ?? "";
            if (userOfEmail.ContainsKey(user))
                user = userOfEmail[user];
            string stored;
            if (!passwordOfUser.TryGetValue(user, out stored) || stored != password)
                throw new Failure(ErrorCode.AccessDenied, "Unknown user or wrong password");
            return "simple" + user;
        }

        /// <summary>Authentication with arguments: a simple user's username (or email) and password.</summary>
        Messages.ResolveGameAndConnectionIdResponse Authenticate(Messages.ResolveGameAndConnectionIdRequest args, ref string newToken)
        {
            string name = null, password = null;
            foreach (var argument in args.AuthenticationArguments ?? new List<Messages.IdValuePair>())
            {
                if (argument.Key == "username" || argument.Key == "email") name = argument.Value;
                if (argument.Key == "password") password = argument.Value;
            }
            string user = SimpleUser(name, password);
            return new Messages.ResolveGameAndConnectionIdResponse { AuthToken = NewToken(user, ref newToken), UserId = user };
        }

        /// <summary>A new simple user: a free name and a non-empty password.</summary>
        Api.RegisterOutputProto SimpleRegister(Api.identifier555 args, ref string newToken)
        {
            string user = args.identifier557;
            if (string.IsNullOrEmpty(user) || passwordOfUser.ContainsKey(user))
                throw new RegistrationFailure("The username is taken or empty", "The username is taken or empty", null);
            if (string.IsNullOrEmpty(args.identifier558))
                throw new RegistrationFailure("A password is needed", null, "A password is needed");
            passwordOfUser[user] = args.identifier558;
            if (!string.IsNullOrEmpty(args.identifier559))
                userOfEmail[args.identifier559] = user;
            return new Api.RegisterOutputProto { Token = NewToken("simple" + user, ref newToken), UserId = "simple" + user };
        }

        string NewToken(string user, ref string newToken)
        {
            newToken = Guid.NewGuid().ToString("N");
            userOfToken[newToken] = user;
            return newToken;
        }

        Api.identifier168 JoinRoom(Api.identifier164 args, string user)
        {
            Room room;
            if (args.identifier165 == null || !rooms.TryGetValue(args.identifier165, out room))
                throw new Failure(ErrorCode.GeneralError, "Unknown room: " + args.identifier165);
            return new Api.identifier168 { identifier169 = NewJoinKey(room, user), identifier170 = Endpoints() };
        }

        Api.identifier182 CreateJoinRoom(Api.identifier175 args, string user)
        {
            string id = args.identifier176 ?? Guid.NewGuid().ToString("N");
            Room room;
            if (!rooms.TryGetValue(id, out room))
            {
                room = new Room { Type = args.identifier177, Visible = args.identifier178 };
                if (args.identifier179 != null) room.Data.AddRange(args.identifier179);
                rooms[id] = room;
            }
            return new Api.identifier182 { identifier183 = id, identifier184 = NewJoinKey(room, user), identifier185 = Endpoints() };
        }

        Api.identifier193 ListRooms(Api.identifier187 args)
        {
            var list = new List<Api.identifier195>();
            foreach (var entry in rooms)
                if (entry.Value.Visible && entry.Value.Type == args.identifier188)
                    list.Add(new Api.identifier195 { identifier196 = entry.Key, identifier197 = entry.Value.Type, identifier198 = roomServer.CountIn(entry.Key), identifier199 = entry.Value.Data });
            int offset = Math.Min(args.identifier191, list.Count);
            int count = args.identifier190 > 0 ? Math.Min(args.identifier190, list.Count - offset) : list.Count - offset;
            return new Api.identifier193 { identifier194 = list.GetRange(offset, count) };
        }

        static string NewJoinKey(Room room, string user)
        {
            string key = Guid.NewGuid().ToString("N");
            room.JoinKeys[key] = user;
            return key;
        }

        List<Api.identifier171> Endpoints()
        {
            return new List<Api.identifier171> { new Api.identifier171 { identifier172 = "127.0.0.1", identifier173 = RoomPort } };
        }

        /// <summary>The user and room a join key was handed out for; each key works once (the room server asks).</summary>
        public string TakeJoinKey(string joinKey, out string roomId)
        {
            lock (sync)
                foreach (var entry in rooms)
                {
                    string user;
                    if (entry.Value.JoinKeys.TryGetValue(joinKey, out user))
                    {
                        entry.Value.JoinKeys.Remove(joinKey);
                        roomId = entry.Key;
                        return user;
                    }
                }
            roomId = null;
            return null;
        }

        Api.identifier247 CreateObjects(Api.identifier221 args)
        {
            var created = new List<Api.identifier249>();
            foreach (var request in args.identifier222 ?? new List<Api.identifier224>())
            {
                var table = Table(request.identifier225);
                string key = request.identifier226 ?? Guid.NewGuid().ToString("N");
                Api.identifier249 stored;
                if (table.TryGetValue(key, out stored))
                {
                    if (!args.identifier223)
                        throw new Failure(ErrorCode.BigDBCreateError, "An object with key " + key + " already exists in " + request.identifier225);
                }
                else
                {
                    stored = new Api.identifier249 { identifier250 = key, identifier251 = (++lastVersion).ToString(), identifier252 = request.identifier227 ?? new List<Api.identifier228>() };
                    table[key] = stored;
                }
                created.Add(stored);
            }
            return new Api.identifier247 { identifier248 = created };
        }

        /// <summary>
        /// Applies each changeset: the object must exist (or be created when asked), still have the
        /// version the changeset names, if it names one; changed properties replace those with the
        /// same key (one without a value is removed), or all of them on a full overwrite. Each saved object gets a new version.
        /// </summary>
        Api.identifier274 SaveObjectChanges(Api.identifier264 args)
        {
            var versions = new List<string>();
            foreach (var change in args.identifier266 ?? new List<Api.identifier268>())
            {
                var table = Table(change.Table);
                Api.identifier249 stored;
                if (!table.TryGetValue(change.Key ?? "", out stored))
                {
                    if (!args.identifier267)
                        throw new Failure(ErrorCode.BigDBError, "No object with key " + change.Key + " in " + change.Table);
                    table[change.Key] = stored = new Api.identifier249 { identifier250 = change.Key, identifier252 = new List<Api.identifier228>() };
                }
                else if (change.OnlyIfVersion != null && change.OnlyIfVersion != stored.identifier251)
                    throw new Failure(ErrorCode.BigDBError, "The object " + change.Key + " was changed since version " + change.OnlyIfVersion);
                if (change.FullOverwrite)
                    stored.identifier252 = new List<Api.identifier228>();
                foreach (var property in change.Changes ?? new List<Api.identifier228>())
                {
                    stored.identifier252.RemoveAll(p => p.identifier229 == property.identifier229);
                    if (property.identifier230 != null)
                        stored.identifier252.Add(property);
                }
                stored.identifier251 = (++lastVersion).ToString();
                versions.Add(stored.identifier251);
            }
            return new Api.identifier274 { identifier275 = versions };
        }

        List<Api.identifier249> LoadObjects(List<Api.identifier258> ids)
        {
            var found = new List<Api.identifier249>();
            foreach (var id in ids ?? new List<Api.identifier258>())
                foreach (var key in id.identifier260 ?? new List<string>())
                {
                    Api.identifier249 stored;
                    found.Add(Table(id.identifier259).TryGetValue(key, out stored) ? stored : null);
                }
            return found;
        }

        Api.identifier249 LoadOrCreate(string tableName, string key)
        {
            var table = Table(tableName);
            Api.identifier249 stored;
            if (!table.TryGetValue(key, out stored))
                table[key] = stored = new Api.identifier249 { identifier250 = key, identifier251 = (++lastVersion).ToString(), identifier252 = new List<Api.identifier228>() };
            return stored;
        }

        Dictionary<string, Api.identifier249> Table(string name)
        {
            if (string.IsNullOrEmpty(name))
                throw new Failure(ErrorCode.BigDBError, "A table name is needed");
            Dictionary<string, Api.identifier249> table;
            if (!tables.TryGetValue(name, out table))
                tables[name] = table = new Dictionary<string, Api.identifier249>();
            return table;
        }

        public void Dispose()
        {
            listener.Close();
            roomServer.Dispose();
        }
    }
}
