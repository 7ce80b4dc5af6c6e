/*
 * A service request that sends an item id and a level to unlock cubes and turns the reply into a
 * SaveSnapshot. Inject must run before the message is built, and SetAnswer supplies the receiver.
 * ParseData stores a callback in _onSuccessCallback that delivers the snapshot to that receiver.
 */
using System.Collections.Generic;

using PlayerIOClient;

sealed class UnlockCubesRequest: Services.Web.BaseService, Svelto.ServiceLayer.IAnswerOnComplete<SaveSnapshot>, Svelto.ServiceLayer.IServiceRequest<uint[]>, IUnlockRequest, Svelto.ServiceLayer.IServiceRequest
{
    uint                _itemInfoID;

    uint                _itemLevelValue;

    public UnlockCubesRequest() : base(RequestKind.UNLOCK_CUBES) { }

    /// <summary>
    /// Requires at least two elements; only the first two are read, as id and then level.
    /// </summary>
    public void Inject(uint[] _items)
    {
        _itemInfoID = _items[0];

        _itemLevelValue = _items[1];
    }

    public Svelto.ServiceLayer.IServiceRequest SetAnswer(Svelto.ServiceLayer.IServiceAnswer<SaveSnapshot> answer)
    {
        _answer = answer;

        return this;
    }

    protected override Message SetupMessage()
    {
        Message message = Message.Create(ResourceStrings.DecodeString(-1506118228));

        message.Add (_itemInfoID);

        message.Add  (_itemLevelValue);

        return message;
    }

    protected override void ParseData(Message dataMessage)
    {
        uint    dataIndex = 0;

        SaveSnapshot result = new SaveSnapshot();

        // The first int is the response code. Only SUCCESS reads the remapping dictionary into
        // GameDataCache.idRemap and queues the item id in pendingIds. Either way, the snapshot
        // carries a copy of idRemap and every pending id.
        var UnlockCubeID = (ResponseCode)dataMessage.GetInt(dataIndex++);

        if(UnlockCubeID != ResponseCode.SUCCESS)
        {
            result.IsSaved = false;
        }
        else
        {
            result.IsSaved = true;

            dataIndex = MessageReader.ReadUIntDictionary (dataMessage, dataIndex,
                                out GameDataCache.idRemap);

            GameDataCache.pendingIds.Add(_itemInfoID);
        }

        result.Counters    = new Dictionary<uint, uint>(GameDataCache.idRemap);
        result.Values      = GameDataCache.pendingIds.ToArray();

        _onSuccessCallback               = () =>
        {
            var answer = _answer as Svelto.ServiceLayer.IServiceAnswer<SaveSnapshot>;

            if (answer != null && answer.succeed != null)
                answer.succeed.Invoke(result);
        };

    }
}
