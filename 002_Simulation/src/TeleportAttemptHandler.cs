/*
 * Turns a teleport key press and release into cooldown calls, and opens the exit-planet dialog on
 * release when allowed.
 */
using Framework.ES;

internal sealed class TeleportAttemptHandler : ComponentBase, IComponent, IInputComponent
{
	private DependencyContainer container;

	private ICursorMode cursorMode;

	private ITeleportCooldownController teleportCooldown;

	public TeleportAttemptHandler(DependencyContainer dependencyContainer, ICursorMode cursorModeSource, ITeleportCooldownController cooldownController)
	{
		container = dependencyContainer;
		cursorMode = cursorModeSource;
		teleportCooldown = cooldownController;
	}

	public void __n4a5e1210b31bb7bbeb3a8ab7(bool isPressed)
	{
		if (isPressed)
		{
			teleportCooldown.TeleportAttemptStarted();
			return;
		}
		// The attempt is ended before TeleportIsAllowed is asked, and the dialog opens only when
		// the cooldown allows it and the cursor is locked.
		teleportCooldown.TeleportAttemptEnded();
		if (teleportCooldown.TeleportIsAllowed() && cursorMode.currentMode == Mode.Lock)
		{
			ExitPlanetDialogCommand command = container.__n477f1acd9d8e95cafd85730e<ExitPlanetDialogCommand>();
			command.Execute();
		}
	}
}
