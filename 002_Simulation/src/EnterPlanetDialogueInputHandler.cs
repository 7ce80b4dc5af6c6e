using Framework.ES;

/// <summary>
/// Maps the battle, boss and practice buttons to screens, but only while the enter-planet dialogue
/// is the open screen.
/// </summary>
internal sealed class EnterPlanetDialogueInputHandler : IBattleButtonHandler, IBossButtonHandler, IPracticeButtonHandler, IComponent, IInputComponent
{
  private GuiScreenManager _guiScreenManager;
  private BossCooldownTimer _bossCooldownTimer;
  private PlayerProfile _playerProfile;

  public EnterPlanetDialogueInputHandler(GuiScreenManager guiScreenManager, BossCooldownTimer bossCooldownTimer, PlayerProfile playerProfile)
  {
    this._guiScreenManager = guiScreenManager;
    this._bossCooldownTimer = bossCooldownTimer;
    this._playerProfile = playerProfile;
  }

  public void OnBattlePressed()
  {
    if (this.IsDialogueOpen())
    {
      // Clears the boss flag so a normal battle doesn't inherit an earlier boss choice.
      this._playerProfile.IsBossBattle = false;
      this._guiScreenManager.ToggleScreen(GuiScreens.BattleCountdown, GuiInputType.Toggle);
    }
  }

  public void OnBossPressed()
  {
    // The boss battle starts only when the cooldown timer reports the button as Enabled.
    if (this.IsDialogueOpen() && this._bossCooldownTimer.GetBossButtonState() == EnterPlanetDialogue.BossButtonState.Enabled)
    {
      this._playerProfile.IsBossBattle = true;
      this._guiScreenManager.ToggleScreen(GuiScreens.BattleCountdown, GuiInputType.Toggle);
    }
  }

  public void OnPracticePressed()
  {
    if (this.IsDialogueOpen())
      this._guiScreenManager.ToggleScreen(GuiScreens.PracticeMode, GuiInputType.Toggle);
  }

  public void Reset()
  {
  }

  private bool IsDialogueOpen()
  {
    return this._guiScreenManager.GetOpenScreen() == GuiScreens.EnterPlanetDialogue;
  }
}
