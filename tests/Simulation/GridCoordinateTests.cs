using UnityEngine;
using Xunit;

public class GridCoordinateTests
{
    [Fact]
    public void CellKeysRoundTripAndNegativeOffsetsStepBack()
    {
        var cell = new Byte3(3, 200, 17);
        Assert.Equal(cell, Byte3.KeyGrid(cell.GridKey()));
        Assert.NotEqual(Byte3.GridKey(1, 2, 3), Byte3.GridKey(3, 2, 1));

        // BlockGrid adds the Byte3 of a rotated offset; a slightly-off -1 must still step back.
        Assert.Equal(new Byte3(2, 200, 18), cell + new Byte3(new Vector3(-0.9999999f, 0f, 1.0000001f)));
        Assert.Equal(new Int3(-1, 0, 1), (Int3)new Byte3(2, 200, 18) - (Int3)cell);
    }
}
