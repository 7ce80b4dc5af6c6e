/*
 * Fetches a table of uint values from the server into GameDataCache.priceMap and reports the
 * result. If the cache is already filled, Execute completes at once. Otherwise it gets a client,
 * opens a session, registers a handler for the reply type and sends a request. The reply is parsed
 * into a map keyed from 1, stored in the cache and passed to the answer's succeed callback and the
 * listeners. Failures go through TriggerFail, which queues logging and ServiceBehaviour.Failed
 * onto MainThreadCaller.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Svelto.ServiceLayer;
using Svelto.Tasks;
using PlayerIOClient;
using Debug = UnityEngine.Debug;
#region LoadLoadBalancingServers
sealed class ServerLoadBalancingTask : IAnswerOnComplete<IdMap>, IProgressTask, IServiceRequest, IAbstractTask, ITask
{
    ServiceBehaviour _serviceBehaviour;

    IServiceAnswer<IdMap> _answerLoadLoadBalancingServers;

    System.Action<bool> _onDone;
    /// <summary>
    /// MethodImplOptions.Synchronized makes each call hold a lock on this instance while the
    /// delegate is combined.
    /// </summary>
    [MethodImpl(MethodImplOptions.Synchronized)]
    public void AddCompleteListener(System.Action<bool> a) { _onDone += a; }

    [MethodImpl(MethodImplOptions.Synchronized)]
    public void RemoveCompleteListener(System.Action<bool> a) { _onDone -= a; }

    bool _isDone;
    public bool isDone { get { return _isDone; } }

    void isDone2(bool a) { _isDone = a; }

    float _progress;
    public float progress { get { return _progress; } }

    void saveProgress(float a) { _progress = a; }

    public IAbstractTask OnComplete(System.Action<bool> a) { _onDone += a; return this; }

    public IServiceRequest SetAnswer(IServiceAnswer<IdMap> a) { _answerLoadLoadBalancingServers = a; return this; }

    public ServerLoadBalancingTask()
    {
        Init();
    }

    public void Execute()
    {
        // With a cached map, IsDone runs inside Execute itself, so listeners and the answer must
        // be set before Execute.
        if (GameDataCache.priceMap == null)
            ServerConnector.GetInstance().RunWithClient(OnClientReady);
        else
            IsDone();
    }

    void OnClientReady(Client client)
    {
        // Retry reruns the session request with the same client.
        _serviceBehaviour.Retry = () => OnClientReady(client);

        ServerConnector.GetInstance().ConnectSession(delegate(RoomConnection2 connection)
        {
            try
            {
                // The request carries a fresh Guid string as its argument.
                var msg = Message.Create("load-loadbalancing-servers", Guid.NewGuid().ToString());

                // The handler is registered before Send, so a handler for the reply type exists by
                // the time the request goes out.
                connection.AddMessageHandler(new[] {msg.Type}, delegate(object sender, Message message)
                {
                    IsServersInfoReturned(message);
                });

                // The send callback does nothing; completion is driven only by the reply handler.
                connection.Send(msg, (a) =>
                {
                });
            }
            catch (Exception ex)
            {
                isFailed2(ex);
            }
        }, (a, b) =>
        {
            // A connection failure is reported with the callback's own flag as the online
            // argument.
            _serviceBehaviour.reasonID = FailureReason.SERVER_WAS_UNABLE_TO_REPLY;
            TriggerFail(a, b);
        });
    }

    void Init()
    {
        _serviceBehaviour = new ServiceBehaviour(RequestKind.LOAD_LOADBALANCING);
    }

    void IsServersInfoReturned(Message message)
    {
        // ServiceTryCatch gets the parse, IsDone as the follow-up, and an error handler that marks
        // the data corrupted.
        ServiceTryCatch.TryCatch(this, delegate { LoadFileInDictionary(message); }, IsDone, (ex) =>
        {
            _serviceBehaviour.reasonID = FailureReason.DATA_CORRUPTED;
            isFailed2(ex);
        });
    }

    void IsDone()
    {
        isDone2(true);
        saveProgress(1f);

        if (_answerLoadLoadBalancingServers != null && _answerLoadLoadBalancingServers.succeed != null)
            _answerLoadLoadBalancingServers.succeed(new IdMap(GameDataCache.priceMap));

        if (_onDone != null)
            _onDone(true);
    }

    void isFailed2(PlayerIOError error)
    {
        _serviceBehaviour.reasonID = FailureReason.SERVER_WAS_UNABLE_TO_REPLY;

        TriggerFail(error, true);
    }

    void isFailed2(Exception exception)
    {
        TriggerFail(exception, false);
    }
    /// <summary>
    /// online is true only for failures reported by the connection callback; caught exceptions pass
    /// false.
    /// </summary>
    void TriggerFail(Exception exception, bool online)
    {
        MainThreadCaller.Instance.PushAction(delegate
        {
            Debug.LogError("!!!! ANSWER LOAD LOADBALANCING SERVERS EXCEPTION: " + exception.Message);
            Debug.LogError(">>> " + exception.StackTrace);
            _serviceBehaviour.Failed(exception, _answerLoadLoadBalancingServers, online);
        });
    }
    void LoadFileInDictionary(Message m)
    {
        // The cache is replaced only after parsing completes, so a parse that throws partway
        // leaves no partly filled map behind.
        var map = new Dictionary<uint, uint>();

        uint at = 0;

        // The reply holds a count at index 0 followed by that many uints. For [3, 10, 20, 30] the
        // map is {1:10, 2:20, 3:30}; a count of 0 gives an empty map.
        uint count = m.GetUInt(at++);
        for (uint i = 1; i <= count; i++)
        {
            uint v = m.GetUInt(at++);

            map.Add(i, v);
        }

        GameDataCache.priceMap = map;
    }
}
#endregion
