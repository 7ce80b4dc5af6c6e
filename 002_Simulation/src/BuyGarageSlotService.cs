/*
 * Buys a garage slot. It sends a request with no arguments and reads back the new soft and hard
 * currency balances and the slot name. It then adds an empty slot to GameDataCache and defers
 * handing the resulting GarageData to the answer.
 */
using PlayerIOClient;
using System.Text;
using Svelto.ServiceLayer;
using Services.Web;
using Svelto.DataStructures;

sealed internal class BuyGarageSlotService : BaseService, IAnswerOnComplete<GarageData>, PurchaseRequest2
{
    public BuyGarageSlotService() : base(RequestKind.BUY_GARAGE_SLOT, 0)
    {
    }

    public IServiceRequest SetAnswer(IServiceAnswer<GarageData> answer)
    {
        _answer = answer;
        return this;
    }

    protected override Message SetupMessage()
    {
        Message mesGetBuy = Message.Create(ResourceStrings.DecodeString(-1506120959));

        return mesGetBuy;
    }

    protected override void ParseData(Message m)
    {
        Balance balance = new Balance();
        balance.softCurrency = m.GetUInt(0);
        balance.hardCurrency = m.GetUInt(1);

        // The cached id array is overwritten with the two balances.
        GameDataCache.sortedIds = new uint[] { balance.softCurrency, balance.hardCurrency };

        // The new slot takes the key equal to the current slot count: with three slots cached, the
        // slot id becomes 3.
        uint index = (uint)GameDataCache.garageSlots.Count;

        var data = new GarageData();
        data.slotId = index;
        data.currencies = new uint[]{balance.softCurrency, balance.hardCurrency};
        data.slotName = m.GetString(2);

        GarageSlotData emptySlot = new GarageSlotData();
        emptySlot.name = data.slotName;
        emptySlot.robotTier = 0;
        emptySlot.numberCubes = 0;
        emptySlot.machineModel = new MachineModel();
        GameDataCache.garageSlots[index] = emptySlot;

        // Stored for the base service to run rather than called here; the closure captures data
        // built above.
        _onSuccessCallback = delegate()
        {
            var successAnswer = _answer as IServiceAnswer<GarageData>;
            if(successAnswer != null)
            {
                if(successAnswer.succeed != null)
                {
                    successAnswer.succeed(data);
                }
            }
        };
    }
}
