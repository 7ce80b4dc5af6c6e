/*
 * Handles buying a garage slot: WatchWallet waits for one wallet update to choose between the
 * confirmation and not-enough-money dialogs, and Purchase sends the purchase request. SetCost must
 * be called first, since the affordability check and the telemetry count both use the stored cost.
 * A purchase-in-progress flag on FrameworkEvents blocks overlapping purchases and is cleared on
 * either answer.
 */
using Svelto.ServiceLayer;
using Svelto.IoC;
using Mothership;
using System.Collections.Generic;

internal sealed class GarageConfirmPresenter
{
    private GarageView garageView;

    public GarageConfirmPresenter(GarageView view, IContainer container)
    {
        garageView = view;
        garageView.SetPresenter(this);

        // Injection runs after the view link, so the injected properties stay null until this call
        // returns.
        container.Inject<GarageConfirmPresenter>(this);
    }

#pragma warning disable 1591

    FrameworkEvents garageState;

    [Inject]
    internal FrameworkEvents GarageState
    {
        private get { return garageState; }
        set { garageState = value; }
    }

    IServiceRequestFactory requestFactory;

    [Inject]
    internal IServiceRequestFactory RequestFactory
    {
        private get { return requestFactory; }
        set { requestFactory = value; }
    }

    IWallet wallet;

    [Inject]
    internal IWallet Wallet
    {
        private get { return wallet; }
        set { wallet = value; }
    }

#pragma warning restore 1591

    uint cost;

    uint GetCost()
    {
        return cost;
    }

    public void SetCost(uint value)
    {
        cost = value;
    }

    public void WatchWallet()
    {
        if (GarageState.IsGarageReady() == false || GarageState.IsPurchaseInProgress()) return;

        Wallet.AddWalletChangedListener(OnWalletChanged);
    }

    private void OnWalletChanged(uint firstCurrency, uint secondCurrency)
    {
        // Unsubscribes first, so each WatchWallet call handles a single wallet change.
        Wallet.RemoveWalletChangedListener(OnWalletChanged);

        // Compares the cost with the second currency only: a cost of 500 with 600 available shows
        // the confirmation, and with 400 available it shows the warning.
        if (GetCost() <= secondCurrency)
        {
            garageView.ShowConfirmationDialog(GetCost());
            return;
        }

        garageView.ShowNotEnoughMoneyDialog();
    }

    public void Purchase()
    {
        if (GarageState.IsPurchaseInProgress() == true) return;

        GarageState.SetPurchaseInProgress(true);

        garageView.CloseConfirmationDialog();

        GarageState.ShowLoading();

        PurchaseRequest2 request = RequestFactory.Create<PurchaseRequest2>();

        request.SetAnswer(new ServiceAnswer<GarageData>(delegate(GarageData data)
        {
            GarageState.SetPurchaseInProgress(false);

            GarageState.HideLoading();

            // The balance is rebuilt from the first two entries of the returned list.
            Wallet.SetBalance(new Balance(data.Balances[0], data.Balances[1]));

            // The new slot starts as tier 1 with no cubes, an empty sunk-cube map and reward
            // eligibility on.
            var slot = new GarageSlotDependency(data.SlotId);
            slot.name = data.RobotName;
            slot.sunkCubes = new Dictionary<uint, uint>();
            slot.robotTier = 1;
            slot.numberCubes = 0;
            slot.canBeRewarded = true;

            GarageState.AddGarageSlot(slot);

            Telemetry.IncrementCounter(GetCost());
        },
        delegate(ServiceBehaviour behaviour)
        {
            ErrorWindow.ShowStandardErrorWindow(behaviour);

            GarageState.SetPurchaseInProgress(false);

            GarageState.HideLoading();
        }));

        request.Execute();
    }

    public void CloseConfirmation()
    {
        garageView.CloseConfirmationDialog();
    }

    public void CloseNotEnoughMoney()
    {
        garageView.CloseNotEnoughMoneyDialog();
    }
}
