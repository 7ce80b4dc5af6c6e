/*
 * On Start, finds every component on this object and its active children that implements IPeer and
 * introduces each one to a single private PeersLinker.
 */
using Framework.Communication.PeersLinker;
using UnityEngine;

public class PeerLinkerComponent : MonoBehaviour
{
	private void Start()
	{
		this.processComponents();
	}

	private void processComponents()
	{
		Component[] componentsInChildren = base.GetComponentsInChildren<Component>();
		foreach (Component component in componentsInChildren)
		{
			if (component is IPeer)
			{
				this._peersLinker.Introduce(component as IPeer);
			}
		}
	}

	private PeersLinker _peersLinker = new PeersLinker();
}
