/// <summary>
/// Mutable boolean holder that can be shared by reference; defaults to false.
/// </summary>
sealed class BoolFlag
{
    public bool isSet;

    public BoolFlag(bool value)
    {
        isSet = value;
    }

    public BoolFlag()
    {
    }
}
