/// <summary>
/// A sealed class with no members, holding no state or behavior.
/// </summary>
sealed class EmptyMarker
    {
    }
