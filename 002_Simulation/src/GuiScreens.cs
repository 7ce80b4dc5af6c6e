/// <summary>
/// The screens and dialogs the GUI can show; None is no screen.
/// </summary>
public enum GuiScreens
{
	None,
	BattleCountdown,
	BuyPremium,
	Chat,
	ControlsScreen,
	CubeDepot,
	CubeSelector,
	EnterCodeScreen,
	EnterPlanetDialogue,
	GalaxyCash,
	Garage,
	PauseMenu,
	PracticeMode,
	RobotShop,
	SettingsScreen,
	Social,
	TechTree,
	TopBar
}
