/*
 * Abstract SerializableData base that adds a NetworkViewID and passes byte data to the base
 * constructor.
 */
using UnityEngine;

internal abstract class NetworkViewEntity : SerializableData
{
	public NetworkViewEntity()
	{
	}

	public NetworkViewEntity(byte[] data) : base(data)
	{
	}

	public NetworkViewID networkViewId;
}
