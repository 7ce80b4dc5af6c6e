/// <summary>
/// The outcome of asking a screen to open.
/// </summary>
public enum ScreenOpenResult
{
	Idle,
	Normal,
	Opened,
	Success,
	Failed,
	Break,
	BreakAndFail,
	HideAll,
	IMMEDIATE
}
