using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Svelto.IoC;

internal sealed class GuiScreenManager
{
    Dictionary<GuiScreens, GuiScreen> _screens = new Dictionary<GuiScreens, GuiScreen>();
    ShortCutMode _shortCutMode = ShortCutMode.AllShortCuts;
    bool _inputBlocked;
    Action _onStateChanged = delegate { };
    Action<GuiScreens> _onScreenRefused = delegate { };
    CursorController _cursorHandler;
    TopBarController _topBarView;
    ICursorMode _cursorMode;
    InputProvider _inputSource;

    [MethodImpl(MethodImplOptions.Synchronized)]
    public void AddStateListener(Action listener)
    {
        _onStateChanged += listener;
    }

    [MethodImpl(MethodImplOptions.Synchronized)]
    public void RemoveStateListener(Action listener)
    {
        _onStateChanged -= listener;
    }

    [MethodImpl(MethodImplOptions.Synchronized)]
    public void AddScreenListener(Action<GuiScreens> listener)
    {
        _onScreenRefused += listener;
    }

    [MethodImpl(MethodImplOptions.Synchronized)]
    public void RemoveScreenListener(Action<GuiScreens> listener)
    {
        _onScreenRefused -= listener;
    }

    [Inject]
    public CursorController CursorHandler
    {
        private get { return _cursorHandler; }
        set { _cursorHandler = value; }
    }

    [Inject]
    public TopBarController TopBarView
    {
        private get { return _topBarView; }
        set { _topBarView = value; }
    }

    [Inject]
    public ICursorMode CursorMode
    {
        private get { return _cursorMode; }
        set { _cursorMode = value; }
    }

    [Inject]
    public InputProvider InputSource
    {
        private get { return _inputSource; }
        set { _inputSource = value; }
    }

    public bool IsInputBlocked()
    {
        return _inputBlocked;
    }

    public void RegisterScreens(GuiScreen[] screens)
    {
        foreach (GuiScreen screen in screens)
        {
            // Dictionary.Add throws if two screens report the same GuiScreens value.
            _screens.Add(screen.GetGuiScreen(), screen);
        }
    }

    public void SetShortCutMode(ShortCutMode mode)
    {
        _shortCutMode = mode;
    }

    public ShortCutMode GetShortCutMode()
    {
        return _shortCutMode;
    }

    public bool CanUseCursor()
    {
        if (CursorMode.currentMode == Mode.Free)
        {
            return true;
        }

        if (GetOpenScreen() == GuiScreens.TopBar)
        {
            return true;
        }

        return false;
    }

    public void ToggleScreen(GuiScreens screen, GuiInputType inputType)
    {
        if (_inputBlocked)
        {
            return;
        }

        // Pause acts as "close everything if anything is open, otherwise open pause".
        if (screen == GuiScreens.PauseMenu && inputType == GuiInputType.Toggle)
        {
            if (HideAllExcept(GuiScreens.None))
            {
                ToggleScreen(GuiScreens.None, GuiInputType.Hide);
            }
            else
            {
                ToggleScreen(GuiScreens.PauseMenu, GuiInputType.Show);
            }
        }
        else if (screen == GuiScreens.None || inputType == GuiInputType.Hide || (inputType == GuiInputType.Toggle && _screens[screen].IsOpen()))
        {
            // Stops when a screen refuses to close, for example GalaxyCash while a purchase is
            // pending, but still resets the state if nothing is left open.
            if (!HideAllExcept(GuiScreens.None) && GetOpenScreen() != GuiScreens.None)
            {
                return;
            }

            if (TopBarView != null)
            {
                TopBarView.SetStyle(TopBarStyle.Default);
            }

            _shortCutMode = ShortCutMode.AllShortCuts;
            CursorHandler.SetCursorVisible(false);
            SetCursorMode(Mode.Lock);
            Fabric.EventManager.Instance.PostEvent(AudioFabricEvent.Name(AudioFabricGameEvents.UIMenuClosed));
            _onStateChanged();
        }
        else if (inputType == GuiInputType.Show || (inputType == GuiInputType.Toggle && !_screens[screen].IsOpen()))
        {
            // The new screen is opened before the others close, so a refusal leaves the current
            // screen untouched.
            ScreenOpenResult result = _screens[screen].OpenScreen();

            if (result == ScreenOpenResult.Opened)
            {
                HideAllExcept(screen);

                if (TopBarView != null)
                {
                    TopBarView.SetStyle(_screens[screen].GetTopBarStyle());
                }

                _shortCutMode = _screens[screen].GetShortCutMode();
                CursorHandler.SetCursorVisible(_screens[screen].ShowsCursor());
                SetCursorMode(Mode.Free);
                Fabric.EventManager.Instance.PostEvent(AudioFabricEvent.Name(AudioFabricGameEvents.UIMenuOpen));
                _onStateChanged();
            }
            else
            {
                _onScreenRefused(screen);

                // HideAll asks for every screen to be closed after the refusal.
                if (result == ScreenOpenResult.HideAll)
                {
                    ToggleScreen(GuiScreens.None, GuiInputType.Hide);
                }
            }
        }
    }

    public void HandleShortCut(GuiScreens screen)
    {
        if (_shortCutMode == ShortCutMode.AllShortCuts)
        {
            ToggleScreen(screen, GuiInputType.Toggle);
        }
        else if (_shortCutMode == ShortCutMode.OnlyGUINoSwitching)
        {
            // In this mode every shortcut except BattleCountdown is handled.
            if (screen != GuiScreens.BattleCountdown)
            {
                ToggleScreen(screen, GuiInputType.Toggle);
            }
        }
        else if (_shortCutMode == ShortCutMode.OnlyEsc)
        {
            if (screen == GuiScreens.PauseMenu)
            {
                if (GetOpenScreen() == GuiScreens.None)
                {
                    ToggleScreen(screen, GuiInputType.Toggle);
                }
                else
                {
                    ToggleScreen(GuiScreens.None, GuiInputType.Toggle);
                }
            }
        }
        else if (_shortCutMode == ShortCutMode.AnyKeyClear)
        {
            ToggleScreen(GuiScreens.None, GuiInputType.Hide);
        }
    }

    public GuiScreens GetOpenScreen()
    {
        // Returns the first open screen in dictionary order; this assumes at most one screen is
        // open at a time.
        foreach (KeyValuePair<GuiScreens, GuiScreen> pair in _screens)
        {
            if (pair.Value.IsOpen())
            {
                return pair.Key;
            }
        }

        return GuiScreens.None;
    }

    void SetCursorMode(Mode mode)
    {
        // Free mode is pushed and popped only on an actual change, which keeps the push/pop calls
        // balanced.
        if (mode == CursorMode.currentMode)
        {
            return;
        }

        if (mode == Mode.Free)
        {
            CursorMode.PushFreeMode();
        }
        else
        {
            CursorMode.PopFreeMode();
        }
    }

    /// <summary>
    /// Returns true only if at least one other screen closed and screenToKeep was not open. Returns
    /// false as soon as any CloseScreen refuses, and screens already closed stay closed.
    /// </summary>
    bool HideAllExcept(GuiScreens screenToKeep)
    {
        bool hidAny = false;
        bool keptScreenOpen = false;

        foreach (KeyValuePair<GuiScreens, GuiScreen> pair in _screens)
        {
            if (pair.Value.IsOpen())
            {
                if (pair.Key != screenToKeep)
                {
                    if (!pair.Value.CloseScreen())
                    {
                        return false;
                    }

                    hidAny = true;
                }
                else
                {
                    keptScreenOpen = true;
                }
            }
        }

        if (keptScreenOpen)
        {
            return false;
        }

        return hidAny;
    }

    public void SetInputBlocked(bool blocked)
    {
        _inputBlocked = blocked;
    }
}
