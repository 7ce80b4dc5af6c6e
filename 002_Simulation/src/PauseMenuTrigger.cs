using System;
using Svelto.Context;
using Svelto.IoC;

internal sealed class PauseMenuTrigger : InjectableBehaviour, IWaitForFrameworkDestruction
{
  private ScreenFlow _screenFlow;
  private GuiScreenManager _guiScreenController;
  private IPauseMenuController _pauseMenuController;

  [Inject]
  public ScreenFlow ScreenFlow
  {
    private get
    {
      return this._screenFlow;
    }
    set
    {
      this._screenFlow = value;
    }
  }

  [Inject]
  public GuiScreenManager GuiScreenController
  {
    private get
    {
      return this._guiScreenController;
    }
    set
    {
      this._guiScreenController = value;
    }
  }

  [Inject]
  public IPauseMenuController PauseMenuController
  {
    private get
    {
      return this._pauseMenuController;
    }
    set
    {
      this._pauseMenuController = value;
    }
  }

  public void OnDependenciesInjected()
  {
    this.ScreenFlow.AddBackHandler(new Func<bool>(this.HandleEscape));
  }

  public void OnFrameworkDestroyed()
  {
    if (this.ScreenFlow != null)
      this.ScreenFlow.RemoveBackHandler(new Func<bool>(this.HandleEscape));
  }

  /// <summary>
  /// Back handler for ScreenFlow. It returns false only when it has just opened the pause menu.
  /// </summary>
  private bool HandleEscape()
  {
    Print.Log(ResourceStrings.DecodeString(-1506136868));
    bool handled = true;
    GuiScreens openScreen = this.GuiScreenController.GetOpenScreen();
    // Escape is left alone while input is blocked or the pause menu is already open, so a second
    // press never reopens it.
    if (!this.GuiScreenController.IsInputBlocked() && openScreen != GuiScreens.PauseMenu)
    {
      Print.Log(ResourceStrings.DecodeString(-1506136905));
      handled = false;
      this.GuiScreenController.ToggleScreen(GuiScreens.PauseMenu, GuiInputType.Show);
      // Open is called only on the PauseMenuController2 implementation. Other controllers get only
      // the screen toggle.
      PauseMenuController2 controller = this.PauseMenuController as PauseMenuController2;
      if (controller != null)
        controller.Open();
    }
    return handled;
  }
}
