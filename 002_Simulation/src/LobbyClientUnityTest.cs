/*
 * Connects on Start and passes results from callbacks to Update through flags, so Update acts on
 * them in the frame loop. OnConnectedCallback records the outcome, and Update then registers to
 * the lobby on success. Error handlers store an error kind that Update logs once per report. Each
 * frame Update also calls ConnectToLobbyService again when the room connector is disconnected and
 * the check interval has passed.
 */
using System;
using UnityEngine;

/// <summary>
/// Performs behaviour to register against the lobby via the Service and then to handle the messgaes
/// sent to it from the lobby service. It also tracks when the client disconnects from the service, e.g. if the
/// service crashes to handles any resulting recovery.
/// </summary>
public sealed class LobbyClientUnityTest : MonoBehaviour, InjectableBehaviour
{
    private bool isSingletonService;
    private bool serviceSuccess = false;
    /// <summary>
    /// Raised by OnConnectedCallback and cleared by Update, which then passes serviceSuccess to
    /// ErrorHandling.
    /// </summary>
    private bool callbackFinished = false;

    private RequestKind errorNr;
    /// <summary>
    /// Set together with errorNr; Update logs the stored kind and clears the flag.
    /// </summary>
    private bool showErrorDialog = false;

    private float lastServiceCheckTime = 0.0f;
    /// <summary>
    /// Seconds that must pass after lastServiceCheckTime before a reconnect is tried.
    /// </summary>
    private float timeBetweenServiceChecks = 30.0f;

    public void OnDependenciesInjected()
    {
    }

    private void Start()
    {
        ConnectToLobbyService();
    }

    private void ConnectToLobbyService()
    {
    }

    private void Update()
    {
        if (callbackFinished)
        {
            callbackFinished = false;
            ErrorHandling(serviceSuccess);
        }

        if (showErrorDialog)
        {
            showErrorDialog = false;
            Debug.LogError("DISCONNECTED FROM LOBBY due to: " + this.errorNr);
        }

        CheckForServiceConnected();
    }

    private void ErrorHandling(bool success)
    {
        if (success)
        {
            RegisterToLobby();
        }
    }

    public void RegisterToLobby()
    {
    }

    private void CheckForServiceConnected()
    {
        // No reconnect is tried while a connection result still waits for Update.
        if (!RoomConnector2.GetInstance().IsConnected() && !this.callbackFinished
            && Time.realtimeSinceStartup - lastServiceCheckTime > timeBetweenServiceChecks)
        {
            lastServiceCheckTime = Time.realtimeSinceStartup;
            ConnectToLobbyService();
        }
    }

    public void ProcessServerResponse(byte[] response)
    {
    }

    private void SendMessages(byte[] response)
    {
        ListenForUpdate();
        HeartBeatMessageToServer();
    }

    private void HeartBeatMessageToServer()
    {
    }

    public void ListenForUpdate()
    {
    }

    private void ClientRegisterHandler(byte[] response)
    {
        string strResponse = System.Text.Encoding.ASCII.GetString(response);
        // The response is ASCII text split on ':'; for example, "LOBBY_LIST:x" logs x, and any
        // other first token is reported as a lost connection.
        string[] strTokens = strResponse.Split(new char[] { ':' });

        if (string.Compare(strTokens[0], "LOBBY_LIST") == 0)
        {
            Debug.LogError("Registered to lobby: " + strTokens[1]);
        }
        else
        {
            this.errorNr = RequestKind.LOBBY_CONNECTION_LOST;
            this.showErrorDialog = true;
        }
    }

    private void ClientLobbyNotAvailable(byte[] response)
    {
        this.errorNr = RequestKind.LOBBY_TEMPORARILY_UNAVAILABLE;
        this.showErrorDialog = true;
    }

    private void DisconnectionHandler(byte[] response)
    {
    }

    /// <summary>
    /// Expects "host:port" text, so "host:9000" stores host in MachineCatalog.DefaultName and 9000
    /// in MachineCatalog.InvalidIndex; a non-numeric port makes int.Parse throw.
    /// </summary>
    private void LobbyInfoHandler(byte[] response)
    {
        string strResponse = System.Text.Encoding.ASCII.GetString(response);
        string[] strTokens = strResponse.Split(new char[] { ':' });

        string ip = strTokens[0];
        int port = int.Parse(strTokens[1]);

        MachineCatalog.DefaultName = ip;
        MachineCatalog.InvalidIndex = port;
    }

    private void LobbyInfoErrorHandler(byte[] response)
    {
    }

    public void OnConnectedCallback(bool success)
    {
        this.callbackFinished = true;
        this.serviceSuccess = success;
    }

    public void UpdateQueuePosition(int queuePosition)
    {
        // A position of -1 means the registration service connection is made; any other value is
        // logged as the queue position.
        if (queuePosition == -1)
        {
            Print.Log("Connected to the registration service");
        }
        else
        {
            Print.Log("Elapsed position in the getLobbyList queue: " + queuePosition);
        }
    }

    private void HandleException(Exception playerIOErrorObject)
    {
        Debug.LogError("we have an exception: " + playerIOErrorObject);
    }

    public void HandleClientError(string errorMessage)
    {
        this.errorNr = RequestKind.LOBBY_CONNECTION_LOST;
        this.showErrorDialog = true;
    }

    public void HandleServerShutdown()
    {
        this.errorNr = RequestKind.LOBBY_CONNECTION_LOST;
        this.showErrorDialog = true;
    }

    /// <summary>
    /// Expects three comma-separated tokens: code, ip and port. It returns true only when both
    /// numbers parse and the code is 0. "1,host,9000" returns false but still fills ip and port,
    /// and a wrong token count leaves ip empty and port at -1.
    /// </summary>
    private bool TryparseMessage(string msg, out string ip, out int port)
    {
        bool success = false;

        ip = string.Empty;
        port = -1;

        string[] tokens = msg.Split(',');
        if (tokens.Length == 3)
        {
            int resultCode = -1;
            ip = tokens[1];
            success = int.TryParse(tokens[0], out resultCode);
            success &= int.TryParse(tokens[2], out port);
            if (success)
            {
                return (resultCode == 0);
            }
        }

        return success;
    }

    private void ServiceUserUnavailableHandler(string ip, int port)
    {
        // The flag ensures this message is logged only the first time.
        if (!this.isSingletonService)
        {
            Print.Log("Cannot connect to service, is another user already connected?");

            this.isSingletonService = true;
        }
    }
}
