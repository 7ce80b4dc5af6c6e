/*
 * Drives the overlay screen for remapping input bindings. Open fills the view and hands it three
 * callbacks: one starts an interactive rebind, one writes a named element straight into a mapping,
 * and one restores defaults and deletes the save. While a rebind is pending, Tick polls an
 * InputRemapPollerRewired each frame until it reports an assignment, which ApplyRebind writes into
 * the action map at the stored indices. ApplyRebind and the controller events clear that pending
 * state through CancelRebind, which also hides the press-any-key dialog. CanClose undoes Open's
 * controller subscriptions and saves the settings.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

using Framework.ES;
using Framework.Tick;

using Svelto.Context;
using Svelto.DataStructures;

internal sealed class ControlsScreenController : GuiScreen, IComponent, ITickable, IWaitForFrameworkInitialization
{
    public ControlsScreen ControlsView;
    /// <summary>
    /// Rebuilt from controlsData.gbn() by every RefreshView, so the indices the view reports refer
    /// to the most recent build.
    /// </summary>
    private Dictionary<int, ButtonActionMap> actionMaps;
    /// <summary>
    /// Map and action index of the pending rebind; -1 means none is pending.
    /// </summary>
    private int pendingMapIndex;
    private int pendingActionIndex;
    private bool isRebinding;
    private IControlsInitializer controlSettings;
    private ControlsDataProvider controlsData;
    private InputRemapPollerRewired remapPoller;
    private Action onChange;
    private static Action emptyChange;
    public ControlsScreenController()
    {
        this.actionMaps = new Dictionary<int, ButtonActionMap>();
        this.pendingMapIndex = -1;
        this.pendingActionIndex = -1;
        this.controlSettings = new ControlMappingSettings();
        this.controlsData = new ControlsDataProvider();
        if (emptyChange == null)
        {
            emptyChange = new Action(DoNothing);
        }
        // Starting from a shared no-op delegate lets Open invoke onChange without a null check,
        // even when no listener has been added.
        this.onChange = emptyChange;
    }
    [MethodImpl(MethodImplOptions.Synchronized)]
    public void AddChangeListener(Action listener)
    {
        this.onChange += listener;
    }
    [MethodImpl(MethodImplOptions.Synchronized)]
    public void RemoveChangeListener(Action listener)
    {
        this.onChange -= listener;
    }

    [SpecialName]
    public GuiScreens ScreenType()
    {
        return GuiScreens.ControlsScreen;
    }

    [SpecialName]
    public TopBarStyle TopBarStyle()
    {
        return global::TopBarStyle.OffScreen;
    }

    [SpecialName]
    public ShortCutMode GetShortCutMode()
    {
        return ShortCutMode.OnlyEsc;
    }

    [SpecialName]
    public bool IsOverlay()
    {
        return true;
    }

    public void OnFrameworkInitialized()
    {
        this.controlSettings.__n4bf7dabb06e3469b57e7df5f();
    }
    public ScreenOpenResult Open()
    {
        this.ControlsView.Show(delegate(int mapIndex, int actionIndex, InputAssignmentButton.InputType inputType)
        {
            // Clicks are ignored while a rebind is already waiting for input, and an action whose
            // CanRebind returns false never starts one.
            if (!this.isRebinding)
            {
                ButtonReassignData data = (this.actionMaps[mapIndex]).map[actionIndex];
                if (data.CanRebind())
                {
                    this.BeginRebind(mapIndex, actionIndex, inputType);
                }
            }
        }, delegate(int mapIndex, int actionIndex, InputAssignmentButton.InputType inputType, string elementName)
        {
            (this.actionMaps[mapIndex]).map[actionIndex].RemoveElementMapsForAction();
            (this.actionMaps[mapIndex]).map[actionIndex].ReplaceOrCreateElementMap(elementName, ControlsDataProvider.gbu(inputType));
            // The action's previous element maps are removed before the named element is written,
            // and the input type goes through ControlsDataProvider.gbu as in BeginRebind; the view
            // is then rebuilt from fresh data.
            this.RefreshView();
        }, delegate()
        {
            // Defaults are restored by reapplying the current document and deleting the saved
            // settings, then the view is reloaded.
            this.controlSettings.ApplyCurrentDocument();
            this.controlSettings.DeleteSave();
            this.RefreshView();
        });
        this.onChange.Invoke();
        this.ResetRebindState();
        // CanClose removes these handlers with new delegate instances; delegates to the same
        // method on the same instance compare equal, so the removal matches. Opening twice without
        // closing would register each handler twice.
        InputManager.nqy().nrl(new Action(this.OnControllerConnected));
        InputManager.nqy().nrm(new Action(this.OnControllerDisconnected));
        return ScreenOpenResult.Success;
    }
    public bool CanClose()
    {
        InputManager.nqy().nrn(new Action(this.OnControllerConnected));
        InputManager.nqy().nro(new Action(this.OnControllerDisconnected));
        this.ControlsView.Hide();
        // Bindings changed while the screen was open are saved on every close.
        this.controlSettings.Save();
        return true;
    }
    public bool IsBlocking()
    {
        return this.ControlsView.IsActive();
    }

    private void OnControllerConnected()
    {
        // A controller change during a rebind abandons it before the maps are rebuilt, so stale
        // pending indices are never applied to the new maps.
        this.CancelRebind();
        this.RefreshView();
    }
    private void OnControllerDisconnected()
    {
        this.CancelRebind();
        this.RefreshView();
    }
    private void ResetRebindState()
    {
        this.pendingMapIndex = -1;
        this.pendingActionIndex = -1;
        this.isRebinding = false;
        this.RefreshView();
    }
    private void RefreshView()
    {
        this.actionMaps = this.controlsData.gbn();
        FasterList<string> firstList = this.controlsData.gbj();
        FasterList<string> secondList = this.controlsData.gbk();
        FasterList<string> thirdList = this.controlsData.gbl();
        FasterList<string> fourthList = this.controlsData.gbm();
        // Populate receives the lists in the order gbj, gbl, gbk, gbm, not the order in which they
        // were fetched.
        this.ControlsView.Populate(this.actionMaps, firstList, thirdList, secondList, fourthList);
    }
    public void BeginRebind(int mapIndex, int actionIndex, InputAssignmentButton.InputType inputType)
    {
        // A new poller is created for each rebind, filtered by the converted input type.
        this.remapPoller = new InputRemapPollerRewired(ControlsDataProvider.gbu(inputType));
        this.pendingMapIndex = mapIndex;
        this.pendingActionIndex = actionIndex;
        this.isRebinding = true;
        this.ControlsView.SetPressAnyKeyDialogActive(true);
    }
    public void Tick(float deltaTime)
    {
        // Returning early keeps Tick from touching remapPoller before the first BeginRebind has
        // created it.
        if (!this.isRebinding)
        {
            return;
        }
        this.PollRebind(deltaTime);
    }
    private void PollRebind(float deltaTime)
    {
        if (this.remapPoller.PollControllerForAssignment())
        {
            this.ApplyRebind();
        }
    }
    private void ApplyRebind()
    {
        (this.actionMaps[this.pendingMapIndex]).map[this.pendingActionIndex].RemoveElementMapsForAction();
        (this.actionMaps[this.pendingMapIndex]).map[this.pendingActionIndex].ReplaceOrCreateElementMap(this.remapPoller);
        // Clearing the pending state before refreshing means the poller's result is applied once.
        this.CancelRebind();
        this.RefreshView();
    }
    private void CancelRebind()
    {
        this.pendingMapIndex = -1;
        this.pendingActionIndex = -1;
        this.isRebinding = false;
        this.ControlsView.SetPressAnyKeyDialogActive(false);
    }

    private static void DoNothing()
    {
    }
}
