/// <summary>
/// Holds one option's label together with its selected and locked flags.
/// </summary>
internal sealed class OptionEntry
{
    public string Label;
    public bool IsSelected;
    public bool IsLocked;
}
