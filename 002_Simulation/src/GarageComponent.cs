/*
 * Presents the garage as a full-screen, non-overlay GUI screen whose open, close and blocking
 * decisions are delegated to the injected Navigator through phd, phe and pht. Open and close
 * listeners fire only when the Navigator reports success, so a refused open or close notifies
 * nobody. Both listener chains start from shared no-op delegates, so they can be invoked without
 * null checks.
 */
using System;
using System.Runtime.CompilerServices;

using Framework.ES;

using Svelto.IoC;

internal sealed class GarageComponent : GuiScreen, IComponent
{
    private Action onOpen;
    private Action onClose;
    private FrameworkEvents navigator;
    private static Action emptyOpen;
    private static Action emptyClose;
    public GarageComponent()
    {
        if (emptyOpen == null)
        {
            emptyOpen = new Action(DoNothingOnOpen);
        }
        this.onOpen = emptyOpen;
        if (emptyClose == null)
        {
            emptyClose = new Action(DoNothingOnClose);
        }
        this.onClose = emptyClose;
    }
    /// <summary>
    /// A Synchronized instance method locks on the object, so concurrent subscribes and
    /// unsubscribes cannot lose a delegate combination.
    /// </summary>
    [MethodImpl(MethodImplOptions.Synchronized)]
    public void AddOpenListener(Action listener)
    {
        this.onOpen += listener;
    }
    [MethodImpl(MethodImplOptions.Synchronized)]
    public void RemoveOpenListener(Action listener)
    {
        this.onOpen -= listener;
    }
    [MethodImpl(MethodImplOptions.Synchronized)]
    public void AddCloseListener(Action listener)
    {
        this.onClose += listener;
    }
    [MethodImpl(MethodImplOptions.Synchronized)]
    public void RemoveCloseListener(Action listener)
    {
        this.onClose -= listener;
    }
    /// <summary>
    /// Set by the injection container. Open, CanClose and IsBlocking dereference it, so injection
    /// must happen before the screen is used.
    /// </summary>
    [Inject]
    internal FrameworkEvents Navigator
    {
        private get
        {
            return this.navigator;
        }
        set
        {
            this.navigator = value;
        }
    }

    [SpecialName]
    public GuiScreens ScreenType()
    {
        return GuiScreens.Garage;
    }

    [SpecialName]
    public TopBarStyle TopBarStyle()
    {
        return global::TopBarStyle.FullScreenInterface;
    }
    [SpecialName]
    public ShortCutMode GetShortCutMode()
    {
        return ShortCutMode.OnlyGUINoSwitching;
    }
    [SpecialName]
    public bool IsOverlay()
    {
        return false;
    }
    public ScreenOpenResult Open()
    {
        // The Navigator's result is returned unchanged, failures included.
        ScreenOpenResult result = this.Navigator.phd();
        if (result == ScreenOpenResult.Success)
        {
            this.onOpen.Invoke();
        }
        return result;
    }
    public bool CanClose()
    {
        bool closed = this.Navigator.phe();
        if (closed)
        {
            this.onClose.Invoke();
        }
        return closed;
    }
    public bool IsBlocking()
    {
        return this.Navigator.pht();
    }

    private static void DoNothingOnOpen()
    {
    }
    private static void DoNothingOnClose()
    {
    }
}
