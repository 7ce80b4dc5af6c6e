/*
 * Runs the sell-robot flow in the garage. A SellRobotListener's startSellRobot event opens the
 * SellRobotDialog with the summed sale amount, and the dialog's confirm event sends a
 * SellRobotRequest behind a loading screen. On success the wallet balance is updated and follow-up
 * calls run on the garage data; OnSellRobotSucceed then closes the dialog and notifies destroy
 * listeners. On failure the loading screen is removed and an error window shows.
 * OnDependenciesInjected and OnFrameworkDestroyed add and remove the same three framework
 * callbacks.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Mothership;
using Svelto.Context;
using Svelto.IoC;
using Svelto.ServiceLayer;
using UnityEngine;

internal sealed class SellRobotController : InjectableBehaviour, IWaitForFrameworkDestruction   
{
    [Inject]
    internal IServiceRequestFactory ServiceRequestFactory
    {
        private get
        {
            return serviceRequestFactory;
        }
        set
        {
            serviceRequestFactory = value;
        }
    }

    [Inject]
    internal IWallet Wallet
    {
        private get
        {
            return wallet;
        }
        set
        {
            wallet = value;
        }
    }

    [Inject]
    internal CubeEventHub Garage
    {
        private get
        {
            return garage;
        }
        set
        {
            garage = value;
        }
    }

    [Inject]
    internal CubeDisconnector Inventory
    {
        private get
        {
            return inventory;
        }
        set
        {
            inventory = value;
        }
    }

    [Inject]
    internal CubeDepotStorage Transitions
    {
        private get
        {
            return transitions;
        }
        set
        {
            transitions = value;
        }
    }

    [Inject]
    internal GarageComponent FrameworkEvents
    {
        private get
        {
            return frameworkEvents;
        }
        set
        {
            frameworkEvents = value;
        }
    }

    [Inject]
    internal GuiScreenManager ShortCuts
    {
        private get
        {
            return shortCuts;
        }
        set
        {
            shortCuts = value;
        }
    }

    [Inject]
    internal GameObjectFactory PrefabFactory
    {
        private get
        {
            return prefabFactory;
        }
        set
        {
            prefabFactory = value;
        }
    }

    [Inject]
    internal CubeInventory CubePrices
    {
        private get
        {
            return cubePrices;
        }
        set
        {
            cubePrices = value;
        }
    }

    [Inject]
    internal FrameworkEvents PlayerData
    {
        private get
        {
            return playerData;
        }
        set
        {
            playerData = value;
        }
    }

    GameObject loadingScreen;
    SellRobotDialog sellRobotDialog;
    SellRobotListener sellRobotListener;
    /// <summary>
    /// Starts as a shared static no-op delegate, so invoking it never needs a null check, even when
    /// no listeners were added.
    /// </summary>
    Action destroyListeners;
    IServiceRequestFactory serviceRequestFactory;
    IWallet wallet;
    CubeEventHub garage;
    CubeDisconnector inventory;
    CubeDepotStorage transitions;
    GarageComponent frameworkEvents;
    GuiScreenManager shortCuts;
    GameObjectFactory prefabFactory;
    CubeInventory cubePrices;
    FrameworkEvents playerData;
    static Action doNothing;

    public SellRobotController()
    {
        if (doNothing == null)
        {
            doNothing = DoNothing;
        }
        destroyListeners = doNothing;
    }

    /// <summary>
    /// Synchronized locks on this instance, so concurrent adds and removes do not lose delegate
    /// updates.
    /// </summary>
    [MethodImpl(MethodImplOptions.Synchronized)]
    public void AddDestroyListener(Action value)
    {
        destroyListeners += value;
    }

    [MethodImpl(MethodImplOptions.Synchronized)]
    public void RemoveDestroyListener(Action value)
    {
        destroyListeners -= value;
    }

    public void OnFrameworkDestroyed()
    {
        PlayerData.pfh(CacheSingleton);
        FrameworkEvents.RemoveCloseListener(CloseSellRobotDialog);
        FrameworkEvents.RemoveOpenListener(OnHidePlayerDialog);
    }

    public void OnDependenciesInjected()
    {
        // CacheSingleton and OnHidePlayerDialog both refresh the sell button, so sellRobotListener
        // must be set before those callbacks fire.
        PlayerData.pfg(CacheSingleton);
        FrameworkEvents.AddCloseListener(CloseSellRobotDialog);
        FrameworkEvents.AddOpenListener(OnHidePlayerDialog);
    }

    public void SetSellRobotListener(SellRobotListener value)
    {
        // The old listener is unsubscribed first so its event no longer opens this dialog; value
        // must be non-null because it is subscribed directly.
        if (sellRobotListener != null)
        {
            sellRobotListener.startSellRobot -= SpecialGarageSlotSellRobotDialogStart;
        }
        sellRobotListener = value;
        sellRobotListener.startSellRobot += SpecialGarageSlotSellRobotDialogStart;
    }

    public void ClearSellRobotListener(SellRobotListener value)
    {
        // Clears only the instance currently held, so a late clear from a replaced listener leaves
        // the new one attached.
        if (sellRobotListener == value)
        {
            sellRobotListener.startSellRobot -= SpecialGarageSlotSellRobotDialogStart;
            sellRobotListener = null;
        }
    }

    public void SetSellRobotDialog(SellRobotDialog value)
    {
        if (sellRobotDialog != null)
        {
            sellRobotDialog.sellSelectedGarageSlotRobot -= SellSelectedRobotDialogConfirm;
        }
        sellRobotDialog = value;
        sellRobotDialog.sellSelectedGarageSlotRobot += SellSelectedRobotDialogConfirm;
    }

    public void ClearSellRobotDialog(SellRobotDialog value)
    {
        if (sellRobotDialog == value)
        {
            sellRobotDialog.sellSelectedGarageSlotRobot -= SellSelectedRobotDialogConfirm;
            sellRobotDialog = null;
        }
    }

    static void DoNothing()
    {
    }

    void OnHidePlayerDialog()
    {
        UpdateRobotListDisplay();
    }

    void CloseSellRobotDialog()
    {
        sellRobotDialog.gameObject.SetActive(false);
    }

    void CacheSingleton()
    {
        UpdateRobotListDisplay();
    }

    void SpecialGarageSlotSellRobotDialogStart()
    {
        // The earning is computed when the dialog opens, from the robots that are active at that
        // moment.
        sellRobotDialog.SetSaleEarning(GetPendingSaleAmount());
        sellRobotDialog.gameObject.SetActive(true);
    }

    void SellSelectedRobotDialogConfirm()
    {
        StartLoadingScreen();
        // PlayerData.pde is the request's argument. The success callback first stores the returned
        // RP balance, then passes Garage's list to Transitions with a callback that hands
        // OnSellRobotSucceed to PlayerData.phi; on success, only that path dismisses the loading
        // screen.
        SellRobotRequest sellRobot = ServiceRequestFactory.Create<SellRobotRequest, uint>(PlayerData.pde);
        sellRobot.SetAnswer(new ServiceAnswer<uint>(delegate (uint rpBalance)
        {
            Wallet.SetRPBalance(rpBalance);
            Transitions.__n5242bcf5f3afcb51c01edabf(Garage.__n291fa496e082779c74575b07(), delegate
            {
                PlayerData.phi(OnSellRobotSucceed);
            });
            Inventory.__n25f2c4fd39abe3631aae2957();
        }, delegate (ServiceBehaviour behaviour)
        {
            // On failure the dialog stays open; only the loading screen is removed and the
            // shortcut mode restored.
            DismissLoadingScreen();
            ErrorWindow.ShowStandardErrorWindow(behaviour);
        }));
        sellRobot.Execute();
    }

    void UpdateRobotListDisplay()
    {
        // The sell button is enabled only while Garage's list has at least one entry.
        if (Garage.__n291fa496e082779c74575b07().Count > 0)
        {
            sellRobotListener.EnableSellRobotButton();
        }
        else
        {
            sellRobotListener.DisableSellRobotButton();
        }
    }

    /// <summary>
    /// Sums earnings for active robots and skips any whose returned cost is uint.MaxValue. Example:
    /// active robots earning 100 and 250, plus one with cost uint.MaxValue, give 350. The sum is a
    /// uint, so a total above uint.MaxValue wraps around.
    /// </summary>
    uint GetPendingSaleAmount()
    {
        uint total = 0;
        ICollection<PlacedMachine> allUnclaimedRobots = Garage.__n78908f70e8476e6f903df144();
        foreach (PlacedMachine robot in allUnclaimedRobots)
        {
            if (!robot.IsActive())
            {
                continue;
            }
            uint cost;
            uint earnings = CubePrices.GetSoftPrice(robot.GetTile().GetData().cubeType, out cost);
            if (cost == uint.MaxValue)
            {
                continue;
            }
            total += earnings;
        }
        return total;
    }

    void StartLoadingScreen()
    {
        // Keyboard input stays blocked for the whole request until DismissLoadingScreen restores
        // it.
        ShortCuts.SetShortCutMode(ShortCutMode.NoKeyboardInputAllowed);
        // The screen is built only once per request. Unity's overloaded null check treats a
        // destroyed screen as null, so a later sale builds a new one.
        if (loadingScreen == null)
        {
            loadingScreen = PrefabFactory.Build(Prefabs.GenericLoadingDialog);
            loadingScreen.name = ResourceStrings.DecodeString(-1506140972);
            loadingScreen.SetActive(true);
            loadingScreen.GetComponent<GenericLoadingScreen>().text = ResourceStrings.DecodeString(-1506108376);
        }
    }

    void DismissLoadingScreen()
    {
        ShortCuts.SetShortCutMode(ShortCutMode.AllShortCuts);
        if (loadingScreen != null)
        {
            UnityEngine.Object.Destroy(loadingScreen);
        }
    }

    void OnSellRobotSucceed()
    {
        PlayerData.php();
        PlayerData.phr();
        DismissLoadingScreen();
        sellRobotDialog.gameObject.SetActive(false);
        // Destroy listeners are notified last, after the player data calls and after the dialog is
        // hidden.
        destroyListeners();
    }
}
