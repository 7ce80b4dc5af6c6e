/*
 * Pairs a slot ID with an Action<uint> callback; because it is a struct, setters called on a copy
 * leave the original unchanged.
 */
using System;

internal struct SlotCallbackHolder
{
	private uint slotId;

	private Action<uint> callback;

	public uint GetSlotId()
	{
		return this.slotId;
	}

	public void SetSlotId(uint value)
	{
		this.slotId = value;
	}

	public Action<uint> GetCallback()
	{
		return this.callback;
	}

	public void SetCallback(Action<uint> value)
	{
		this.callback = value;
	}
}
