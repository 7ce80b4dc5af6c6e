/// <summary>
/// The editing axes read in one frame, by EditingInputAxis.
/// </summary>
internal sealed class InputEditingData
{
    readonly float[] values = new float[System.Enum.GetValues(typeof(EditingInputAxis)).Length];

    public void Set(EditingInputAxis axis, float value)
    {
        values[(int)axis] = value;
    }
}

/// <summary>
/// The editing inputs: the cube rotation axis and the quit button.
/// </summary>
internal enum EditingInputAxis
{
    ROTATE_CUBE,
    QUIT
}
