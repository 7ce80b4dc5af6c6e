/*
 * Caches item availability counts keyed by uint id and pushes each new table to registered
 * listeners. The first table is loaded by a RewardRequest once dependencies are injected.
 * RequestUpdate later sends new amounts and shows a loading dialog with keyboard shortcuts blocked
 * until the answer arrives. On success the answer's counts, wallet balance and telemetry counter
 * are applied; on failure an error window offers retry or an alternative path.
 */
using System;
using System.Collections.Generic;
using Mothership;
using Svelto.ServiceLayer;
using Svelto.Context;
using Svelto.IoC;
using UnityEngine;

internal sealed class InventoryModel : InjectableBehaviour
{
    /// <summary>
    /// Null until the first successful load or SetCounts, so GetCount must not be called before
    /// then.
    /// </summary>
    Dictionary<uint, uint> availabilities;

    /// <summary>
    /// Holds uint.MaxValue until the reward load succeeds; GetRevision returns it.
    /// </summary>
    uint freeCraftingSetCachedID = uint.MaxValue;

    GameObject          loadingDialog;
    /// <summary>
    /// Starts with an empty delegate so it can be invoked without a null check, even with no
    /// listeners.
    /// </summary>
    Action<Dictionary<uint, uint>> onAvailabilityChangedEvent = delegate { };

    IServiceRequestFactory serviceRequestFactoryInstance;
    IWallet                walletInstance;
    GameObjectFactory      gameObjectFactoryInstance;
    GuiScreenManager       shortCutsInstance;

    /// <summary>
    /// Synchronized locks on this instance while the listener list changes. The invocation in
    /// SetAvailabilities takes no lock.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    public void AddListener(Action<Dictionary<uint, uint>> action)
    {
        this.onAvailabilityChangedEvent += action;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    public void RemoveListener(Action<Dictionary<uint, uint>> action)
    {
        this.onAvailabilityChangedEvent -= action;
    }

    [Inject]
    public IServiceRequestFactory ServiceRequestFactory
    {
        private get { return this.serviceRequestFactoryInstance; }
        set { this.serviceRequestFactoryInstance = value; }
    }

    [Inject]
    public IWallet Wallet
    {
        private get { return this.walletInstance; }
        set { this.walletInstance = value; }
    }

    [Inject]
    public GameObjectFactory DialogFactory
    {
        private get { return this.gameObjectFactoryInstance; }
        set { this.gameObjectFactoryInstance = value; }
    }

    [Inject]
    public GuiScreenManager ShortCuts
    {
        private get { return this.shortCutsInstance; }
        set { this.shortCutsInstance = value; }
    }

    /// <summary>
    /// Starts the initial load, which relies on ServiceRequestFactory having been injected.
    /// </summary>
    public void OnDependenciesInjected()
    {
        this.InitAvailabilities();
    }

    public void RequestUpdate(Dictionary<uint, uint> amounts)
    {
        this.ShowLoading();

        IInventoryUpdateRequest request = this.ServiceRequestFactory.Create<IInventoryUpdateRequest, Dictionary<uint, uint>>(amounts);

        request.SetAnswer(new ServiceAnswer<ResourceBalanceData>(this.OnGetCraftAvailabilityAfterTakeServiceRequestSuccess, this.OnGetCraftAvailabilityAfterTakeServiceRequestError));

        request.Execute();
    }

    void OnGetCraftAvailabilityAfterTakeServiceRequestSuccess(ResourceBalanceData answer)
    {
        // Hides the loading dialog first, so listeners notified below run with shortcuts already
        // restored.
        this.HideLoading();

        this.SetAvailabilities(answer.LevelCosts);

        this.walletInstance.SetBalance(answer.Balance);

        Telemetry.IncrementCounterBy(answer.LastId, answer.FirstId);
    }

    void OnGetCraftAvailabilityAfterTakeServiceRequestError(ServiceBehaviour behaviour)
    {
        // Retry shows the loading dialog again before retrying, so the repeat request also blocks
        // input. Alternative resends the cached table, if there is one, so listeners redraw the
        // last known counts.
        var closureBehaviour = behaviour;

        this.HideLoading();

        var data = new GenericErrorData(closureBehaviour.errorTitle
                                      , closureBehaviour.errorBody
                                      , ResourceStrings.DecodeString(-1506112093)
                                      , closureBehaviour.alternativeText
                                      , delegate { this.ShowLoading(); closureBehaviour.Retry(); }
                                      , delegate { closureBehaviour.Alternative(); if (this.availabilities != null) { this.SetCounts(this.availabilities); } } );
        ErrorWindow.ShowErrorWindow(data);
    }

    public bool TryGetCounts(out Dictionary<uint, uint> availabilities)
    {
        bool result = false;
        availabilities = null;
        if (this.availabilities != null)
        {
            // Hands out the cached dictionary itself. A caller that modifies it changes the
            // model's table without notifying listeners.
            availabilities = this.availabilities;
            result = true;
        }

        return result;
    }

    public uint GetZeroCount()
    {
        return this.GetCount(0);
    }

    public uint GetCount(uint cubeTypeId)
    {
        uint result = 0;

        // TryGetValue leaves result at 0 for an unknown id, so missing types read as zero.
        this.availabilities.TryGetValue(cubeTypeId, out result);

        return result;
    }

    public uint GetRevision()
    {
        return this.freeCraftingSetCachedID;
    }

    public void SetCounts(Dictionary<uint, uint> availabilities)
    {
        this.SetAvailabilities(availabilities);
    }

    void InitAvailabilities()
    {
        var request = this.ServiceRequestFactory.Create<RewardRequest>();

        // A failed load only shows the standard error window. availabilities stays null and no
        // retry is offered here.
        request.SetAnswer(
                new ServiceAnswer<CountTable>(this.InitAvailabilitiesSuccess,
                        delegate(ServiceBehaviour behaviour) { ErrorWindow.ShowStandardErrorWindow(behaviour); }));

        request.Execute();
    }

    void InitAvailabilitiesSuccess(CountTable answer)
    {
        this.freeCraftingSetCachedID = answer.total;

        this.SetAvailabilities(answer.countsById);
    }

    void OnGetCraftAvailabilityServiceRequestError(ServiceBehaviour behaviour)
    {
        ErrorWindow.ShowStandardErrorWindow(behaviour);
    }

    void SetAvailabilities(Dictionary<uint, uint> availabilities)
    {
        // Copies the input so later changes by the caller don't alter the cache. A null argument
        // throws in the copy constructor.
        this.availabilities = new Dictionary<uint, uint>(availabilities);

        this.onAvailabilityChangedEvent(this.availabilities);
    }

    public void ShowLoading()
    {
        // The shortcut mode is set on every call, but the dialog is built only while none exists,
        // so repeated calls don't stack dialogs.
        this.ShortCuts.SetShortCutMode(ShortCutMode.NoKeyboardInputAllowed);
        if (this.loadingDialog == null)
        {
            this.loadingDialog = this.DialogFactory.Build(Prefabs.GenericLoadingDialog);
            this.loadingDialog.name = ResourceStrings.DecodeString(-1506140972);
            this.loadingDialog.SetActive(true);
            this.loadingDialog.GetComponent<GenericLoadingScreen>().text = ResourceStrings.DecodeString(-1506108376);
        }
    }

    public void HideLoading()
    {
        // Always restores all shortcuts, even when no dialog was shown.
        this.ShortCuts.SetShortCutMode(ShortCutMode.AllShortCuts);
        // Destroys the dialog and clears the field, so a later ShowLoading builds a new one.
        if (this.loadingDialog != null)
        {
            GameObject.Destroy(this.loadingDialog);
            this.loadingDialog = null;
        }
    }
}
