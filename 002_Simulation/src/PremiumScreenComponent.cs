/*
 * Drives the buy-premium screen by showing and hiding a BuyPremiumView, and reports fixed
 * settings: a full-screen top bar, GUI-only shortcuts without switching, and back navigation
 * allowed. Shown listeners run on every Show call, after the view is shown.
 */
using System;
using System.Runtime.CompilerServices;
using Framework.ES;

internal sealed class PremiumScreenComponent : GuiScreen, IComponent
{
    private Action executeAction;

    /// <summary>
    /// Synchronized locks on this instance, so concurrent adds and removes do not lose listeners.
    /// </summary>
    [MethodImpl(MethodImplOptions.Synchronized)]
    public void AddShownListener(Action action)
    {
        this.executeAction += action;
    }

    [MethodImpl(MethodImplOptions.Synchronized)]
    public void RemoveShownListener(Action action)
    {
        this.executeAction -= action;
    }

    public PremiumScreenComponent()
    {
        // Starting with an empty delegate lets Show invoke executeAction with no null check when
        // no listener was added.
        this.executeAction = delegate
        {
        };
    }

    public GuiScreens Screen
    {
        get { return GuiScreens.BuyPremium; }
    }

    public TopBarStyle TopBarMode
    {
        get { return TopBarStyle.FullScreenInterface; }
    }

    public ShortCutMode ShortCutMode
    {
        get { return ShortCutMode.OnlyGUINoSwitching; }
    }

    public bool AllowsBackNavigation
    {
        get { return true; }
    }

    public ScreenOpenResult Show()
    {
        PremiumView.Show();
        this.executeAction();
        return ScreenOpenResult.Normal;
    }

    public bool Hide()
    {
        PremiumView.Hide();
        return true;
    }

    public bool IsVisible()
    {
        return PremiumView.IsActive();
    }

    public BuyPremiumView PremiumView;
}
