/*
 * Holds the cube type chosen for placing and a rotation, and notifies subscribers when the choice
 * changes.
 */
using System;
using System.Runtime.CompilerServices;

internal sealed class CubeSelectionModel : ICubeHolder
{
	/// <summary>
	/// This field is static, so every instance reads and writes the same selection; only the
	/// rotation is kept per instance.
	/// </summary>
	private static CubeTypeID selectedCube = CubeTypeID.StandardCubeID;

	private Action<CubeTypeID> onCubeSelectedChanged;

	private int rotation;

	private static Action<CubeTypeID> defaultSelectionHandler;

	public event Action<CubeTypeID> OnCubeSelectedChanged
	{
		[MethodImpl(MethodImplOptions.Synchronized)]
		add
		{
			onCubeSelectedChanged += value;
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		remove
		{
			onCubeSelectedChanged -= value;
		}
	}

	public CubeTypeID selectedCubeID
	{
		get
		{
			return selectedCube;
		}
		set
		{
			if (selectedCube != value)
			{
				selectedCube = value;
				// Fires only on a real change; setting the current value again raises nothing.
				onCubeSelectedChanged(value);
			}
		}
	}

	public int currentRotation
	{
		get
		{
			return rotation;
		}
		set
		{
			rotation = value;
		}
	}

	/// <summary>
	/// Starting from a shared no-op handler lets the setter invoke the event without a null check.
	/// </summary>
	public CubeSelectionModel()
	{
		if (defaultSelectionHandler == null)
		{
			defaultSelectionHandler = IgnoreSelection;
		}
		onCubeSelectedChanged = defaultSelectionHandler;
	}

	private static void IgnoreSelection(CubeTypeID cubeType)
	{
	}
}
