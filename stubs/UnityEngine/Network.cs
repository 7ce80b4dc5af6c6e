// Stand-in for the Unity engine: the built-in peer networking (Network, NetworkView, RPC), web
// requests (WWW) and asset loading (AssetBundle, AsyncOperation). No remote peer can be reached:
// a server starts with no connections, a client connection fails, RPCs run on this machine only.
// WWW makes a real HTTP request through HttpClient.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;

namespace UnityEngine
{
    public enum NetworkPeerType { Disconnected, Server, Client, Connecting }

    public enum NetworkDisconnection { LostConnection = 20, Disconnected = 19 }

    public enum NetworkConnectionError { NoError = 0, ConnectionFailed = 15, AlreadyConnectedToServer = 16 }

    public enum RPCMode { Server = 0, Others = 1, OthersBuffered = 5, All = 2, AllBuffered = 6 }

    public enum NetworkStateSynchronization { Off, ReliableDeltaCompressed, Unreliable }

    public struct NetworkPlayer : IEquatable<NetworkPlayer>
    {
        internal int index;

        public string ipAddress => index == 0 ? "127.0.0.1" : "";

        public int port => Network.port;

        public string guid => index.ToString();

        public bool Equals(NetworkPlayer other) => index == other.index;

        public override bool Equals(object obj) => obj is NetworkPlayer p && Equals(p);

        public override int GetHashCode() => index;

        public static bool operator ==(NetworkPlayer a, NetworkPlayer b) => a.index == b.index;

        public static bool operator !=(NetworkPlayer a, NetworkPlayer b) => a.index != b.index;

        public override string ToString() => index.ToString();
    }

    public struct NetworkViewID : IEquatable<NetworkViewID>
    {
        internal int id;

        public static NetworkViewID unassigned => default;

        public bool isMine => true;

        public NetworkPlayer owner => Network.player;

        public bool Equals(NetworkViewID other) => id == other.id;

        public override bool Equals(object obj) => obj is NetworkViewID v && Equals(v);

        public override int GetHashCode() => id;

        public static bool operator ==(NetworkViewID a, NetworkViewID b) => a.id == b.id;

        public static bool operator !=(NetworkViewID a, NetworkViewID b) => a.id != b.id;

        public override string ToString() => "ViewID " + id;
    }

    public struct NetworkMessageInfo
    {
        public double timestamp;
        public NetworkPlayer sender;
        public NetworkView networkView;
    }

    public class HostData
    {
        public string gameName;
        public string comment;
        public string[] ip;
        public int port;
        public int connectedPlayers;
        public int playerLimit;
    }

    public static class Network
    {
        static int nextViewId = 1;

        public static NetworkPeerType peerType { get; private set; }

        public static bool isServer => peerType == NetworkPeerType.Server;

        public static bool isClient => peerType == NetworkPeerType.Client;

        public static int port { get; private set; }

        public static NetworkPlayer player => default;

        /// <summary>No remote peer ever connects to this stand-in.</summary>
        public static NetworkPlayer[] connections => new NetworkPlayer[0];

        public static double time => Time.realtimeSinceStartup;

        public static void InitializeSecurity() { }

        public static NetworkConnectionError InitializeServer(int connections, int listenPort, bool useNat)
        {
            peerType = NetworkPeerType.Server;
            port = listenPort;
            Broadcast("OnServerInitialized");
            return NetworkConnectionError.NoError;
        }

        /// <summary>No remote server can be reached: the attempt fails as a refused connection does.</summary>
        public static NetworkConnectionError Connect(string IP, int remotePort)
        {
            port = remotePort;
            Broadcast("OnFailedToConnect", NetworkConnectionError.ConnectionFailed);
            return NetworkConnectionError.NoError;
        }

        public static void Disconnect() => Disconnect(200);

        public static void Disconnect(int timeout)
        {
            if (peerType == NetworkPeerType.Disconnected)
                return;
            bool server = isServer;
            peerType = NetworkPeerType.Disconnected;
            if (!server)
                Broadcast("OnDisconnectedFromServer", NetworkDisconnection.Disconnected);
        }

        public static NetworkViewID AllocateViewID() => new NetworkViewID { id = nextViewId++ };

        public static void Destroy(GameObject gameObject) => Object.Destroy(gameObject);

        static void Broadcast(string message, object arg = null)
        {
            foreach (GameObject go in GameObject.live.ToArray())
                if (go && go.activeInHierarchy)
                    go.SendMessage(message, arg, SendMessageOptions.DontRequireReceiver);
        }
    }

    /// <summary>RPCs reach this machine's copy only (the only peer there is).</summary>
    public class NetworkView : Behaviour
    {
        public NetworkViewID viewID { get; set; } = Network.AllocateViewID();

        public Component observed { get; set; }

        public NetworkStateSynchronization stateSynchronization { get; set; } = NetworkStateSynchronization.ReliableDeltaCompressed;

        public bool isMine => true;

        public NetworkPlayer owner => Network.player;

        public void RPC(string name, RPCMode mode, params object[] args)
        {
            bool local = mode == RPCMode.All || mode == RPCMode.AllBuffered || (mode == RPCMode.Server && Network.isServer);
            if (local)
                Deliver(name, args);
        }

        public void RPC(string name, NetworkPlayer target, params object[] args)
        {
            if (target == Network.player)
                Deliver(name, args);
        }

        void Deliver(string name, object[] args)
        {
            foreach (Component c in gameObject.GetComponents<MonoBehaviour>())
            {
                MethodInfo m = c.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                if (m == null)
                    continue;
                ParameterInfo[] ps = m.GetParameters();
                object[] call = args;
                if (ps.Length == args.Length + 1 && ps[ps.Length - 1].ParameterType == typeof(NetworkMessageInfo))
                    call = args.Concat(new object[] { new NetworkMessageInfo { sender = Network.player, networkView = this, timestamp = Network.time } }).ToArray();
                m.Invoke(c, call);
            }
        }
    }

    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }

        public float progress { get; internal set; }

        internal override bool KeepWaiting => !isDone;
    }

    /// <summary>Asset bundles are read from files; assets inside them come back as blank placeholders.</summary>
    public class AssetBundle : Object
    {
        public static AssetBundle CreateFromFile(string path) => File.Exists(path) ? new AssetBundle { name = Path.GetFileName(path) } : null;

        public Object mainAsset => new GameObject(name, true);

        public Object Load(string name) => Resources.Load(name);

        public Object Load(string name, Type type) => Resources.Load(name, type);

        public void Unload(bool unloadAllLoadedObjects) { }
    }

    /// <summary>A real HTTP request: GET without data, POST with it; done when the reply is in.</summary>
    public class WWW : YieldInstruction, IDisposable
    {
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };
        readonly System.Threading.Tasks.Task task;

        public WWW(string url) : this(url, null, null) { }

        public WWW(string url, byte[] postData) : this(url, postData, null) { }

        public WWW(string url, byte[] postData, Hashtable headers)
        {
            this.url = url;
            var request = new HttpRequestMessage(postData == null ? HttpMethod.Get : HttpMethod.Post, url);
            if (postData != null)
                request.Content = new ByteArrayContent(postData);
            if (headers != null)
                foreach (DictionaryEntry h in headers)
                    request.Headers.TryAddWithoutValidation(h.Key.ToString(), Convert.ToString(h.Value));
            task = Fetch(request);
        }

        async System.Threading.Tasks.Task Fetch(HttpRequestMessage request)
        {
            try
            {
                using (HttpResponseMessage response = await client.SendAsync(request).ConfigureAwait(false))
                {
                    var heads = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
                    heads["STATUS"] = "HTTP/" + response.Version + " " + (int)response.StatusCode + " " + response.ReasonPhrase;
                    foreach (var h in response.Headers.Concat(response.Content.Headers))
                        heads[h.Key.ToUpperInvariant()] = string.Join(", ", h.Value);
                    bytes = await response.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
                    responseHeaders = heads;
                    if (!response.IsSuccessStatusCode)
                        error = (int)response.StatusCode + " " + response.ReasonPhrase;
                }
            }
            catch (System.Threading.Tasks.TaskCanceledException)
            {
                error = "The request timed out.";
            }
            catch (Exception e)
            {
                error = e.InnerException?.Message ?? e.Message;
            }
        }

        public string url { get; }

        public bool isDone => task.IsCompleted;

        public float progress => isDone ? 1f : 0f;

        public string error { get; private set; }

        public byte[] bytes { get; private set; } = new byte[0];

        public string text => System.Text.Encoding.UTF8.GetString(bytes);

        public Dictionary<string, string> responseHeaders { get; private set; } = new Dictionary<string, string>();

        internal override bool KeepWaiting => !isDone;

        public static string EscapeURL(string s) => Uri.EscapeDataString(s ?? "");

        public void Dispose() { }
    }
}
