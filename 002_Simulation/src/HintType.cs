/// <summary>
/// The tutorial hints and the player actions that show or complete them.
/// </summary>
public enum HintType
{
	Always,
	SelfShown,
	ActivateWithNoPilotSeat,
	AttemptPlaceCube_DuplicateDrivingSeat,
	AttemptPlaceCube_MultipleGunTypes,
	AttemptPlaceCube_NoneLeft,
	CauseDamage,
	CharacterCrouch,
	CharacterJump,
	CharacterMove,
	CloseTopBar,
	DeleteAnyCube,
	DisconnectedFunctionalCubes,
	DriverSeatIsDeleted,
	DriverSeatIsPlaced,
	EnterSimulation,
	MachineMove,
	MoveMouseToLook,
	OpenCubeSelector,
	OpenDepot,
	OpenGalaxyShop,
	OpenGarage,
	OpenTechTree,
	OpenTopBar,
	PlaceAnyCube,
	PlayerIsShot,
	PurchaseCube,
	ReturnToWorkshop,
	RotateCube,
	SelectACube,
	SelectNonRotateableCube,
	SelectRotateableCube,
	ShootWeapon
}
