using System;
using System.Collections.Generic;
using System.IO;
using PlayerIOClient;
using PlayerIOClient.Internal;
using Xunit;

public class ChannelCallTests
{
    /// <summary>
    /// A channel whose far end is a function: each request goes through the wire codec both ways,
    /// as it would to a server and back.
    /// </summary>
    private class LoopbackChannel : ProtocolDefinition
    {
        public Func<int, byte[], IProtobufMessage> Server;
        public int LastMethod;

        public override O Call<A, O, E>(int methodId, A args)
        {
            LastMethod = methodId;
            return RoundTrip<O>(Server, methodId, args);
        }

        public override void Call<A, O, E>(int methodId, A args, Callback<O> success, Callback<E> error)
        {
            O output = Call<A, O, E>(methodId, args);
            if (success != null) success(output);
        }

        public override string ConnectionToken { get; set; }
    }

    /// <summary>The same loopback for PlayerIOChannel's calls.</summary>
    private class LoopbackPlayerIOChannel : PlayerIOChannel
    {
        public Func<int, byte[], IProtobufMessage> Server;
        public int LastMethod;

        public override O Call<A, O, E>(int methodId, A args)
        {
            LastMethod = methodId;
            return RoundTrip<O>(Server, methodId, args);
        }

        public override void Call<A, O, E>(int methodId, A args, Callback<O> success, Callback<E> error)
        {
            success(Call<A, O, E>(methodId, args));
        }

        public override string connectionID { get; set; }
    }

    private static O RoundTrip<O>(Func<int, byte[], IProtobufMessage> server, int methodId, IProtobufMessage args) where O : IProtobufMessage, new()
    {
        var request = new MemoryStream();
        Serializer.Serialize(request, args);
        var reply = new MemoryStream();
        Serializer.Serialize(reply, server(methodId, request.ToArray()));
        return Serializer.Deserialize<O>(new MemoryStream(reply.ToArray()));
    }

    private static T Decode<T>(byte[] bytes) where T : IProtobufMessage, new()
    {
        return Serializer.Deserialize<T>(new MemoryStream(bytes));
    }

    [Fact]
    public void ConnectSendsItsArgumentsAsManagementClientsRequestAndReturnsTheReply()
    {
        ManagementClient.AuthenticateArgs seen = null;
        var channel = new LoopbackChannel { Server = (method, bytes) => {
            seen = Decode<ManagementClient.AuthenticateArgs>(bytes);
            return new ManagementClient.AuthenticateOutput { Token = "t-" + seen.UserId, UserId = seen.UserId };
        } };
        var info = new Dictionary<string, string> { { "os", "linux" }, { "lang", "en" } };
        var output = channel.Connect("game", "public", "alice", "auth", null, new List<string> { "new" }, "csharp", info);

        Assert.Equal(10, channel.LastMethod);
        Assert.Equal("t-alice", output.Token);
        Assert.Equal("game", seen.GameId);
        Assert.Equal(new List<string> { "new" }, seen.PlayerInsightSegments);
        Assert.Equal(2, seen.ClientInfo.Count);
        Assert.Equal("lang", seen.ClientInfo[1].Key);
        Assert.Equal("en", seen.ClientInfo[1].Value);
    }

    private class InitializeCaller : ProtocolDefinition.InitializeConnection<string>
    {
        public override string Convert(ProtocolDefinition.InitializeConnectionOutput output) { return output.Token; }
    }

    [Fact]
    public void InitializeConnectionCallerConvertsClientInfoAndTheReply()
    {
        ProtocolDefinition.InitializeConnectionInput seen = null;
        var channel = new LoopbackChannel { Server = (method, bytes) => {
            seen = Decode<ProtocolDefinition.InitializeConnectionInput>(bytes);
            return new ProtocolDefinition.InitializeConnectionOutput { Token = seen.AccessToken + "!" };
        } };
        var caller = new InitializeCaller { Channel = channel, GameId = "game", AccessToken = "abc", ClientInfo = new Dictionary<string, string> { { "device", "pc" } } };

        Assert.Equal("abc!", caller.Call());
        Assert.Equal(418, channel.LastMethod);
        Assert.Equal("device", seen.ClientInfo[0].Key);
        Assert.Equal("pc", seen.ClientInfo[0].Value);

        string converted = null;
        caller.CallAsync(value => converted = value, null);
        Assert.Equal("abc!", converted);
        Assert.Throws<Exception>(() => caller.CallAsync(null, null));
    }

    private class RefreshCaller : PlayerIOChannel.NotificationsRefreshCall<PlayerIOChannel.NotificationsEndpoint>
    {
        public override PlayerIOChannel.NotificationsEndpoint Convert(PlayerIOChannel.NotificationsRefreshOutput output) { return output.Endpoints[0]; }
    }

    [Fact]
    public void NotificationsRefreshBringsBackTheEndpointsOnBothChannels()
    {
        var channel = new LoopbackPlayerIOChannel { Server = (method, bytes) => new PlayerIOChannel.NotificationsRefreshOutput {
            Version = Decode<PlayerIOChannel.NotificationsRefreshArgs>(bytes).LastVersion + "+1",
            Endpoints = new List<PlayerIOChannel.NotificationsEndpoint> { new PlayerIOChannel.NotificationsEndpoint {
                Type = "mail", Identifier = "a@b", Enabled = true,
                Configuration = new List<PlayerIOChannel.KeyValueData> { new PlayerIOChannel.KeyValueData { Key = "lang", Value = "en" } } } } } };

        var endpoint = new RefreshCaller { Channel = channel, LastVersion = "v1" }.Call();
        Assert.Equal(213, channel.LastMethod);
        Assert.Equal("a@b", endpoint.Identifier);
        Assert.True(endpoint.Enabled);
        Assert.Equal("en", endpoint.Configuration[0].Value);

        var reply = channel.NotificationsRefresh("v7");
        Assert.Equal("v7+1", reply.Version);
        Assert.Equal("mail", reply.Endpoints[0].Type);
    }

    [Fact]
    public void GameRequestGoesOutWithItsDataAsKeyValuePairs()
    {
        Channel.SendMessage seen = null;
        var channel = new LoopbackPlayerIOChannel { Server = (method, bytes) => {
            seen = Decode<Channel.SendMessage>(bytes);
            return new Channel.SendMessageOutput();
        } };
        new Channel.SendMessageCall { Channel = channel, RequestType = "invite", RequestData = new Dictionary<string, string> { { "room", "lobby-1" } }, RequestRecipients = new List<string> { "bob" } }.Call();

        Assert.Equal(241, channel.LastMethod);
        Assert.Equal("invite", seen.RequestType);
        Assert.Equal("lobby-1", seen.RequestData[0].Value);
        Assert.Equal(new List<string> { "bob" }, seen.RequestRecipients);
    }
}
