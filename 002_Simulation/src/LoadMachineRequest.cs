/// <summary>
/// Loads the player's current machine: Execute answers from GameDataCache when a model is already
/// cached for the first slot id, and otherwise runs the web service. ParseData stores the returned
/// slot id and machine bytes in the cache. It then routes the success answer through the same cache
/// path, so cached and fresh loads produce their result in the same way.
/// </summary>
internal sealed class LoadMachineRequest : Services.Web.BaseService, Svelto.ServiceLayer.IAnswerOnComplete<MachineLoadResult>, IGarageCommand, Svelto.ServiceLayer.IServiceRequest {
    public LoadMachineRequest() : base(RequestKind.LOAD_MACHINE) {
    }

    public Svelto.ServiceLayer.IServiceRequest SetAnswer(Svelto.ServiceLayer.IServiceAnswer<MachineLoadResult> a) {
        _answer = a;

        return this;
    }

    public override void Execute() {
        // The conditions are evaluated left to right, so slotIds[0] is read only after slotIds is
        // known to be non-null.
        if (GameDataCache.slotIds != null && GameDataCache.garageSlots.ContainsKey(GameDataCache.slotIds[0]) && GameDataCache.garageSlots[GameDataCache.slotIds[0]].machineModel != null)
            AnswerFromCache(_answer as Svelto.ServiceLayer.IServiceAnswer<MachineLoadResult>);
        else
            base.Execute();
    }

    protected override PlayerIOClient.Message SetupMessage() {
        return PlayerIOClient.Message.Create(ResourceStrings.DecodeString(-1506121243));
    }

    void AnswerFromCache(Svelto.ServiceLayer.IServiceAnswer<MachineLoadResult> a) {
        if (a != null && a.succeed != null) {
            var b = new MachineLoadResult();
            uint c = 0;
            if (GameDataCache.slotIds != null) {
                c = GameDataCache.slotIds[0];
            }
            b.hqz = c;
            // The caller receives a new MachineModel constructed from the cached one, not the
            // cached instance itself.
            b.hra = new MachineModel(GameDataCache.garageSlots[c].machineModel);
            a.succeed(b);
        }
    }

    protected override void ParseData(PlayerIOClient.Message a) {
        var b = a.GetUInt(0);
        var c = a.GetByteArray(1);
        MachineModel d = new MachineModel(c);
        // The array is created with one element only when missing; an existing array keeps its
        // length and only index 0 is overwritten.
        if (GameDataCache.slotIds == null) {
            GameDataCache.slotIds = new uint[1];
        }
        GameDataCache.slotIds[0] = b;
        // A slot entry is created on first sight of the id, then its model is replaced on every
        // load.
        if (!GameDataCache.garageSlots.ContainsKey(b)) {
            GameDataCache.garageSlots.Add(b, new GarageSlotData());
        }
        GameDataCache.garageSlots[b].machineModel = d;
        // The answer is sent later through the success callback and reads back the model just
        // stored.
        _onSuccessCallback = () => {
            var e = _answer as Svelto.ServiceLayer.IServiceAnswer<MachineLoadResult>;
            AnswerFromCache(e);
        };
    }
}
