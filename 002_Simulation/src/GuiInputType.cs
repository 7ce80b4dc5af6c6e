/// <summary>
/// What a GUI input does to its screen.
/// </summary>
public enum GuiInputType
{
	Show,
	Hide,
	Toggle
}
