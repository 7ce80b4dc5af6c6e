using UnityEngine;
using Svelto.IoC;

/// <summary>
/// Hands the explosion prefab used by the teleport effect to the injected data holder.
/// </summary>
public sealed class MachineTeleportData : MonoBehaviour
{
	public GameObject ExplosionPrefab;
	
	[Inject]
    internal TeleportDataHolder DataHolder
    {
        private get { return m_ETeleportContext; }
        set { m_ETeleportContext = value; }
	}
	
	/// <summary>
	/// DataHolder must already be injected before Start runs, or this line throws.
	/// </summary>
	void Start()
	{
		DataHolder.explosionPrefab = ExplosionPrefab;
	}

    TeleportDataHolder m_ETeleportContext;
}
