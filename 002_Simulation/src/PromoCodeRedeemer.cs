/*
 * Redeems a promo code through one of two service requests, chosen by whether the upper-cased code
 * fits the gift-code pattern. Either success path refreshes wallet, store, unlock and campaign
 * data before calling onSuccess. The gift-code path also records the returned reward's label and
 * amount as an analytics business event. Failures show the server's error text in a window with an
 * OK button and then call onFailure.
 */
using System;
using System.Text.RegularExpressions;
using Svelto.IoC;
using Svelto.ServiceLayer;
using Mothership;

sealed class PromoCodeRedeemer
{
    /// <summary>
    /// Anchored, so only a whole code in the gift-code format matches after upper-casing.
    /// </summary>
    private readonly Regex _giftCodePattern = new Regex
        ("^[A-Z][A-Z0-9]*(-[A-Z0-9]+)*$");

    private IServiceRequestFactory _serviceRequestFactory;

    private IWallet _wallet;

    private FrameworkEvents _rewardsPresenter;

    private PremiumPurchaseController _inventoryStore;

    private CubeDepotStorage _campaignProgress;

    private TechTreeScreen _itemSync;

    private ICubeRegistry _shopSync;

    private IUnlockedItemsData _unlockedItems;

    [Inject]
    internal IServiceRequestFactory RequestFactory
    {
        private get { return _serviceRequestFactory; }
        set { _serviceRequestFactory = value; }
    }

    [Inject]
    internal IWallet Wallet
    {
        private get { return _wallet; }
        set { _wallet = value; }
    }

    [Inject]
    internal FrameworkEvents RewardsPresenter
    {
        private get { return _rewardsPresenter; }
        set { _rewardsPresenter = value; }
    }

    [Inject]
    internal PremiumPurchaseController InventoryStore
    {
        private get { return _inventoryStore; }
        set { _inventoryStore = value; }
    }

    [Inject]
    internal CubeDepotStorage CampaignProgress
    {
        private get { return _campaignProgress; }
        set { _campaignProgress = value; }
    }

    [Inject]
    internal TechTreeScreen ItemSync
    {
        private get { return _itemSync; }
        set { _itemSync = value; }
    }

    [Inject]
    internal ICubeRegistry ShopSync
    {
        private get { return _shopSync; }
        set { _shopSync = value; }
    }

    [Inject]
    internal IUnlockedItemsData UnlockedItems
    {
        private get { return _unlockedItems; }
        set { _unlockedItems = value; }
    }

    private bool IsGiftCodeFormat(string code)
    {
        // Example: "AB12-CD", "AB-12" and "X" match; "1AB" fails on its leading digit, "AB-" fails
        // because a dash needs characters after it, and "AB--C" and "AB 12" fail as well.
        return _giftCodePattern.IsMatch(code);
    }

    public void RedeemPromoCode(string promoCode, Action
        onSuccess, Action onFailure)
    {
        // promoCode must be non-null, since ToUpperInvariant is called on it before any check.
        if (IsGiftCodeFormat(promoCode.ToUpperInvariant()))
        {
            // The gift-code request sends the upper-cased code and answers with a NamedAmount
            // reward.
            var request = RequestFactory.Create<PromoCodeRequest, string>(promoCode.ToUpperInvariant());

            request.SetAnswer(new
                ServiceAnswer<NamedAmount>(delegate (NamedAmount result)
            {
                OnPromoRedemptionSuccess(result,

                    onSuccess);
            },
                    delegate (ServiceBehaviour error) {

                        OnPromoRedemptionError(error,

                        onFailure);
            }));

            request.Execute();
        }
        else
        {
            // Other codes are sent as typed, without upper-casing. The answer carries no payload,
            // so the overload without a reward handles success.
            var request = RequestFactory.Create<IApplyPromoCodeRequest, string>(promoCode);

            request.SetAnswer(new ServiceAnswer(delegate {
                OnPromoRedemptionSuccess(onSuccess);
            },
                    delegate (ServiceBehaviour error) {
                        OnPromoRedemptionError(error,

                        onFailure);
            }));

            request.Execute();
        }
    }

    void OnPromoRedemptionSuccess(NamedAmount
        reward, Action onSuccess)
    {
        string label = reward.label;

        float amount = reward.amount;

        // The reward's label and amount are tracked before any data is refreshed.
        AnalyticsService.TrackBusinessEvent(label,

            amount);

        RefreshPlayerData();

        // The callback is optional on both success paths; a null callback is skipped.
        if (onSuccess != null)
        {
            onSuccess();
        }
    }

    void OnPromoRedemptionSuccess(Action
        onSuccess)
    {
        // This path has no reward to track, so it only refreshes data.
        RefreshPlayerData();

        if (onSuccess != null)
        {
            onSuccess();
        }
    }

    void RefreshPlayerData()
    {
        Wallet.RefreshBalance();

        // Drops the cached reward table, so the next load fetches the rewards the code granted.
        GameDataCache.rewardTable = null;

        InventoryStore.RequestRemainingTime();

        // The tech tree is rebuilt only from the unlocked-items refresh callback, so it reflects
        // the new unlocks.
        UnlockedItems.Refresh(delegate {
            ItemSync.RefreshTree();
        });

        ShopSync.Reload();

        // After campaign data loads, new unlocks are announced first, then a refresh runs, and
        // only its callback refreshes upgrade items.
        CampaignProgress.Load(delegate {
            RewardsPresenter.NewUnlockItems();

            RewardsPresenter.Refresh
            (delegate {
                RewardsPresenter.RefreshUpgradeItems();
            });
        });
    }

    void OnPromoRedemptionError(ServiceBehaviour behaviour, Action
        onFailure)
    {
        string tittle = behaviour.errorTitle;

        string body = behaviour.errorBody;

        string buttonLabel = "OK";

        // The window shows the server-supplied title and body.
        ErrorWindow.ShowErrorWindow(new
            GenericErrorData(tittle, body, buttonLabel,
                delegate {
                        OnErrorDismissed();
            }));

        // onFailure runs right after the window is shown, not when the window is dismissed.
        if (onFailure != null)
        {
            onFailure();
        }
    }

    /// <summary>
    /// Dismiss handler for the error window; its body is empty, so closing the window starts
    /// nothing further.
    /// </summary>
    static void OnErrorDismissed()
    {

    }
}
