/// <summary>
/// The control state a machine is driven by (local input, a remote player or the AI): read each
/// frame by CubeInput, TankTrackDrive, CubeTargetSelector and ItemRotationController.
/// </summary>
public interface IMachineControl
{
	float forwardAxis { get; }
	float horizontalAxis { get; }
	bool moveUpwards { get; }
	bool moveDown { get; }
	float fire1 { get; }
	float fire2 { get; }
	/// <summary>Set back to false by CubeInput once the pulse has been taken.</summary>
	bool pulseAR { get; set; }
	bool toggleLight { get; }
}
