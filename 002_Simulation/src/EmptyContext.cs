/// <summary>
/// Declares no fields or methods, so an instance carries no data.
/// </summary>
sealed class EmptyContext
{
}
