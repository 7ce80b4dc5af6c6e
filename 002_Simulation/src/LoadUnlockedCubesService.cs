/*
 * Loads a list of uint IDs from the server and caches it in the static GameDataCache.pendingIds.
 * While that cache is set, Execute answers at once without a request. ClearCache resets it so the
 * next Execute asks the server again. ParseData fills the cache and assigns _onSuccessCallback,
 * which marks the service done and hands out the list.
 */
using Svelto.ServiceLayer;

using System;
using System.Collections.Generic;

using Services.Web;

using PlayerIOClient;

internal sealed class LoadUnlockedCubesService : BaseService , IAnswerOnComplete<List<uint>>, RewardListRequest
{
    event Action<bool> _onComplete;

    bool _isDone;

    public LoadUnlockedCubesService() : base(RequestKind.LOAD_UNLOCKED_CUBES)
    {
        _serviceBehaviour = new Svelto.ServiceLayer.ServiceBehaviour(RequestKind.LOAD_UNLOCKED_CUBES);
    }

    public Svelto.ServiceLayer.IServiceRequest SetAnswer(IServiceAnswer<List<uint>> answer)
    {
        _answer = answer;
        return this;
    }

    public Svelto.Tasks.IAbstractTask OnComplete(Action<bool> callback)
    {
        _onComplete += callback;

        return this;
    }

    public bool isDone
    {
        get
        {
            return _isDone;
        }
    }

    private void setDone(bool isDone)
    {
        _isDone = isDone;
    }

    float _progress;

    public float progress
    {
        get
        {
            return _progress;
        }
    }

    private void setProgress(float progress)
    {
        _progress = progress;
    }

    public void ClearCache()
    {
        GameDataCache.pendingIds = null;
    }

    public override void Execute()
    {
        // A non-null cache takes the local path, so callers get the earlier list until ClearCache
        // runs.
        if (GameDataCache.pendingIds != null)
        {
            Svelto.ServiceLayer.IServiceAnswer<List<uint>> answer = _answer as Svelto.ServiceLayer.IServiceAnswer<List<uint>>;

            OnGetUnlockedCubesSuccessful(answer);
        }
        else
        {
            base.Execute();
        }
    }

    protected override Message SetupMessage()
    {
        return Message.Create(ResourceStrings.DecodeString(-1506118434), new object[0]);
    }

    private void OnGetUnlockedCubesSuccessful(IServiceAnswer<List<uint>> answer)
    {
        setDone(true);
        setProgress(1);

        if (answer != null)
        {
            if (answer.succeed != null)
            {
                // Callers get a copy, so changing it leaves the cache as it was.
                answer.succeed(new List<uint>(GameDataCache.pendingIds));
            }
        }

        if (_onComplete != null)
        {
            _onComplete(true);
        }
    }

    /// <summary>
    /// The reply holds a count at index 0 and the IDs after it. For the values 3, a, b, c, the
    /// count is 3 and a, b and c are read from indices 1 to 3.
    /// </summary>
    protected override void ParseData(PlayerIOClient.Message data)
    {
        int count = data.GetInt(0);

        uint offset = (uint)1;

        GameDataCache.pendingIds = new List<uint>(count);

        for (int i = 0; i < count; i++)
        {
            GameDataCache.pendingIds.Add(data.GetUInt((uint)i + offset));
        }

        _onSuccessCallback = () =>
        {
            Svelto.ServiceLayer.IServiceAnswer<List<uint>> answer = _answer as Svelto.ServiceLayer.IServiceAnswer<List<uint>>;

            OnGetUnlockedCubesSuccessful(answer);
        };
    }
}
