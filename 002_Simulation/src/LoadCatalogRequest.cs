using PlayerIOClient;
using Svelto.ServiceLayer;
using Svelto.Tasks;
using System;
using System.Collections.Generic;
using UnityEngine;

internal sealed class LoadCatalogRequest : IAnswerOnComplete<CatalogResult>, IBalanceRequest
{
    IServiceAnswer<CatalogResult> _answer;
    Action<bool> _onCompleteCallback;
    ServiceBehaviour _serviceBehaviour =
        new ServiceBehaviour(RequestKind.LOAD_CATALOG);
    Message _messageCart;
    Message _messageBag;

    bool _isDone;
    public bool isDone
    {
        get { return _isDone; }
        private set
        {
            _isDone = value;
        }
    }

    float _progress;
    public float progress
    {
        get { return _progress; }
        private set
        {
            _progress = value;
        }
    }

    public IAbstractTask OnComplete(Action<bool> onCompleteCallback_)
    {
        _onCompleteCallback += onCompleteCallback_;
        return this;
    }

    public IServiceRequest SetAnswer(IServiceAnswer<CatalogResult> answer_)
    {
        _answer = answer_;
        return this;
    }

    public void Execute()
    {
        // When both cached tables are present the server is skipped and the cached data is
        // answered at once.
        if (GameDataCache.cubeBalances == null || GameDataCache.itemWeights == null)
        {
            CallGalaxyCatalogFromServer();
        }
        else
        {
            OnSuccess();
        }
    }

    void CallGalaxyCatalogFromServer()
    {
        _serviceBehaviour.Retry = () => CallGalaxyCatalogFromServer();

        ServerConnector.GetInstance().RunWithClient((Client client_) =>
        {
            // The cart and bag sessions load in parallel. Whichever arrives second triggers the
            // conversion through LoadedAllInformation.
            ServerConnector.GetInstance().ConnectSession(LoadPlayerCart, OnGalaxyCashCatalogFail);

            ServerConnector.GetInstance().ConnectSession(LoadPlayerBag, OnGalaxyCashCatalogFail);
        });
    }

    void LoadedWhatWeNeeded(object sender_, Message message_)
    {
        _messageBag = message_;

        LoadedAllInformation();
    }

    void LoadedAllInformation()
    {
        // This runs once per message. Nothing happens until both messages have arrived.
        if (_messageCart != null && _messageBag != null)
        {
            ServiceTryCatch.TryCatch(this,
            () => ConvertPlayerIODataIntoDictionary(),
            () => OnSuccess(),
            (exception_) => { _serviceBehaviour.reasonID = FailureReason.DATA_CORRUPTED; OnGalaxyCashCatalogFail(exception_); });
        }
    }

    void OnSuccess()
    {
        // Completion flags are set before the callbacks run, so callers who check isDone during a
        // callback see true.
        isDone = true;
        progress = 1;

        if (_onCompleteCallback != null)
        {
            _onCompleteCallback(true);
        }

        if (_answer != null && _answer.succeed != null)
        {
            // The answer gets a copy of the cached balances, so changes made by the caller do not
            // reach GameDataCache. Only the first weight is passed on.
            CatalogResult answerData = new CatalogResult(
                new Dictionary<CubeTypeID, Balance>(GameDataCache.cubeBalances),
                GameDataCache.itemWeights[0]
                );
            _answer.succeed(answerData);
        }
    }

    void OnGalaxyCashCatalogFail(Exception exception_, bool isServerException_ = false)
    {
        // Logging and failure reporting are moved to the main thread, since the exception may come
        // from a network callback.
        MainThreadCaller.Instance.PushAction(() =>
        {
            Debug.LogError(ResourceStrings.DecodeString(-1506121354) + exception_.Message);
            Debug.LogError(ResourceStrings.DecodeString(-1506110516) + exception_.StackTrace);

            _serviceBehaviour.Failed(exception_, _answer, isServerException_);
        });
    }

    void LoadPlayerCart(RoomConnection2 connection_)
    {
        try
        {
            Message m = Message.Create(ResourceStrings.DecodeString(-1506121391), System.Guid.NewGuid().ToString());
            connection_.AddMessageHandler(new string[] { m.Type },
                delegate(object sender_, Message message_)
                {
                    _messageCart = message_;
                    LoadedAllInformation();
                }
            );

            connection_.Send(m, (exception_) => { });
        }
        catch (Exception exception_) { OnGalaxyCashCatalogFail(exception_); }
    }
    
    void LoadPlayerBag(RoomConnection2 connection_)
    {
        try
        {
            Message m = Message.Create(ResourceStrings.DecodeString(-1506121397), System.Guid.NewGuid().ToString());
            connection_.AddMessageHandler(new string[] { m.Type }, LoadedWhatWeNeeded);

            connection_.Send(m, (exception_) => { });
        }
        catch (Exception exception_) { OnGalaxyCashCatalogFail(exception_); }
    }

    void ConvertPlayerIODataIntoDictionary()
    {
        Dictionary<CubeTypeID, Balance> products = new Dictionary<CubeTypeID, Balance>();

        uint index = 0;
        // Cart layout: an entry count at index 0, then four fields per entry (id, amount, price,
        // deal flag). With 2 entries that means indices 1 to 8.
        for (int iMax = _messageCart.GetInt(index++), i = 0; i < iMax; ++i)
        {
            uint id = _messageCart.GetUInt(index++);
            uint amount = _messageCart.GetUInt(index++);
            uint price = _messageCart.GetUInt(index++);
            bool hasActiveDeal = _messageCart.GetBoolean(index++);

            // Dictionary.Add throws on a duplicate id; the caller's TryCatch turns this into a
            // DATA_CORRUPTED failure.
            products.Add((CubeTypeID)id, new Balance(amount, price, hasActiveDeal));
        }

        // The cache is written only after every entry has parsed, so a malformed message leaves
        // the previous cache in place.
        GameDataCache.cubeBalances = products;
        GameDataCache.itemWeights = new float[] { _messageBag.GetFloat(0) };
    }
}
