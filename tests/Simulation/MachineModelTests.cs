using System;
using Xunit;

public class MachineModelTests
{
    static MachineModel TwoCubes()
    {
        var model = new MachineModel();
        model.GetCubeList().Add(new AnchorPoint { cubeTypeId = CubeTypeID.DrivingSeatCubeID, gridPosition = new Byte3(1, 2, 3) });
        model.GetCubeList().Add(new AnchorPoint { cubeTypeId = 300u, gridPosition = new Byte3(1, 3, 3), damage = 5, showAsDamged = true });
        return model;
    }

    [Fact]
    public void SavedRobotLoadsBackWithItsCubesAndDamageFlagOnlyWhenKept()
    {
        byte[] kept = TwoCubes().BuildBinaryStream(true).ToArray();
        var loaded = new MachineModel(kept);

        Assert.Equal(2, loaded.GetCubeList().GetCount());
        AnchorPoint damaged = loaded.GetCubeList().GetByKey(new Byte3(1, 3, 3));
        Assert.Equal(300u, damaged.cubeTypeId);
        Assert.Equal(5, damaged.damage);
        Assert.True(damaged.showAsDamged);
        Assert.Equal((uint)CubeTypeID.DrivingSeatCubeID, loaded.GetCubeList().GetAt(0).cubeTypeId);

        Assert.False(new MachineModel(TwoCubes().BuildBinaryStream().ToArray()).GetCubeList().GetAt(1).showAsDamged);
        Assert.Equal(kept, TwoCubes().GetCompresesdRobotData(true));
    }

    [Fact]
    public void CopiedRobotOwnsItsCubesAndTwoCubesInOneCellAreRefused()
    {
        var original = TwoCubes();
        var copy = new MachineModel(original);
        copy.GetCubeList().GetAt(0).damage = 9;
        Assert.Equal(0, original.GetCubeList().GetAt(0).damage);

        byte[] data = TwoCubes().BuildBinaryStream().ToArray();
        data[17] = 2;
        Assert.Throws<ArgumentException>(() => new MachineModel(data));
    }
}
