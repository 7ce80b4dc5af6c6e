/*
 * Event arguments that carry a single index value, set at construction.
 */
using System;

internal sealed class IndexChangedEventArgs : EventArgs
{
	public int Index;

	public IndexChangedEventArgs(int index)
	{
		Index = index;
	}
}
