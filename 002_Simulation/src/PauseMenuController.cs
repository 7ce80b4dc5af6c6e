/*
 * Runs the in-match pause menu as an overlay screen. Open shows the widget in Multiplayer or
 * Spectator form depending on PlayerSession.epo(), then invokes the registered listeners. The
 * widget's button presses arrive through Clicked, which routes Confirm, Cancel and Teleport to
 * handlers that each play the UI select sound and close the menu by toggling to GuiScreens.None.
 * Teleport and Confirm resolve their work from the injected DependencyContainer, and teleport also
 * brackets the attempt with the cooldown controller.
 */
using System;
using System.Collections;
using System.Runtime.CompilerServices;

using Fabric;

using Framework.ES;

using Svelto.IoC;

using UnityEngine;

internal sealed class PauseMenuController : GuiScreen, IComponent, IPauseMenuController
{
    private PauseMenuWidget pauseMenuWidget;
    private Action menuListeners;
    private DependencyContainer container;
    private ITeleportCooldownController teleportCooldown;
    private GuiScreenManager screenRouter;
    private GameStateService playerSession;
    private static Action emptyListener;
    public PauseMenuController()
    {
        if (emptyListener == null)
        {
            emptyListener = new Action(DoNothing);
        }
        // Listeners added through AddCloseListener run from Open, each time the menu is shown;
        // CanClose does not invoke them.
        this.menuListeners = emptyListener;
    }
    [MethodImpl(MethodImplOptions.Synchronized)]
    public void AddCloseListener(Action listener)
    {
        this.menuListeners += listener;
    }
    [MethodImpl(MethodImplOptions.Synchronized)]
    public void RemoveCloseListener(Action listener)
    {
        this.menuListeners -= listener;
    }
    [Inject]
    public DependencyContainer Container
    {
        private get
        {
            return this.container;
        }
        set
        {
            this.container = value;
        }
    }
    [Inject]
    public ITeleportCooldownController TeleportCooldown
    {
        private get
        {
            return this.teleportCooldown;
        }
        set
        {
            this.teleportCooldown = value;
        }
    }
    [Inject]
    public GuiScreenManager ScreenRouter
    {
        private get
        {
            return this.screenRouter;
        }
        set
        {
            this.screenRouter = value;
        }
    }
    [Inject]
    public GameStateService PlayerSession
    {
        private get
        {
            return this.playerSession;
        }
        set
        {
            this.playerSession = value;
        }
    }

    [SpecialName]
    public GuiScreens ScreenType()
    {
        return GuiScreens.PauseMenu;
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
    /// <summary>
    /// Write-only. The widget must be assigned before Open, CanClose or IsBlocking, since all three
    /// use it.
    /// </summary>
    public PauseMenuWidget pauseMenu
    {
        set
        {
            this.pauseMenuWidget = value;
        }
    }
    public ScreenOpenResult Open()
    {
        if (!this.PlayerSession.epo())
        {
            this.pauseMenuWidget.Show(MenuType.Multiplayer);
        }
        else
        {
            this.pauseMenuWidget.Show(MenuType.Spectator);
        }
        this.menuListeners.Invoke();
        return ScreenOpenResult.Success;
    }
    public bool CanClose()
    {
        this.pauseMenuWidget.Hide();
        return true;
    }
    public bool IsBlocking()
    {
        return this.pauseMenuWidget.IsActive();
    }
    private void OnCancelClicked()
    {
        EventManager.Instance.PostEvent(AudioFabricEvent.Name(AudioFabricGameEvents.UIButtonSelect));
        this.ScreenRouter.ToggleScreen(GuiScreens.None, GuiInputType.Toggle);
    }
    private void OnTeleportClicked()
    {
        EventManager.Instance.PostEvent(AudioFabricEvent.Name(AudioFabricGameEvents.UIButtonSelect));
        // The attempt is marked started before TeleportIsAllowed is asked, and LoseSequence runs
        // only when teleporting is allowed. Either way the menu closes, and a coroutine on
        // TaskRunner marks the attempt ended 2.5 seconds later.
        this.TeleportCooldown.TeleportAttemptStarted();
        if (this.TeleportCooldown.TeleportIsAllowed())
        {
            LoseSequence sequence = this.Container.__n477f1acd9d8e95cafd85730e<LoseSequence>();
            sequence.Execute();
        }

        this.ScreenRouter.ToggleScreen(GuiScreens.None, GuiInputType.Toggle);
        TaskRunner.Instance.Run(this.EndTeleportAttemptAfterDelay());
    }
    private IEnumerator EndTeleportAttemptAfterDelay()
    {
        yield return new WaitForSeconds(2.5f);
        this.TeleportCooldown.TeleportAttemptEnded();
    }
    private void OnConfirmClicked()
    {
        EventManager.Instance.PostEvent(AudioFabricEvent.Name(AudioFabricGameEvents.UIButtonSelect));
        // The command is created with true as its single argument and is executed before the menu
        // closes.
        TaskRunCommand command = this.Container.__n0fc375d9febbf5c20432b075<TaskRunCommand>(new object[]
        {
            true
        });
        command.Execute();
        this.ScreenRouter.ToggleScreen(GuiScreens.None, GuiInputType.Toggle);
    }
    /// <summary>
    /// Any other button type has no effect.
    /// </summary>
    public void Clicked(ButtonType button)
    {
        if (button == ButtonType.Confirm)
        {
            this.OnConfirmClicked();
        }
        else
        {
            if (button == ButtonType.Cancel)
            {
                this.OnCancelClicked();
            }
            else
            {
                if (button == ButtonType.Teleport)
                {
                    this.OnTeleportClicked();
                }
            }
        }
    }

    private static void DoNothing()
    {
    }
}
