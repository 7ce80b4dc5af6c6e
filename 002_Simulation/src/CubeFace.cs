/// <summary>
/// The six faces of a grid cell, numbered 0 to 5 so loops can walk them by index, then Other for a
/// direction that is not along an axis.
/// </summary>
public enum CubeFace
{
    Up,
    Down,
    Left,
    Right,
    Front,
    Back,
    Other,
}
