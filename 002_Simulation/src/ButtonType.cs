/// <summary>
/// The action a GUI button stands for; TechTreeLayout compares it as an int.
/// </summary>
public enum ButtonType
{
	BuyGCPayPal,
	BuyGCSuperRewards,
	Cancel,
	Confirm,
	GetGCNo,
	GetGCYes,
	HideAPanel,
	InviteUser,
	LeavePlatoon,
	Purchase,
	QuitGame,
	SelectRobot,
	ShowAPanel,
	Teleport,
	ZoomInHexTechMap,
	ZoomOutHexTechMap
}
