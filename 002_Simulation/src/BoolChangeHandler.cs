/// <summary>
/// Told when a watched flag changes.
/// </summary>
internal interface BoolChangeHandler
{
    void HandleBoolChanged(bool value);
}
