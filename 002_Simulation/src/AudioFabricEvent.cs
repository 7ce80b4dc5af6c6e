/// <summary>
/// Maps AudioFabricGameEvents values to event names by using each value's integer as an index into
/// StringEvents, so the array order must match the enum's numbering; a value outside the array
/// throws IndexOutOfRangeException.
/// </summary>
public class AudioFabricEvent
{
	public static string[] StringEvents = new string[]
	{	
			"AMB_ZoneEntrance_Music_Play", 
			"AMB_ZoneEntrance_Music_Stop", 
			"AMB_ZoneEntrance_Vox_Play", 
			"AFX_Footstep_Material_Composite_Play",
			"AFX_Footstep_Robot_Walk_Play",
			"AFX_ARRifle_BulletPool_Fire_Play", 
			"Player_FootstepDir",
			"AFX_ARRifle_ShellEjects_Play", 
			"AFX_ARRifle_Pulse_Play",
			"APP_Vox_Notification_Play", 
			"AFX_HeliumCube_Rocket_Play", 
			"AFX_HeliumCube_Loop_Start_Play", 
			"AFX_HeliumCube_Death_Play",
			"AFX_HeliumCube_Die_Player",
			"AFX_HeliumCube_Loop_Stop_Play",
			"AFX_FireCube_Fire_Play",
			"AFX_FireCube_Flame_Start_Play",
			"AFX_FireCube_Death_Play",
			"AFX_FireCube_Die_Player",
			"AFX_FireCube_Stop_Play" 
	};

	public static string Name(AudioFabricGameEvents eventEnum)
	{
		return StringEvents[(int)eventEnum];
	}
}
