using System.Collections.Generic;
using Xunit;

public class CubeSelectionTests
{
    [Fact]
    public void SelectingACubeTellsListenersOnlyWhenTheSelectionChanges()
    {
        ICubeHolder holder = new CubeSelectionModel();
        holder.selectedCubeID = CubeTypeID.StandardCubeID;
        var seen = new List<uint>();
        holder.OnCubeSelectedChanged += id => seen.Add(id);

        holder.selectedCubeID = (CubeTypeID)7u;
        holder.selectedCubeID = (CubeTypeID)7u;
        holder.selectedCubeID = CubeTypeID.DrivingSeatCubeID;

        Assert.Equal(CubeTypeID.DrivingSeatCubeID, holder.selectedCubeID);
        Assert.Equal(new List<uint> { 7u, CubeTypeID.DrivingSeatCubeID }, seen);
    }
}
