/// <summary>
/// A BoolChangeHandler whose HandleBoolChanged ignores the value it is given.
/// </summary>
internal sealed class EmptyBoolHandler : BoolChangeHandler
{
	public void HandleBoolChanged(bool value)
	{
	}
}
