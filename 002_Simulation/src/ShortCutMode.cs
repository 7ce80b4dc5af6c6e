/// <summary>
/// Which keyboard shortcuts a screen lets through.
/// </summary>
public enum ShortCutMode
{
	None,
	AllShortCuts,
	AnyKeyClear,
	NoKeyboardInputAllowed,
	OnlyEsc,
	OnlyGUINoSwitching
}
