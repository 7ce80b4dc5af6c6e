/*
 * Adapts a SettingsScreen to the GUI screen contract. Opening shows it and then runs the show
 * callbacks, and closing hides it. It reports a fixed screen type, an off-screen top bar and
 * Esc-only shortcuts, and always allows going back.
 */
using System.Runtime.CompilerServices;

internal sealed class SettingsScreenComponent : GuiScreen, Framework.ES.IComponent
{
    public SettingsScreen Screen;
    private System.Action onShow;

    public SettingsScreenComponent()
    {
        if (onShow == null)
            onShow = delegate(){};
    }

    public void AddShowCallback(System.Action a)
    {
        onShow += a;
    }

    public void RemoveShowCallback(System.Action a)
    {
        onShow -= a;
    }

    public GuiScreens GetScreenType()
    {
        return GuiScreens.SettingsScreen;
    }

    public TopBarStyle GetTopBarStyle()
    {
        return TopBarStyle.OffScreen;
    }

    public ShortCutMode GetShortCutMode()
    {
        return ShortCutMode.OnlyEsc;
    }

    public bool CanGoBack()
    {
        return true;
    }

    public ScreenOpenResult OpenScreen() 
    {
        // Callbacks run after Show, so listeners find the screen already visible; the no-op
        // default lets this call run with no listeners.
        Screen.Show();
        onShow();
        return ScreenOpenResult.IMMEDIATE;
    }

    public bool CloseScreen()
    {
        Screen.Hide();
        return true;
    }

    public bool IsScreenActive()
    {
        return Screen.IsActive();
    }
}
