/*
 * Keeps an editable copy of per-tier counts taken from the injected InventoryModel and lets trade
 * views spend them one point at a time, while wallet updates supply the balance that a confirm is
 * checked against. Each trade lowers a tier count, records it in _pendingUpgrades and raises three
 * running sums, and these changes are pushed to listeners through the Add/Remove method pairs.
 * Confirm sends the pending map to the model, while cancel or a new count set from the model
 * discards it. The unlock dialog path chooses which options to show from the current counts.
 * Views, dialogs and the popup must be attached before their events fire.
 */
using System.Runtime.CompilerServices;
using System.Collections.Generic;
using Svelto.Context;
using Svelto.IoC;
using UnityEngine;

internal sealed class TechTreeController : InjectableBehaviour, IWaitForFrameworkDestruction
{
    /// <summary>
    /// Maps a tier to the number of trades made at that tier since the last reset;
    /// OnConfirmButtonPressed sends it to the model unchanged.
    /// </summary>
    private Dictionary<uint, uint> _pendingUpgrades;
    /// <summary>
    /// Stays empty until SetBackupTechTree runs, so a trade view attached before any counts arrive
    /// sees no balances in AttachTradeTierView and ResetOverallAccounting.
    /// </summary>
    private Dictionary<uint, uint> _tierTradeBalances;
    private UnlockTechTreeNodeDialog _unlockTechTreeDialog;
    private UITechTreeHintPopup _techPointsHintPopup;
    private InsufficientFundsDialog _insufficientFundsDialog;
    /// <summary>
    /// The tier-point sum grows by 1 per trade, the tier-change sum by the wallet cost per trade,
    /// and the transaction sum by 1 per trade; _balance is the last wallet balance and stays 0
    /// until OnUberPointsChanged runs.
    /// </summary>
    private uint _overallPendingTechPointChangeSum;
    private uint _overallPendingTierChangeSum;
    private uint _overallTransactionCostSum;
    private uint _balance;
    /// <summary>
    /// Holds the callback and slot id for the unlock dialog that is open; CancelUnlock and
    /// ConfirmUnlock depend on OpenUnlockOptions having filled it.
    /// </summary>
    private SlotCallbackHolder _currentCall;
    /// <summary>
    /// NodePurchased listeners get (tier, new count) after each trade, TierPoints listeners get
    /// (tier, count) on attach or reset, UberPoints listeners get the tier-point sum, Cost
    /// listeners get the wallet-cost sum, and PurchaseCount listeners get the trade count.
    /// </summary>
    private System.Action<uint, uint> onPendingUpgradeChanged;
    private System.Action<uint, uint> onPendingTechPointChanged;
    private System.Action<uint> onPendingTechPointUpgradeChanged;
    private System.Action<uint> onPendingTierUpgradeChanged;
    private System.Action<uint> onPendingTransactionCostChanged;

    /// <summary>
    /// No-op delegates let the Notify methods invoke events without null checks, even after every
    /// listener has been removed.
    /// </summary>
    public TechTreeController()
    {
        _pendingUpgrades = new Dictionary<uint, uint>();
        _tierTradeBalances = new Dictionary<uint, uint>();
        onPendingUpgradeChanged = delegate(uint tier, uint balance){};
        onPendingTechPointChanged = delegate(uint tier, uint balance){};
        onPendingTechPointUpgradeChanged = delegate(uint value){};
        onPendingTierUpgradeChanged = delegate(uint value){};
        onPendingTransactionCostChanged = delegate(uint value){};
    }

    public void AddNodePurchasedListener(System.Action<uint, uint> a)
    {
        onPendingUpgradeChanged += a;
    }

    public void RemoveNodePurchasedListener(System.Action<uint, uint> a)
    {
        onPendingUpgradeChanged -= a;
    }

    public void AddTierPointsListener(System.Action<uint, uint> a)
    {
        onPendingTechPointChanged += a;
    }

    public void RemoveTierPointsListener(System.Action<uint, uint> a)
    {
        onPendingTechPointChanged -= a;
    }

    public void AddUberPointsListener(System.Action<uint> a)
    {
        onPendingTechPointUpgradeChanged += a;
    }

    public void RemoveUberPointsListener(System.Action<uint> a)
    {
        onPendingTechPointUpgradeChanged -= a;
    }

    public void AddCostListener(System.Action<uint> a)
    {
        onPendingTierUpgradeChanged += a;
    }

    public void RemoveCostListener(System.Action<uint> a)
    {
        onPendingTierUpgradeChanged -= a;
    }

    public void AddPurchaseCountListener(System.Action<uint> a)
    {
        onPendingTransactionCostChanged += a;
    }

    public void RemovePurchaseCountListener(System.Action<uint> a)
    {
        onPendingTransactionCostChanged -= a;
    }    

    public void OnFrameworkDestroyed()
    {
        TechTreeData.RemoveListener(OnBackupTechTreePopped);
        Wallet.RemoveWalletChangedListener(OnUberPointsChanged);
        _unlockTechTreeDialog = null;
        _techPointsHintPopup = null;
    }

    /// <summary>
    /// Loads any existing counts first and then subscribes to later count sets and wallet changes;
    /// OnFrameworkDestroyed removes the same two listeners.
    /// </summary>
    public void OnDependenciesInjected()
    {
        Dictionary<uint, uint> front;
        if (TechTreeData.TryGetCounts(out front))
        {
            SetBackupTechTree(front);
        }
        TechTreeData.AddListener(OnBackupTechTreePopped);
        Wallet.AddWalletChangedListener(OnUberPointsChanged);
    }
    
    public void CloseDialog()
    {
        HideUnlockTechTreeDialog();
    }

    /// <summary>
    /// Cancel reports slot 0 to the callback and confirm reports the stored RobotTierId; both then
    /// hide the dialog and show the hint popup again.
    /// </summary>
    public void CancelUnlock()
    {
        _currentCall.GetCallback()(0);
        HideUnlockTechTreeDialog();
    }

    public void ConfirmUnlock()
    {   
        _currentCall.GetCallback()(_currentCall.GetSlotId());
        HideUnlockTechTreeDialog();
    }

    public void OpenUnlockOptions(TechTreeCubeButton c, CubeColorInfo n, 
                                  System.Action<uint> onSuccessCallback)
    {
        InitCurrentCall(c, n, onSuccessCallback);
    }

    /// <summary>
    /// The argument is not read; the stored dialog is unsubscribed and the reference cleared, so a
    /// second call only clears the reference.
    /// </summary>
    public void DetachInsufficientFundsDialog(InsufficientFundsDialog dialog)
    {
        if (_insufficientFundsDialog != null)
        {
            _insufficientFundsDialog.insufficientFundsHide -= OnInsufficientFundsDialogCanceled;
        }
        _insufficientFundsDialog = null;
    }

    public void AttachInsufficientFundsDialog(InsufficientFundsDialog dialog)
    {
        _insufficientFundsDialog = dialog;
        _insufficientFundsDialog.insufficientFundsHide += OnInsufficientFundsDialogCanceled;
    }

    public void SetHintPopup(UITechTreeHintPopup popup)
    {
        _techPointsHintPopup = popup;
    }

    public void SetUnlockDialog(UnlockTechTreeNodeDialog dialog)
    {
        _unlockTechTreeDialog = dialog;
    }

    public void DetachTradeTierView(TechPointsTradeTierView view)
    {
        view.exchangeTechPointsItemPressed -= OnTradeRequestedAtTier;
    }

    /// <summary>
    /// Subscribes and then publishes this tier's count at once, which is 0 when the tier has no
    /// entry because TryGetValue leaves the default value.
    /// </summary>
    public void AttachTradeTierView(TechPointsTradeTierView view)
    {
        var balance = default(uint);
        view.exchangeTechPointsItemPressed += OnTradeRequestedAtTier;
        _tierTradeBalances.TryGetValue(view.GetTier(), out balance);
        NotifyOnPendingTechPointChanged(view.GetTier(), balance);
    }

    public void DetachTradeView(TechPointsTradeView view)
    {
        view.cancelTransaction -= OnCancelButtonPressed;
        view.saveTransaction -= OnConfirmButtonPressed;
        view.close -= OnCloseButtonPressed;
    }

    /// <summary>
    /// Attaching resets the sums and republishes every tier count, so a reopened view starts with
    /// no pending trades.
    /// </summary>
    public void AttachTradeView(TechPointsTradeView view)
    {
        view.cancelTransaction += OnCancelButtonPressed;
        view.saveTransaction += OnConfirmButtonPressed;
        view.close += OnCloseButtonPressed;
        ResetOverallAccounting();
    }

    /// <summary>
    /// Wallet cost is quantity times TechTreeData.GetRevision(), while CalculateTierPointCost gives
    /// 1 per unit; with revision 3, two trades cost 6 from the wallet and add 2 tier points.
    /// </summary>
    private uint CalculateUberPointCost(uint tier, uint quantity)
    {
        return quantity * TechTreeData.GetRevision();
    }

    private uint CalculateTierPointCost(uint tier, uint quantity)
    {
        return quantity * 1;
    }

    /// <summary>
    /// Needs both SetUnlockDialog and SetHintPopup to have run; after OnFrameworkDestroyed both
    /// references are null.
    /// </summary>
    private void HideUnlockTechTreeDialog()
    {
        _unlockTechTreeDialog.Hide();
        _techPointsHintPopup.gameObject.SetActive(true);
    }

    private void OnConfirmButtonPressed()
    {
        // Compares the wallet balance with the summed wallet cost; with revision 3 and two pending
        // trades, a balance of 5 opens the insufficient funds dialog and leaves all pending state
        // as it was.
        if (_balance < _overallPendingTierChangeSum)
        {
            ShowInsufficientFundsDialog();
            return;
        }
        else
        {
            var total = default(uint);
            // Traded points are credited to tier 0; if tier 0 has no entry yet it is created with
            // the pending sum.
            if (_tierTradeBalances.TryGetValue(0, out total))
            {
                total += _overallPendingTechPointChangeSum;
                _tierTradeBalances[0] = total;
            }
            else
            {
                _tierTradeBalances[0] = _overallPendingTechPointChangeSum;
            }
            // The sums and _pendingUpgrades are not cleared here; in this class they reset on
            // cancel, on attaching a trade view, or when the model reports new counts through
            // OnBackupTechTreePopped.
            TechTreeData.RequestUpdate(_pendingUpgrades);
        }
    }

    /// <summary>
    /// Also needs an insufficient funds dialog to be attached.
    /// </summary>
    private void OnCloseButtonPressed()
    {
        HideUnlockTechTreeDialog();
        _insufficientFundsDialog.gameObject.SetActive(false);
        _techPointsHintPopup.gameObject.SetActive(true);
    }

    private void OnInsufficientFundsDialogCanceled()
    {
        _insufficientFundsDialog.gameObject.SetActive(false);
        _techPointsHintPopup.gameObject.SetActive(true);
    }

    /// <summary>
    /// If the model returns no counts, the lowered tier counts are kept, but the sums and the
    /// pending map are still reset.
    /// </summary>
    private void OnCancelButtonPressed()
    {
        _pendingUpgrades.Clear();
        var value = default(Dictionary<uint, uint>);        
        if (TechTreeData.TryGetCounts(out value))
        {
            SetBackupTechTree(value);
        }
        ResetOverallAccounting();
    }

    private void OnBackupTechTreePopped(Dictionary<uint, uint> t)
    {
        SetBackupTechTree(t);
        ResetOverallAccounting();
    }

    /// <summary>
    /// A trade needs at least one point at the tier, so a missing tier or a count of 0 is ignored.
    /// With tier 2 at count 3 and revision 4, the count becomes 2, _pendingUpgrades[2] rises by 1,
    /// the tier-point sum by 1, the wallet-cost sum by 4 and the trade count by 1, and each change
    /// is followed by its notification.
    /// </summary>
    private void OnTradeRequestedAtTier(uint tier)
    {
        var value = default(uint);
        if (_tierTradeBalances.TryGetValue(tier, out value) && value >= 1)
        {
            --value;
            _tierTradeBalances[tier] = value;
            NotifyOnPendingUpgradeChanged(tier, value);
            _overallPendingTechPointChangeSum += CalculateTierPointCost(tier, 1);
            NotifyOnPendingTechPointUpgradeChanged();
            _overallPendingTierChangeSum += CalculateUberPointCost(tier, 1);
            NotifyOnPendingTierUpgradeChanged();
            _overallTransactionCostSum++;
            NotifyOnPendingTransactionCostChanged();
        }
    }

    private void OnUberPointsChanged(uint walletId, uint balance)
    {
        _balance = balance;
    }

    /// <summary>
    /// Both checks use the same cost, one against GetZeroCount() and one against the count at the
    /// cube's RobotTierId. If both pass, all options are shown. If only the first passes, the
    /// uber-points option is shown; if only the second passes, the tier-points option; if neither
    /// passes, only cancel.
    /// </summary>
    private void InitCurrentCall(TechTreeCubeButton c, CubeColorInfo n,
                                 System.Action<uint> onSuccessCallback)
    {
        bool hasEnoughTier = TechTreeData.GetZeroCount() >= n.Cost;
        bool hasEnoughUberPoints = (TechTreeData.GetCount(n.RobotTierId))
                                      >= n.Cost;
        // Rebuilt on each open so the previous dialog's callback and slot are not reused.
        _currentCall = default(SlotCallbackHolder);
        _currentCall.SetCallback(onSuccessCallback);
        _currentCall.SetSlotId(n.RobotTierId);
        string cubeId = c.cubeSpriteName,
               tierString = RobotTiers.GetRobotTierString(n.RobotTierId);
        uint cost = n.Cost;
        string cubeName = c.cubeName;
        if (hasEnoughTier && hasEnoughUberPoints)
        {
            _unlockTechTreeDialog.DisplayAllOptions(cubeId, tierString, cost, cubeName);
        }
        else if (hasEnoughTier && !hasEnoughUberPoints)
        {
            _unlockTechTreeDialog.DisplayUberPointsOptionOnly(cubeId, tierString, cost, cubeName);
        }
        else if (!hasEnoughTier && hasEnoughUberPoints)
        {
            _unlockTechTreeDialog.DisplayTierPointsOptionOnly(cubeId, tierString, cost, cubeName);
        }
        else
        {
            _unlockTechTreeDialog.DisplayCancelOptionOnly(cubeId, tierString, cost, cubeName);
        }
        // The hint popup stays hidden while the dialog is open; HideUnlockTechTreeDialog shows it
        // again.
        _techPointsHintPopup.gameObject.SetActive(false);
    }

    private void ShowInsufficientFundsDialog()
    {
        _techPointsHintPopup.gameObject.SetActive(false);
        _insufficientFundsDialog.gameObject.SetActive(true);
    }

    /// <summary>
    /// Republishes each stored tier count, zeroes the three sums with each reset notifying its
    /// listeners with 0, and empties the pending map; the tier counts themselves are not restored
    /// here.
    /// </summary>
    private void ResetOverallAccounting()
    {
        foreach (var kv in _tierTradeBalances)
        {
            NotifyOnPendingTechPointChanged(kv.Key, kv.Value);
        }
        ResetOverallPendingTechPointChange();
        ResetOverallPendingTierChange();
        ResetOverallPendingTransactionCost();
        _pendingUpgrades.Clear();
    }

    private void NotifyOnPendingTransactionCostChanged()
    {
        onPendingTransactionCostChanged(_overallTransactionCostSum);
    }

    private void NotifyOnPendingTierUpgradeChanged()
    {
        onPendingTierUpgradeChanged(_overallPendingTierChangeSum);
    }

    private void NotifyOnPendingTechPointUpgradeChanged()
    {
        onPendingTechPointUpgradeChanged(_overallPendingTechPointChangeSum);
    }

    /// <summary>
    /// This is also where a trade gets recorded: each call adds 1 to the tier's entry in
    /// _pendingUpgrades, creating the entry at 1 if it is missing.
    /// </summary>
    private void NotifyOnPendingUpgradeChanged(uint tier, uint balance)
    {
        onPendingUpgradeChanged(tier, balance);
        var currentBalance = default(uint);
        if (_pendingUpgrades.TryGetValue(tier, out currentBalance))
        {
            _pendingUpgrades[tier] = (currentBalance + 1);
        }
        else
        {
            _pendingUpgrades.Add(tier, 1);
        }
    }

    private void NotifyOnPendingTechPointChanged(uint tier, uint balance)
    {
        onPendingTechPointChanged(tier, balance);
    }

    private void ResetOverallPendingTransactionCost()
    {
        _overallTransactionCostSum = 0;
        NotifyOnPendingTransactionCostChanged();
    }

    private void ResetOverallPendingTierChange()
    {
        _overallPendingTierChangeSum = 0;
        NotifyOnPendingTierUpgradeChanged();
    }

    private void ResetOverallPendingTechPointChange()
    {
        _overallPendingTechPointChangeSum = 0;
        NotifyOnPendingTechPointUpgradeChanged();
    }

    /// <summary>
    /// Copying into a new dictionary means trades change only this class's copy, never the
    /// dictionary the caller passed in.
    /// </summary>
    private void SetBackupTechTree(Dictionary<uint, uint> t)
    {
        _tierTradeBalances = new Dictionary<uint, uint>();
        foreach (var tierRanks in t)
        {
            _tierTradeBalances.Add(tierRanks.Key, tierRanks.Value);
        }
    }

    [Inject] public InventoryModel TechTreeData { private get; set; }
    [Inject] public Mothership.IWallet Wallet { private get; set; }
    [Inject] public Svelto.ServiceLayer.IServiceRequestFactory RequestFactory { private get; set; }
    [Inject] public IRobotTier RobotTiers { private get; set; }
}
