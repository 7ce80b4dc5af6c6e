/// <summary>
/// Eight static strings, each decoded by ResourceStrings.DecodeString from its own integer key when
/// the class is first initialized, then exposed as shared mutable public fields.
/// </summary>
internal static class StringConstants
{
	public static string Value0 = ResourceStrings.DecodeString(-1506137404);
	public static string Value1 = ResourceStrings.DecodeString(-1506137427);
	public static string Value2 = ResourceStrings.DecodeString(-1506137229);
	public static string Value3 = ResourceStrings.DecodeString(-1506137252);
	public static string Value4 = ResourceStrings.DecodeString(-1506137300);
	public static string Value5 = ResourceStrings.DecodeString(-1506137330);
	public static string Value6 = ResourceStrings.DecodeString(-1506137094);
	public static string Value7 = ResourceStrings.DecodeString(-1506137121);
}
