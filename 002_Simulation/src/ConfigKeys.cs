/// <summary>
/// Seven static string keys, each decoded once through ResourceStrings.DecodeString when the class
/// is first used. The fields are public and not readonly, so other code can reassign them.
/// </summary>
internal sealed class ConfigKeys
{
	public static string StringKey1 = ResourceStrings.DecodeString(-1506145586);

	public static string StringKey2 = ResourceStrings.DecodeString(-1506145631);

	public static string StringKey3 = ResourceStrings.DecodeString(-1506145640);

	public static string StringKey4 = ResourceStrings.DecodeString(-1506145410);

	public static string StringKey5 = ResourceStrings.DecodeString(-1506145429);

	public static string StringKey6 = ResourceStrings.DecodeString(-1506145467);

	public static string StringKey7 = ResourceStrings.DecodeString(-1506145488);
}
