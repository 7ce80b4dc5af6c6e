/// <summary>
/// Sizes shared by the grid and the chunk meshes: a cell has six faces, so six neighbours at most,
/// and the combined mesh's tint texture keeps one pixel per face of each cube.
/// </summary>
internal static class ChunkSizeUtil
{
    public static int GetFaceCount() => 6;

    public static int GetPixelsPerCube() => GetFaceCount();
}
