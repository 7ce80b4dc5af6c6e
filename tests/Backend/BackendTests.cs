using System;
using System.Collections.Generic;
using Backend;
using PlayerIOClient;
using PlayerIOClient.Internal;
using Xunit;
using PlayerIO = PlayerIOClient.PlayerIO;
using Api = PlayerIOClient.Internal.ApiChannelBase;

public class BackendTests
{
    /// <summary>Runs one asynchronous channel call, pumping the engine loop until it answers.</summary>
    static T Await<T>(Action<Callback<T>, Callback<PlayerIOError>> call)
    {
        return Await<T, PlayerIOError>(call);
    }

    static T Await<T, E>(Action<Callback<T>, Callback<E>> call) where E : PlayerIOError
    {
        T result = default(T);
        E error = null;
        bool done = false;
        call(r => { result = r; done = true; }, e => { error = e; done = true; });
        EngineFrames.RunUntil(() => done);
        Assert.True(done, "no answer");
        if (error != null) throw error;
        return result;
    }

    static PlayerIOChannel Connect(BackendServer server, string user)
    {
        var channel = new PlayerIOChannel.HttpChannel(server.ApiUrl);
        var output = Await<Api.identifier119>((ok, err) => channel.Connect("game", "public", user, "auth", null, new List<string>(), "csharp", new Dictionary<string, string>(), ok, err));
        Assert.Equal(user, output.UserId);
        Assert.Equal(output.Token, channel.connectionID);
        return channel;
    }

    [Fact]
    public void OneUsersBigDBObjectAndRoomAreSeenByAnother()
    {
        using (var server = BackendServer.Start(0))
        {
            var alice = Connect(server, "alice");
            var coins = new Api.identifier228 { identifier229 = "coins", identifier230 = new Api.identifier231 { identifier232 = Api.ObjectValueType.Int, identifier234 = 5 } };
            string created = Await<List<Api.identifier249>>((ok, err) => alice.CreateObjects(new List<Api.identifier224> { new Api.identifier224 { identifier225 = "PlayerObjects", identifier226 = "alice", identifier227 = new List<Api.identifier228> { coins } } }, false, ok, err))[0].identifier251;
            coins.identifier230.identifier234 = 7;
            var save = new Api.identifier268 { Table = "PlayerObjects", Key = "alice", OnlyIfVersion = created, Changes = new List<Api.identifier228> { coins } };
            Await<List<string>>((ok, err) => alice.SaveObjectChanges(Api.LockType.NoLocks, new List<Api.identifier268> { save }, false, ok, err));
            Assert.Equal(PlayerIOClient.ErrorCode.BigDBError, Assert.Throws<PlayerIOError>(() => Await<List<string>>((ok, err) => alice.SaveObjectChanges(Api.LockType.NoLocks, new List<Api.identifier268> { save }, false, ok, err))).ErrorCode);
            var room = Await<Api.identifier182>((ok, err) => alice.CreateJoinRoom("lobby-1", "Lobby", true, null, null, false, ok, err));

            var bob = Connect(server, "bob");
            var loaded = Await<List<Api.identifier249>>((ok, err) => bob.LoadObjects(new List<Api.identifier258> { new Api.identifier258 { identifier259 = "PlayerObjects", identifier260 = new List<string> { "alice" } } }, ok, err));
            Assert.Equal(7, loaded[0].identifier252[0].identifier230.identifier234);

            var joined = Await<Api.identifier168>((ok, err) => bob.JoinRoom("lobby-1", null, false, ok, err));
            Assert.NotEqual(room.identifier184, joined.identifier169);
            Assert.Equal(server.RoomPort, joined.identifier170[0].identifier173);

            Assert.Equal(PlayerIOClient.ErrorCode.GeneralError, Assert.Throws<PlayerIOError>(() => Await<Api.identifier168>((ok, err) => bob.JoinRoom("no-such-room", null, false, ok, err))).ErrorCode);
            Assert.Equal(PlayerIOClient.ErrorCode.BigDBCreateError, Assert.Throws<PlayerIOError>(() => Await<List<Api.identifier249>>((ok, err) => bob.CreateObjects(new List<Api.identifier224> { new Api.identifier224 { identifier225 = "PlayerObjects", identifier226 = "alice" } }, false, ok, err))).ErrorCode);
            var stranger = new PlayerIOChannel.HttpChannel(server.ApiUrl);
            Assert.Equal(PlayerIOClient.ErrorCode.AccessDenied, Assert.Throws<PlayerIOError>(() => Await<Api.identifier328>((ok, err) => stranger.PayVaultRefresh(null, ok, err))).ErrorCode);
        }
    }

    [Fact]
    public void BigDBObjectsSavedThroughTheClientsBigDBAreLoadedByAnotherUser()
    {
        using (var server = BackendServer.Start(0))
        {
            var alice = new PlayerIOClient.Internal.BigDB(Connect(server, "alice"));
            var mine = Await<DatabaseObject[]>((ok, err) => alice.LoadKeysOrCreate("PlayerObjects", new[] { "alice" }, ok, err))[0];
            mine.Set("coins", 5).Set("name", "Alice");
            Await<bool>((ok, err) => mine.Save(() => ok(true), err));
            mine.Set("coins", 6).Remove("name");
            Await<bool>((ok, err) => mine.Save(true, false, () => ok(true), err));

            var bob = new PlayerIOClient.Internal.BigDB(Connect(server, "bob"));
            var seen = Await<DatabaseObject[]>((ok, err) => bob.LoadKeys("PlayerObjects", new[] { "alice", "nobody" }, ok, err));
            Assert.Equal(6, seen[0].GetInt("coins"));
            Assert.False(seen[0].Contains("name"));
            Assert.Null(seen[1]);

            seen[0].Set("coins", 1);
            Await<bool>((ok, err) => seen[0].Save(true, false, () => ok(true), err));
            mine.Set("coins", 9);
            Assert.Equal(PlayerIOClient.ErrorCode.BigDBError, Assert.Throws<PlayerIOError>(() => Await<bool>((ok, err) => mine.Save(true, false, () => ok(true), err))).ErrorCode);
        }
    }

    [Fact]
    public void TwoPlayersSignedInThroughThePlayerIOClientShareBigDBDataAndRoomMessages()
    {
        using (var server = BackendServer.Start(0))
        {
            Environment.SetEnvironmentVariable(PlayerIO.ApiUrlSetting, server.ApiUrl);
            try
            {
                var alice = Await<Client, PlayerIORegistrationError>((ok, err) => PlayerIO.QuickConnect.SimpleRegister("game", "alice", "pw1", null, null, null, null, null, null, ok, err));
                Await<Client, PlayerIORegistrationError>((ok, err) => PlayerIO.QuickConnect.SimpleRegister("game", "bob", "pw2", null, null, null, null, null, null, ok, err));
                var signIn = new Dictionary<string, string> { { "username", "bob" }, { "password", "pw2" } };
                var bob = Await<Client>((ok, err) => PlayerIO.Authenticate("game", "public", signIn, null, ok, err));
                Assert.Equal("simplebob", bob.ConnectUserId);
                Assert.Equal("dave", Await<Client>((ok, err) => PlayerIO.Connect("game", "public", "dave", PlayerIO.CalcAuth("dave", "secret"), null, null, ok, err)).ConnectUserId);
                Assert.Throws<PlayerIOError>(() => Await<bool>((ok, err) => PlayerIO.QuickConnect.SimpleRecoverPassword("game", "nobody@example.com", () => ok(true), err)));
                signIn["password"] = "pw1";
                Assert.Equal(PlayerIOClient.ErrorCode.AccessDenied, Assert.Throws<PlayerIOError>(() => Await<Client>((ok, err) => PlayerIO.Authenticate("game", "public", signIn, null, ok, err))).ErrorCode);
                // Without arguments the sign-in goes to the backend as a guest one, which it refuses.
                Assert.Equal(PlayerIOClient.ErrorCode.AccessDenied, Assert.Throws<PlayerIOError>(() => Await<Client>((ok, err) => PlayerIO.Authenticate("game", "public", null, null, ok, err))).ErrorCode);

                var mine = Await<DatabaseObject>((ok, err) => alice.BigDB.LoadMyPlayerObject(ok, err));
                mine.Set("wins", 3);
                Await<bool>((ok, err) => mine.Save(() => ok(true), err));
                Assert.Equal(3, Await<DatabaseObject>((ok, err) => bob.BigDB.Load("PlayerObjects", alice.ConnectUserId, ok, err)).GetInt("wins"));
                Assert.Contains("not paid", Assert.Throws<PlayerIOError>(() => Await<Dictionary<string, string>>((ok, err) => alice.PayVault.GetBuyCoinsInfo("steam", new Dictionary<string, string>(), ok, err))).Message);

                var aliceRoom = Await<Connection>((ok, err) => alice.Multiplayer.CreateJoinRoom("lobby-1", "Lobby", true, null, null, ok, err));
                var listed = Await<RoomInfo[]>((ok, err) => bob.Multiplayer.ListRooms("Lobby", null, 0, 0, ok, err));
                Assert.Equal("lobby-1", Assert.Single(listed).Id);
                var bobRoom = Await<Connection>((ok, err) => bob.Multiplayer.JoinRoom(listed[0].Id, null, ok, err));
                Message heard = null;
                bobRoom.OnMessage += (sender, m) => heard = m;
                aliceRoom.Send(Message.Create("chat", "hi bob"));
                Assert.Equal("hi bob", Pump(() => heard).GetString(0));
            }
            finally
            {
                Environment.SetEnvironmentVariable(PlayerIO.ApiUrlSetting, null);
            }
        }
    }

    private class Register : Api.RegisterCall<string>
    {
        public override string Convert(Api.RegisterOutputProto output) { return output.UserId; }
    }

    private class SimpleConnect : Api.identifier554<string>
    {
        public override string Convert(Api.identifier547 output) { return output.identifier548; }
    }

    [Fact]
    public void SimpleUsersRegisterOnceAndSignInOnlyWithTheirPassword()
    {
        using (var server = BackendServer.Start(0))
        {
            var channel = new PlayerIOChannel.HttpChannel(server.ApiUrl);
            Assert.Equal("simplecarol", Await<string, PlayerIORegistrationError>((ok, err) => new Register { Channel = channel, GameId = "game", Username = "carol", Password = "pw1" }.CallAsync(ok, err)));
            var taken = Assert.Throws<PlayerIORegistrationError>(() => Await<string, PlayerIORegistrationError>((ok, err) => new Register { Channel = channel, GameId = "game", Username = "carol", Password = "x" }.CallAsync(ok, err)));
            Assert.NotNull(taken.UsernameError);

            var other = new PlayerIOChannel.HttpChannel(server.ApiUrl);
            string token = Await<string>((ok, err) => new SimpleConnect { Channel = other, GameId = "game", UsernameOrEmail = "carol", Password = "pw1" }.CallAsync(ok, err));
            Assert.Equal(token, other.connectionID);
            Assert.Equal(PlayerIOClient.ErrorCode.AccessDenied, Assert.Throws<PlayerIOError>(() => Await<string>((ok, err) => new SimpleConnect { Channel = other, GameId = "game", UsernameOrEmail = "carol", Password = "nope" }.CallAsync(ok, err))).ErrorCode);
        }
    }

    static T Pump<T>(Func<T> result) where T : class
    {
        EngineFrames.RunUntil(() => result() != null);
        return result();
    }

    static Connection Open(BackendServer server, string joinKey, Dictionary<string, string> joinData = null)
    {
        Connection connection = null;
        PlayerIOError error = null;
        new SocketConnection(new PlayerIOClient.ServerEndpoint("127.0.0.1", server.RoomPort), joinKey, joinData, c => connection = c, e => error = e, false);
        Pump<object>(() => (object)connection ?? error);
        if (error != null) throw error;
        return connection;
    }

    [Fact]
    public void RoomMessagesReachTheOtherClientAndLobbyMessagesAreKept()
    {
        using (var server = BackendServer.Start(0))
        {
            var alice = Connect(server, "alice");
            var bob = Connect(server, "bob");
            var aliceKey = Await<Api.identifier182>((ok, err) => alice.CreateJoinRoom("battle-1", "Battle", true, null, null, false, ok, err)).identifier184;
            var bobKey = Await<Api.identifier168>((ok, err) => bob.JoinRoom("battle-1", null, false, ok, err)).identifier169;

            Connection aliceRoom = Open(server, aliceKey), bobRoom = Open(server, bobKey);
            Message heard = null;
            bobRoom.OnMessage += (sender, m) => heard = m;
            aliceRoom.Send(Message.Create("move", 3, 1.5f, "left"));
            Assert.Equal("left", Pump(() => heard).GetString(2));
            Assert.Equal(3, heard.GetInt(0));

            Message[] kept = null;
            aliceRoom.StoreLobbyMessage(60, Message.Create("note", "hi"));
            aliceRoom.StoreLobbyMessage(60, Message.Create("other", 1));
            aliceRoom.GetLobbyMessages(m => kept = m, null, "note");
            Assert.Equal("hi", Pump(() => kept)[0].GetString(0));
            Assert.Single(kept);
            bool[] removed = null;
            bobRoom.RemoveLobbyMessages(new[] { 0, 7 }, r => removed = r, null);
            Assert.Equal(new[] { true, false }, Pump(() => removed));

            Assert.Throws<PlayerIOError>(() => Open(server, bobKey));
            string closed = null;
            aliceRoom.OnDisconnect += (sender, reason) => closed = reason;
            server.Dispose();
            Assert.NotNull(Pump(() => closed));
        }
    }
}
