using System;
using System.Runtime.CompilerServices;
using Svelto.Context;
using Svelto.IoC;
using Svelto.ServiceLayer;
using UnityEngine;

/// <summary>
/// Screen for buying premium currency with real money; the view is supplied through SetView and
/// every call into atmView assumes it has been set.
/// </summary>
internal class GalaxyCashScreen : GuiScreen, IScreenComponent, Framework.ES.IComponent
{
    protected IGalaxyCashATMView atmView;
    protected GameObject loadingIndicator;
    /// <summary>
    /// Both entry point IDs start at the USD values, so a purchase begun before SetCurrency runs
    /// still has IDs to use.
    /// </summary>
    private string _usdEntryPointID = ResourceStrings.DecodeString(-1506095374); //Default is in case the user opens the page before it's loaded
    private string _premiumCurrencyEntryPointID = ResourceStrings.DecodeString(-1506095368);
    private GalaxyCashEntryPointTable _cachedEntryPointTable;
    private uint _currentItemId;
    private Action _onOpen = delegate { };
    private IServiceRequestFactory _requestFactory;
    private GameObjectFactory _objectFactory;
    private CoinPurchaseController _loadingController;
    private GuiScreenManager _screenManager;

    /// <summary>
    /// Despite the name, listeners added here run when the screen opens, not when it closes.
    /// </summary>
    [MethodImpl(MethodImplOptions.Synchronized)]
    public void AddCloseListener(Action listener)
    {
        _onOpen += listener;
    }

    [MethodImpl(MethodImplOptions.Synchronized)]
    public void RemoveCloseListener(Action listener)
    {
        _onOpen -= listener;
    }

    [Inject]
    public IServiceRequestFactory RequestFactory
    {
        private get { return _requestFactory; }
        set { _requestFactory = value; }
    }

    [Inject]
    public GameObjectFactory ObjectFactory
    {
        protected get { return _objectFactory; }
        set
        {
            _objectFactory = value;
        }
    }

    [Inject]
    public CoinPurchaseController LoadingController
    {
        private get { return _loadingController; }
        set { _loadingController = value; }
    }
    
    [Inject]
    public GuiScreenManager ScreenManager
    {
        private get { return _screenManager; }
        set { _screenManager = value; }
    }

    public GuiScreens GetGuiScreen() { return GuiScreens.GalaxyCash; }
    public TopBarStyle GetTopBarStyle() { return TopBarStyle.FullScreenInterface; }
    public ShortCutMode GetShortCutMode() { return ShortCutMode.OnlyGUINoSwitching; }
    public bool ShowsCursor() { return true; }


    public void SetView(IGalaxyCashATMView galaxyCashATMView_)
    {
        atmView = galaxyCashATMView_;
        // The view is hidden first, then the price list request is sent, so the entry points are
        // filled in while the view is not shown.
        CloseScreen();
        CheckEntryPoints();
    }

    public void ReceivedResponseForPurchaseWithRealMoney()
    {
        SwitchToStandardGui();
    }

    protected virtual void SwitchToStandardGui()
    {
        atmView.SwitchToStandard();
    }

    void CheckEntryPoints()
    {
        GalaxyCashEntryPointsRequest request = RequestFactory.Create<GalaxyCashEntryPointsRequest>();
        request.SetAnswer(new ServiceAnswer<GalaxyCashEntryPointTable>(OnSuccessLoadEntryPoints, OnFail));
        request.Execute();
    }

    void OnPurchaseItemSucceed()
    {
        LoadingController.RefreshAndCharge(HideBusyIcon, _currentItemId);
    }

    void OnFail(ServiceBehaviour failReason)
    {
        HideBusyIcon();
        ErrorWindow.ShowStandardErrorWindow(failReason);
    }

    void OnSuccessLoadEntryPoints(GalaxyCashEntryPointTable combos)
    {
        atmView.DisplayGalaxyCashEntryPoints(combos, _premiumCurrencyEntryPointID, _usdEntryPointID);
        // The table is cached so SetCurrency can redraw without another server round trip. Until
        // this callback runs it is null, and a SetCurrency call before then passes null to the
        // view.
        _cachedEntryPointTable = combos;
    }
    
    public void SetCurrency(RealMoneyCurrency currency)
    {
        // A currency without a case keeps the previously chosen IDs but still triggers a redraw.
        switch (currency)
        {
            case RealMoneyCurrency.USD:
                _usdEntryPointID = ResourceStrings.DecodeString(-1506095374);
                _premiumCurrencyEntryPointID = ResourceStrings.DecodeString(-1506095368);
                break;
            case RealMoneyCurrency.EUR:
                _usdEntryPointID = ResourceStrings.DecodeString(-1506095392);
                _premiumCurrencyEntryPointID = ResourceStrings.DecodeString(-1506095402);
                break;
            case RealMoneyCurrency.GBP:
                _usdEntryPointID = ResourceStrings.DecodeString(-1506095394);
                _premiumCurrencyEntryPointID = ResourceStrings.DecodeString(-1506095420);
                break;
            case RealMoneyCurrency.RUB:
                _usdEntryPointID = ResourceStrings.DecodeString(-1506095412);
                _premiumCurrencyEntryPointID = ResourceStrings.DecodeString(-1506095438);
                break;
            case RealMoneyCurrency.YEN:
                _usdEntryPointID = ResourceStrings.DecodeString(-1506095430);
                _premiumCurrencyEntryPointID = ResourceStrings.DecodeString(-1506095456);
                break;
            case RealMoneyCurrency.PLN:
                _usdEntryPointID = ResourceStrings.DecodeString(-1506095448);
                _premiumCurrencyEntryPointID = ResourceStrings.DecodeString(-1506100093);
                break;
        }
        atmView.DisplayGalaxyCashEntryPoints(_cachedEntryPointTable, _premiumCurrencyEntryPointID, _usdEntryPointID);
    }

    protected virtual void BuildLoadingIcon()
    {
        loadingIndicator = ObjectFactory.Build(Prefabs.ServiceLoadingIcon);
        loadingIndicator.GetComponent<GenericLoadingScreen>().text = ResourceStrings.DecodeString(-1506095458);
    }

    void ShowBusyIconAsSuccess()
    {
        BuildLoadingIcon();
        loadingIndicator.SetActive(true);
        // The busy icon stays up until the balance changes or a failure calls HideBusyIcon.
        LoadingController.WaitForBalanceChange(HideBusyIcon);
        // While waiting, only Escape is accepted, so the player cannot switch to another screen in
        // the middle of a purchase.
        ScreenManager.SetShortCutMode(ShortCutMode.OnlyEsc);
    }

    void HideBusyIcon()
    {
        if (loadingIndicator != null)
        {
            UnityEngine.Object.Destroy(loadingIndicator);
            loadingIndicator = null;
        }
        // The controller callback is cleared even when no icon exists, so a late balance change
        // cannot run HideBusyIcon again.
        LoadingController.ClearCallback();
    }

    protected virtual void ProcessPurchase(PlayerSessionInfo entryPoint)
    {
        LoadingController.BeginPurchase(Convert.ToUInt32(entryPoint.LobbyName));
    }
    
    public void StartPurchase(PlayerSessionInfo entryPoint)
    {
        PurchaseRequest3 request = RequestFactory.Create<PurchaseRequest3>();
        // The Password and Region fields of the session info are reused to carry the purchase data
        // for PurchaseRequest3.
        entryPoint.Password = _usdEntryPointID;
        entryPoint.Region = ResourceStrings.DecodeString(-1506095305) + entryPoint.LobbyName + ResourceStrings.DecodeString(-1506095300);
        // LobbyName must hold a number that fits in uint; otherwise uint.Parse throws before any
        // request is sent.
        _currentItemId = uint.Parse(entryPoint.LobbyName);

        // Purchasing takes two steps. The ticks returned by the first request are passed to the
        // confirmation request, and success of the confirmation refreshes the balance.
        request.SetAnswer(new ServiceAnswer<TickStamp>((responseData) =>
        {
            var purchaseServiceRequest = RequestFactory.Create<PurchaseConfirmation>();
            purchaseServiceRequest.Inject(responseData.Ticks);

            purchaseServiceRequest.SetAnswer(new ServiceAnswer(OnPurchaseItemSucceed, OnFail));
            purchaseServiceRequest.Execute();
        },OnFail));

        request.Inject(entryPoint);
        request.Execute();

        // These run right after Execute without waiting for the server answer, so the busy icon
        // appears immediately.
        ProcessPurchase(entryPoint);
        ShowBusyIconAsSuccess();
    }

    public ScreenOpenResult OpenScreen()
    {
        atmView.Show();

        Telemetry.ShowTimeoutDialog();
        _onOpen();

        return ScreenOpenResult.Opened;
    }

    /// <summary>
    /// While a purchase is in progress, the first close attempt only removes the busy icon and
    /// returns false. The view stays open and GuiScreenManager stops switching screens.
    /// </summary>
    public bool CloseScreen()
    {
        if (loadingIndicator != null)
        {
            HideBusyIcon();
            ScreenManager.SetShortCutMode(ShortCutMode.OnlyGUINoSwitching);
            return false;
        }

        atmView.Hide();

        return true;
    }
    
    public bool IsOpen()
    {
        return atmView.IsActive();
    }
}
