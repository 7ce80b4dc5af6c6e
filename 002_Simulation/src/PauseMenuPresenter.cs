/*
 * Drives the single-player pause screen: opening shows the widget and pauses the game, and closing
 * hides it and resumes. Button clicks from the widget arrive through Clicked, where Teleport runs
 * the lose sequence and Cancel only closes the screen through the screen manager.
 */
using Fabric;
using Framework.ES;
using Svelto.Context;
using Svelto.IoC;
using System;
using System.Runtime.CompilerServices;

sealed class PauseMenuPresenter : GuiScreen, IComponent, IPauseMenuController
{
    public PauseMenuPresenter()
    {
        // The empty starting delegate lets OnQuitEvent be invoked with no listeners; the listeners
        // added through AddOpenedListener are the ones Open calls.
        this.OnQuitEvent = delegate
        {
        };
    }

    [MethodImpl(MethodImplOptions.Synchronized)]
    public void AddOpenedListener(Action listener)
    {
        this.OnQuitEvent += listener;
    }

    [MethodImpl(MethodImplOptions.Synchronized)]
    public void RemoveOpenedListener(Action listener)
    {
        this.OnQuitEvent -= listener;
    }

    [Inject]
    public IGameContextStartService InputService { private get; set; }

    [Inject]
    public DependencyContainer CommandFactory { private get; set; }

    [Inject]
    public GuiScreenManager ScreenService { private get; set; }

    public GuiScreens ScreenType()
    {
        return GuiScreens.PauseMenu;
    }

    public TopBarStyle TopBarMode()
    {
        return TopBarStyle.OffScreen;
    }

    public ShortCutMode GetShortCutMode()
    {
        return ShortCutMode.OnlyEsc;
    }

    public bool BlocksGameInput()
    {
        return true;
    }

    /// <summary>
    /// Must be assigned before Open, Close or IsOpen is called, because each of them uses the
    /// widget directly.
    /// </summary>
    public PauseMenuWidget pauseMenu
    {
        set
        {
            _pauseMenu = value;
        }
    }

    public ScreenOpenResult Open()
    {
        _pauseMenu.Show(MenuType.SinglePlayer);
        InputService.SetGamePaused(paused: true);
        // Listeners fire after the game is paused, each time Open runs.
        OnQuitEvent();
        return default(ScreenOpenResult);
    }

    public bool Close()
    {
        _pauseMenu.Hide();
        InputService.SetGamePaused(paused: false);
        return true;
    }

    public bool IsOpen()
    {
        // The open state comes from the widget's active flag, not from a field kept here.
        return _pauseMenu.IsActive();
    }

    private void OnTeleportClicked()
    {
        EventManager.Instance.PostEvent(AudioFabricEvent.Name(AudioFabricGameEvents.UIButtonSelect));
        LoseSequence loseSequence = CommandFactory.Get<LoseSequence>();
        loseSequence.Execute();
        ScreenService.ToggleScreen(GuiScreens.None, GuiInputType.Toggle);
        // Keyboard input is switched off only on this path; Cancel does not change the shortcut
        // mode.
        ScreenService.SetShortCutMode(ShortCutMode.NoKeyboardInputAllowed);
    }

    private void OnCancelClicked()
    {
        EventManager.Instance.PostEvent(AudioFabricEvent.Name(AudioFabricGameEvents.UIButtonSelect));
        ScreenService.ToggleScreen(GuiScreens.None, GuiInputType.Toggle);
    }

    public void Clicked(ButtonType buttonClicked)
    {
        // Any other button type is ignored.
        if (buttonClicked == ButtonType.Teleport)
        {
            OnTeleportClicked();
        }
        else if (buttonClicked == ButtonType.Cancel)
        {
            OnCancelClicked();
        }
    }

    private Action OnQuitEvent;
    private PauseMenuWidget _pauseMenu;
}
