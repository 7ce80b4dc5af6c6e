/*
 * Checks cube placements and garage switches against the megabot rule while Rules reports a joined
 * room, and asks for confirmation through an error dialog. When not joined, or when the action
 * doesn't involve a megabot, onSuccess runs straight away.
 */
using System;

using Svelto.IoC;

sealed class MegabotPlacementGuard
{
    [Inject]
    public PlatoonCoordinator Rules { private get; set; }

    [Inject]
    public IRobotTier RobotTier { private get; set; }

    [Inject]
    public ErrorDialogService ErrorDialog { private get; set; }

    public void ConfirmCubePlacement
    (
        CubeTypeID      cubeTypeID,
        Action          onSuccess
    ){

        if(Rules.IsJoined())
    	{
			if (RobotTier.WillCubePlacementMakeMegabot(cubeTypeID))
			{
				// Placement passes no exit action, so declining the dialog only closes it.
				InternalShowWarning(onSuccess, null, RequestKind.PLACE_CUBE_MAKES_MEGABOT);
				return;
			}
        }
        if (onSuccess != null)
            onSuccess();
    }

    public void ConfirmGarageSwitch
    (
        uint            robotID,
        Action          onSuccess,
        Action          onExit
    ){

        if (Rules.IsJoined())
        {
            if (RobotTier.IsMegabot(robotID))
            {
                // Switching passes onExit, so declining lets the caller react.
                InternalShowWarning(onSuccess, onExit, RequestKind.SWITCH_GARAGE_TO_MEGABOT);
                return;
            }
        }
        if (onSuccess != null)
            onSuccess();
    }

    /// <summary>
    /// The first dialog action leaves the room before running onSuccess, so the action goes ahead
    /// only after leaving. The second action runs onExit. Both callbacks may be null.
    /// </summary>
    void InternalShowWarning
    (
        Action                              onSuccess,
        Action                              onExit,
        RequestKind                         stringTableBodyEnum
    ){

        var errorData   = new GenericErrorData(StringTable.Instance.GetTitle(stringTableBodyEnum), StringTable.Instance.GetBody(stringTableBodyEnum), ResourceStrings.DecodeString(-1506111114), ResourceStrings.DecodeString(-1506140236),
                                                () =>
                                                {
                                                    Rules.LeaveRoom();
                                                    if (onSuccess != null)
                                                        onSuccess();
                                                },
                                                () =>
                                                {
                                                    if (onExit != null)
                                                        onExit();
                                                }
        );

        ErrorDialog.Show(errorData);
    }
}
