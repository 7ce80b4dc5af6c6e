using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using PlayerIOClient;
using PlayerIOClient.Internal;
using Xunit;

public class HttpChannelTests
{
    private class RefreshCaller : PlayerIOChannel.NotificationsRefreshCall<string>
    {
        public override string Convert(PlayerIOChannel.NotificationsRefreshOutput output) { return output.Version; }
    }

    static byte[] Reply(byte[] tokenHeader, bool ok, IProtobufMessage body)
    {
        var reply = new MemoryStream();
        reply.WriteByte((byte)(tokenHeader != null ? 1 : 0));
        if (tokenHeader != null)
        {
            reply.WriteByte((byte)(tokenHeader.Length >> 8));
            reply.WriteByte((byte)tokenHeader.Length);
            reply.Write(tokenHeader, 0, tokenHeader.Length);
        }
        reply.WriteByte((byte)(ok ? 1 : 0));
        Serializer.Serialize(reply, body);
        return reply.ToArray();
    }

    [Fact]
    public void HttpChannelPostsToTheMethodUrlKeepsTheTokenAndReadsErrors()
    {
        int port;
        using (var probe = new TcpListener(IPAddress.Loopback, 0)) { probe.Start(); port = ((IPEndPoint)probe.LocalEndpoint).Port; probe.Stop(); }
        var listener = new HttpListener();
        listener.Prefixes.Add("http://127.0.0.1:" + port + "/api/");
        listener.Start();
        var seen = new List<string>();
        var server = new Thread(() => {
            for (int i = 0; i < 3; i++)
            {
                var context = listener.GetContext();
                var body = new MemoryStream();
                context.Request.InputStream.CopyTo(body);
                var args = Serializer.Deserialize<PlayerIOChannel.NotificationsRefreshArgs>(new MemoryStream(body.ToArray()));
                seen.Add(context.Request.Url.AbsolutePath + " " + context.Request.Headers["playertoken"] + " " + args.LastVersion);
                byte[] reply = i == 0
                    ? Reply(Encoding.UTF8.GetBytes("token-2"), true, new PlayerIOChannel.NotificationsRefreshOutput { Version = args.LastVersion + "+1" })
                    : i == 1 ? Reply(null, false, new ManagementClient.ErrorOutput { ErrorCode = (int)PlayerIOClient.ErrorCode.AccessDenied, Message = "no" })
                    // A success whose body can't be read: its version field comes as a number.
                    : new byte[] { 0, 1, 0x08, 1 };
                context.Response.OutputStream.Write(reply, 0, reply.Length);
                context.Response.Close();
            }
        });
        server.Start();

        var channel = new PlayerIOChannel.HttpChannel("http://127.0.0.1:" + port + "/api") { connectionID = "token-1" };
        string version = null;
        PlayerIOError error = null;
        new RefreshCaller { Channel = channel, LastVersion = "v1" }.CallAsync(v => version = v, e => error = e);
        new RefreshCaller { Channel = channel, LastVersion = "v2" }.CallAsync(v => version = v, e => error = e);
        PlayerIOError unreadable = null;
        new RefreshCaller { Channel = channel, LastVersion = "v3" }.CallAsync(v => version = v, e => unreadable = e);
        EngineFrames.RunUntil(() => unreadable != null);
        listener.Stop();

        Assert.Equal("v1+1", version);
        Assert.Equal(PlayerIOClient.ErrorCode.AccessDenied, error.ErrorCode);
        Assert.Equal(PlayerIOClient.ErrorCode.GeneralError, unreadable.ErrorCode);
        Assert.Equal(new List<string> { "/api/213 token-1 v1", "/api/213 token-2 v2", "/api/213 token-2 v3" }, seen);
        Assert.Throws<PlayerIOError>(() => new RefreshCaller { Channel = channel }.Call());
    }
}
