/*
 * Keeps a Photon load-balancing connection in one room and forwards its traffic to registered
 * observers. The client first gets a token through a PlayerIO session, then connects to Photon
 * with that token as its authentication parameters. On success it starts two loops: a Unity
 * coroutine that pumps Service() and a worker-thread runner that sends only acks. Reaching the
 * master server joins or creates the room, and joining marks the client ready. Operations sent
 * before the join are held until the join happens or connection attempts reach 10. Disconnects
 * tear down both loops and, for listed causes, schedule another attempt.
 */
using ExitGames.Client.Photon.LoadBalancing;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using ExitGames.Client.Photon;
using PlayerIOClient;

sealed class LobbyClient : LoadBalancingClient
{
    /// <summary>
    /// The connection starts immediately, and roomNamePrefix doubles as the Photon nickname.
    /// </summary>
    public LobbyClient(string roomNamePrefix) : base(ConnectionProtocol.Udp)
    {
        // The config value replaces the default serverAddress only when the save file exists.
        if (XmlConfigReader.SaveFileExists())
            serverAddress = XmlConfigReader.LookupXmlValue(ResourceStrings.DecodeString(-1506104063));

        namePrefix = roomNamePrefix;

        // Only these three states trigger work; any other state change is ignored.
        OnStateChangeAction = delegate (ClientState state)
        {
            switch (state)
            {
                case ClientState.ConnectedToMaster:
                    OnConnectedToMaster();
                    break;
                case ClientState.Joined:
                    OnJoined();
                    break;
                case ClientState.Disconnected:
                    OnDisconnected();
                    break;
            }
        };

        reconnectAllowed = true;
        connectAttempts = 0;
        StartConnection(roomNamePrefix, serverAddress, ResourceStrings.DecodeString(-1506104125), ResourceStrings.DecodeString(-1506104129));
    }

    public string GetRoomNamePrefix()
    {
        return namePrefix;
    }

    /// <summary>
    /// The observer is added to the list before onCreated runs, so responses and events dispatched
    /// after that point reach it.
    /// </summary>
    public void CreateObserver(Action<FriendPhotonRouter> onCreated)
    {
        var observer = new FriendPhotonRouter(this);
        observers.Add(observer);
        onCreated(observer);
    }

    public void RemoveObserver(FriendPhotonRouter observer)
    {
        observers.Remove(observer);
    }

    /// <summary>
    /// Coroutines are stopped before the host GameObject is destroyed, and observers are cleared so
    /// nothing is dispatched to them afterwards.
    /// </summary>
    public void Shutdown()
    {
        Print.Log(ResourceStrings.DecodeString(-1506103834));
        Disconnect();
        if (ackRunner != null)
            ackRunner.StopAllCoroutines();

        if (backgroundLoop != null)
        {
            backgroundLoop.GetComponent<ApplicationQuitHandler>().StopAllCoroutines();
            UnityEngine.Object.Destroy(backgroundLoop);
            backgroundLoop = null;
        }

        observers.Clear();
    }

    public void SendOperation(OperationRequest request, Action<string> onError)
    {
        if (isJoined)
        {
            SendOperationNow(request, onError);
            return;
        }
        QueueOperation(request, onError);
    }

    /// <summary>
    /// Pause and resume do nothing while ackRunner is null, which is the case before a successful
    /// Connect and after a disconnect.
    /// </summary>
    public void ResumeTaskRunner()
    {
        if (ackRunner != null)
            ackRunner.paused = false;
    }
    public void PauseTaskRunner()
    {
        if (ackRunner != null)
            ackRunner.paused = true;
    }

    /// <summary>
    /// Every call counts toward the limit of 10 attempts checked by WaitForConnection and
    /// OnDisconnected; the Photon connect happens later, only once the token arrives.
    /// </summary>
    void StartConnection(string nickName, string address, string appId, string appVersion)
    {
        connectAttempts++;
        RequestAuthToken(delegate (string token)
        {
            ConnectToServer(token, nickName, address, appId, appVersion);
        });
    }

    void RequestAuthToken(Action<string> onToken)
    {
        // The reply handler is registered before the request is sent, so the reply cannot arrive
        // unhandled. The token is read from the reply's first element. A send failure is only
        // logged, and onToken is then never called.
        ServerConnector.GetInstance().ConnectSession(delegate (RoomConnection2 connection)
        {
            connection.AddMessageHandler(new string[]
            {
                ResourceStrings.DecodeString(-1506104154)
            }, delegate (object sender, Message message)
            {
                var token = (string)message[0u];
                onToken(token);
            });
            var ping = Message.Create(ResourceStrings.DecodeString(-1506104154), GetRoomNamePrefix());
            connection.Send(ping, delegate (Exception error)
            {
                Print.LogWarning(ResourceStrings.DecodeString(-1506104173));
            });
        }, OnConfigError);
    }

    void ConnectToServer(string token, string nickName, string address, string appId, string appVersion)
    {
        // The client does not join the lobby on reaching the master server, so OnConnectedToMaster
        // can go straight to the room join.
        AutoJoinLobby = false;
        var authValues = new AuthenticationValues();
        authValues.AuthParameters = token;
        if (Connect(address, appId, appVersion, nickName, authValues))
        {
            Print.Log(ResourceStrings.DecodeString(-1506103869));
            // A hidden GameObject that survives scene loads hosts the coroutine that calls
            // Service() every 0.1 seconds.
            backgroundLoop = new GameObject(ResourceStrings.DecodeString(-1506103899));
            backgroundLoop.hideFlags = HideFlags.HideInHierarchy;
            UnityEngine.Object.DontDestroyOnLoad(backgroundLoop);
            MonoBehaviour helper = backgroundLoop.AddComponent<ApplicationQuitHandler>();
            helper.StartCoroutine(ServiceLoop());

            // Acks go out every 0.2 seconds on a separate thread, but the runner starts paused and
            // sends nothing until ResumeTaskRunner is called.
            ackRunner = new Svelto.Tasks.MultiThreadRunner();

            ackRunner.StartCoroutine(AckLoop(), true);
            ackRunner.paused = true;
        }
        Print.LogWarning(ResourceStrings.DecodeString(-1506103929));
    }

    IEnumerator ServiceLoop()
    {
        while (true)
        {
            Service();
            yield return new WaitForSeconds(0.1f);
        }
    }

    IEnumerator AckLoop()
    {
        while (true)
        {
            loadBalancingPeer.SendAcksOnly();
            yield return new WaitForSeconds(0.2f);
        }
    }

    void OnConnectedToMaster()
    {
        Print.Log(ResourceStrings.DecodeString(-1506104733));
        var options = new RoomOptions();
        // The room name is the prefix plus a fixed suffix, so every client using the same prefix
        // lands in the same room.
        if (OpJoinOrCreateRoom(GetRoomNamePrefix() + ResourceStrings.DecodeString(-1506104778), 0, options))
            Print.Log(ResourceStrings.DecodeString(-1506104776));
    }

    void OnJoined()
    {
        // isJoined is the flag SendOperation and WaitForConnection check. Resetting the counter
        // gives later disconnects a fresh set of 10 attempts.
        isJoined = true;
        Print.Log(ResourceStrings.DecodeString(-1506104829));
        NetworkConnectionManager.GetInstance().InvokeReadyCallbacks();
        connectAttempts = 0;
    }

    IEnumerator DelayedReconnect()
    {
        yield return new WaitForSeconds(0.25f);
        StartConnection(GetRoomNamePrefix(), serverAddress, ResourceStrings.DecodeString(-1506104125), ResourceStrings.DecodeString(-1506104129));
    }

    void QueueOperation(OperationRequest request, Action<string> onError)
    {
        // A new connection is started only when fully disconnected, with the counter reset.
        // Otherwise the wait relies on whatever attempt is already in progress.
        if (State == ClientState.Disconnected)
        {
            connectAttempts = 0;
            StartConnection(GetRoomNamePrefix(), serverAddress, ResourceStrings.DecodeString(-1506104125), ResourceStrings.DecodeString(-1506104129));
        }
        TaskRunner.Instance.Run(WaitForConnection(delegate
        {
            SendOperationNow(request, onError);
        }, onError));
    }

    /// <summary>
    /// Polls once per frame. For example, the first attempt sets the counter to 1; nine failed
    /// reconnects from OnDisconnected raise it to 10, the loop ends and onFailure is called. A join
    /// resets the counter to 0, so a joined client always takes the success branch.
    /// </summary>
    IEnumerator WaitForConnection(Action onSuccess, Action<string> onFailure)
    {
        while (!isJoined && connectAttempts < 10)
            yield return null;

        if (connectAttempts == 10)
        {
            Print.LogWarning(ResourceStrings.DecodeString(-1506103937));
            onFailure(ResourceStrings.DecodeString(-1506103975));
        }
        else
        {
            onSuccess();
        }
    }

    void SendOperationNow(OperationRequest request, Action<string> onError)
    {
        // The operation is sent reliably. A false result means it was not queued; the caller is
        // told through onError and there is no retry.
        var sent = loadBalancingPeer.OpCustom(request.OperationCode, request.Parameters, true);
        if (!sent)
        {
            Print.LogWarning(ResourceStrings.DecodeString(-1506104606));
            onError(ResourceStrings.DecodeString(-1506104637));
            return;
        }
    }

    /// <summary>
    /// This default is used unless the constructor finds an address in the config file.
    /// </summary>
    private string serverAddress = ResourceStrings.DecodeString(-1506104025);
    private string namePrefix;
    private bool isJoined;
    private Svelto.Tasks.MultiThreadRunner ackRunner;
    private GameObject backgroundLoop;
    /// <summary>
    /// Cleared only by an event with code 7, which stops all automatic reconnects.
    /// </summary>
    private bool reconnectAllowed = true;
    private int connectAttempts;
    private List<FriendPhotonRouter> observers = new List<FriendPhotonRouter>();
    /// <summary>
    /// Each observer sees every response before the base class handles it.
    /// </summary>
    public override void OnOperationResponse(OperationResponse response)
    {
        foreach (var observer in observers)
        {
            observer.DispatchResponse(response);
        }
        base.OnOperationResponse(response);
    }

    public override void OnEvent(EventData eventData)
    {
        // An event with code 7 disconnects, shows an error window whose button does nothing, and
        // blocks reconnects. It is consumed here and reaches neither the observers nor the base
        // class.
        if (eventData.Code == 7)
        {
            Disconnect();
            var title = ResourceStrings.DecodeString(-1506104659);
            var description = ResourceStrings.DecodeString(-1506104702);
            var button = ResourceStrings.DecodeString(-1506104493);
            ErrorWindow.ShowErrorWindow(new GenericErrorData(title, description, button, delegate
            {
            }));
            reconnectAllowed = false;
            return;
        }
        foreach (var observer in observers)
        {
            observer.DispatchEvent(eventData);
        }
        base.OnEvent(eventData);
    }

    public override void DebugReturn(DebugLevel level, string message)
    {
        // Only error-level library messages are logged; all other levels are dropped.
        if (level != DebugLevel.ERROR)
            return;
        Debug.LogError(ResourceStrings.DecodeString(-1506104505) + message);
    }

    void OnDisconnected()
    {
        Print.LogWarning(ResourceStrings.DecodeString(-1506104518));
        // Clearing isJoined makes later SendOperation calls queue instead of sending. ackRunner is
        // nulled so pause and resume become no-ops.
        isJoined = false;
        NetworkConnectionManager.GetInstance().InvokeDisconnectCallbacks();
        if (backgroundLoop != null)
        {
            UnityEngine.Object.Destroy(backgroundLoop);
            backgroundLoop = null;
        }
        if (ackRunner != null)
        {
            ackRunner.StopAllCoroutines();
            ackRunner = null;
        }

        // The listed causes schedule a reconnect 0.25 seconds later while reconnects are allowed
        // and fewer than 10 attempts have been made; otherwise the cause is logged. Causes not
        // listed neither reconnect nor log.
        var logCause = false;
        switch (DisconnectedCause)
        {
            case DisconnectCause.None:
            case DisconnectCause.DisconnectByServerUserLimit:
            case DisconnectCause.ExceptionOnConnect:
            case DisconnectCause.DisconnectByServer:
            case DisconnectCause.TimeoutDisconnect:
            case DisconnectCause.Exception:
            case DisconnectCause.InvalidAuthentication:
            case DisconnectCause.MaxCcuReached:
            case DisconnectCause.InvalidRegion:
            case DisconnectCause.OperationNotAllowedInCurrentState:
            case DisconnectCause.CustomAuthenticationFailed:
                if (reconnectAllowed && connectAttempts < 10)
                {
                    Print.LogWarning(ResourceStrings.DecodeString(-1506104560));
                    TaskRunner.Instance.Run(DelayedReconnect());
                }
                else
                {
                    logCause = true;
                }
                break;
        }
        if (logCause)
            Debug.LogError(ResourceStrings.DecodeString(-1506104342) + DisconnectedCause);
    }

    /// <summary>
    /// Only logs, whatever the retry flag says. No token follows, so the attempt already counted by
    /// StartConnection never connects.
    /// </summary>
    static void OnConfigError(Exception error, bool retry)
    {
        Print.LogWarning(ResourceStrings.DecodeString(-1506104410));
    }
}
