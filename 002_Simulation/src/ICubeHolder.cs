using System;

/// <summary>
/// The cube the player has chosen to place and its rotation (CubeSelectionModel); placement,
/// raycasting and the hints read and change it.
/// </summary>
public interface ICubeHolder
{
	event Action<CubeTypeID> OnCubeSelectedChanged;
	CubeTypeID selectedCubeID { get; set; }
	int currentRotation { get; set; }
}
