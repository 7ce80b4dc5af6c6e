/*
 * Builds the request factory's table at construction, pairing each request key type with the
 * concrete class created for it. Relations with a third type argument take a creation parameter of
 * that type, as InventoryModel uses with Create<IInventoryUpdateRequest, Dictionary<uint,
 * uint>>(amounts). Two-argument relations match the parameterless Create, as with RewardRequest.
 * Keys are mostly interfaces, but some are classes such as ServiceRequestBase or PurchaseRequest.
 */
using System.Collections.Generic;
using Svelto.ServiceLayer;

internal class ServiceRelationRegistry : ServiceRequestFactory
{
    public ServiceRelationRegistry()
    {
        // Several keys share the uint parameter type; each is still resolved by its own key type.
        this.AddRelation<IUintRequestA, UintRequestA, uint>();
        this.AddRelation<IDataRequestA, DataRequestA, RequestDataA>();
        this.AddRelation<IDataRequestB, DataRequestB, RequestDataB>();
        this.AddRelation<ICounterRequest, CounterRequest, CounterToken>();
        this.AddRelation<IResetGarageSlotRequest, ResetGarageSlotRequest, uint>();
        this.AddRelation<IGarageCommand, LoadMachineRequest>();
        this.AddRelation<IPlainRequestA, PlainRequestA>();
        this.AddRelation<IRequestHandler, AnswerCompleteRequest, float>();
        this.AddRelation<IPlainRequestB, PlainRequestB>();
        this.AddRelation<IItemDataRequest, RobotShopItemDataRequest, uint>();
        this.AddRelation<IBuyRobotRequest, BuyRobotRequest, uint>();
        this.AddRelation<AssetBundleService, AssetBundleLoadRequest, string>();
        this.AddRelation<RPTotalRequest, RPTotalLoadRequest, bool>();
        this.AddRelation<IPlainRequestC, PlainRequestC>();
        this.AddRelation<IPlainRequestD, PlainRequestD>();
        this.AddRelation<IBytesRequest, BytesRequest, byte[]>();
        this.AddRelation<IPlainRequestE, PlainRequestE>();
        this.AddRelation<IPlainRequestF, PlainRequestF>();
        this.AddRelation<IProgressTask, ServerLoadBalancingTask>();
        this.AddRelation<IBalanceRequest, LoadCatalogRequest>();
        this.AddRelation<CubeTypeRequest, CubeListLoadTask>();
        this.AddRelation<ItemCatalogRequest, ItemCatalogLoadRequest>();
        this.AddRelation<CubeColorRequest, TechTreeService>();
        // Used by InventoryModel.RequestUpdate, whose answer handler expects ResourceBalanceData.
        this.AddRelation<IInventoryUpdateRequest, InventoryUpdateRequest, Dictionary<uint, uint>>();
        this.AddRelation<LevelUpDataRequest, LevelUpDataRequest2>();
        this.AddRelation<RewardListRequest, LoadUnlockedCubesService>();
        this.AddRelation<IUnlockRequest, UnlockCubesRequest, uint[]>();
        this.AddRelation<ServerConfigCachedRequest, ServerConfigCachedLoadRequest, ServerConfig>();
        this.AddRelation<ServerConfigRequest, EmptyAnswerRequest>();
        this.AddRelation<IDailyPlayBonusRequest, DailyPlayBonusService>();
        // Used by InventoryModel.InitAvailabilities, whose answer handler expects a CountTable.
        this.AddRelation<RewardRequest, RewardLoadRequest>();
        // Takes the same Dictionary<uint, uint> parameter type as the inventory update relation.
        this.AddRelation<PurchaseRequest, PurchaseItemsRequest, Dictionary<uint, uint>>();
        this.AddRelation<IInjectableRequest, InjectableWebRequest, WebRequestData>();
        this.AddRelation<IFetchCommand, FetchSlotCountsRequest>();
        // Base-class keys are registered like interface keys: ServiceRequestBase2 maps to
        // SucceedOnlyRequest here, and ServiceRequestBase maps to LoadTierDataTask further down.
        this.AddRelation<ServiceRequestBase2, SucceedOnlyRequest>();
        this.AddRelation<ILoadTechTreeTask, LoadTechTreeTask>();
        this.AddRelation<PurchaseRequest2, BuyGarageSlotService>();
        this.AddRelation<SettingsRequest, SettingsSaveRequest, InputFlags>();
        this.AddRelation<GalaxyCashEntryPointsRequest, CashPointsLoader>();
        this.AddRelation<PurchaseRequest3, BuyCoinsService, PlayerSessionInfo>();
        this.AddRelation<PurchaseConfirmation, FinaliseSteamTransactionService>();
        this.AddRelation<RPTotalStateRequest, RPTotalStateLoadRequest>();
        this.AddRelation<ServiceRequestBase, LoadTierDataTask>();
        // ServerTimeRequest here and IServerTimeRequest below are separate keys with different
        // implementations, so a caller must use the exact key type.
        this.AddRelation<ServerTimeRequest, ReportWinService>();
        this.AddRelation<IServiceInjector, ServiceInjectorRequest, LoseReasonHolder>();
        this.AddRelation<IServerTimeRequest, RetrieveServerTimeRequest>();
        this.AddRelation<IPlayerCountsService, PlayerCountsService>();
        this.AddRelation<IPlayerCountRequest, PlayerCountRequest>();
        this.AddRelation<IUintRequestB, UintRequestB, uint>();
        this.AddRelation<TimeSpanRequest, TimeSpanLoadRequest>();
        this.AddRelation<IServiceCommand, PremiumPackLoadTask, int>();
        this.AddRelation<IChatSettingsService, ChatSettingsService>();
        this.AddRelation<IOptionEntryRequest, OptionEntryRequest, OptionEntry>();
        this.AddRelation<ReloadGarageRequest, ReloadGarageLoadRequest>();
        this.AddRelation<IBonusRequest, LastGameBonusRequest>();
        this.AddRelation<SellRobotRequest, SellRobotLoadRequest, uint>();
        this.AddRelation<IPlainRequestG, PlainRequestG>();
        this.AddRelation<IPlainRequestH, PlainRequestH>();
        this.AddRelation<IUintRequestC, UintRequestC, uint>();
        this.AddRelation<IRequestMarker, FriendScoresRequest, uint>();
        this.AddRelation<IBonusRequest2, KillChainBonusRequest, float>();
        this.AddRelation<CooldownRequest, CooldownLoadRequest>();
        this.AddRelation<ITierListRequest, TierListRequest, List<string>>();
        this.AddRelation<PromoCodeRequest, PromoCodeLoadRequest, string>();
        this.AddRelation<IApplyPromoCodeRequest, ApplyPromoCodeRequest, string>();
    }
}
