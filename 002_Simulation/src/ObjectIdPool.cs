/*
 * Maps objects to integer ids 0 to 1023. Free ids are taken from the front of freeIds, and
 * released ids go back to the front, so the most recently freed id is reused first. Example: A and
 * B get 0 and 1; after A is released, C gets 0. Registering an object twice changes nothing. A
 * 1025th registration throws ArgumentOutOfRangeException from freeIds[0]. GetId returns -1 for
 * unknown objects. FindObject scans every pair and returns default(T) when no object has the id.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;

internal sealed class ObjectIdPool
{
	public ObjectIdPool()
	{
		this.FillFreeIds();
	}

	private void FillFreeIds()
	{
		for (int id = 0; id < this.maxIds; id++)
		{
			this.freeIds.Add(id);
		}
	}

	public int GetUsedCount()
	{
		return this.objectIds.Count;
	}

	public void Register<T>(T item)
	{
		if (!this.objectIds.ContainsKey(item))
		{
			this.objectIds.Add(item, this.freeIds[0]);
			this.usedIds.Add(this.freeIds[0]);
			this.freeIds.RemoveAt(0);
		}
	}

	public void Release<T>(T item)
	{
		if (this.objectIds.ContainsKey(item))
		{
			int id = this.objectIds[item];
			this.objectIds.Remove(item);
			this.usedIds.Remove(id);
			this.freeIds.Insert(0, id);
		}
	}

	public int GetId<T>(T item)
	{
		if (this.objectIds.ContainsKey(item))
		{
			return this.objectIds[item];
		}
		return -1;
	}

	public ReadOnlyCollection<int> GetUsedIds()
	{
		return this.usedIds.AsReadOnly();
	}

	public T FindObject<T>(int id)
	{
		foreach (KeyValuePair<object, int> pair in this.objectIds)
		{
			if (pair.Value == id)
			{
				return (T)pair.Key;
			}
		}
		return default(T);
	}

	public void Reset()
	{
		this.freeIds.Clear();
		this.usedIds.Clear();
		this.objectIds.Clear();
		this.FillFreeIds();
	}

	private Dictionary<object, int> objectIds = new Dictionary<object, int>();

	private List<int> freeIds = new List<int>();

	private List<int> usedIds = new List<int>();

	private readonly int maxIds = 1024;
}
