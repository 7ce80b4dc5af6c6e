/*
 * Keeps a registry of peers and, as each new one arrives, wires its notifications both ways with
 * every peer already present. A peer introduced twice is logged and ignored.
 */
namespace Framework.Communication.PeersLinker
{
	using System.Collections.Generic;

	public class PeersLinker
	{
		private Dictionary<IPeer, PeerWirer> peers;

		public PeersLinker()
		{
			this.peers = new Dictionary<IPeer, PeerWirer>();
		}

		public void Introduce(IPeer colleague)
		{
			if (!this.peers.ContainsKey(colleague))
			{
				PeerWirer peerWirer = new PeerWirer(colleague);
				// The new wirer is added only after this loop, so it is never introduced to
				// itself.
				foreach (System.Collections.Generic.KeyValuePair<IPeer, PeerWirer> current in this.peers)
				{
					PeerWirer value = current.Value;
					this.MakeIntroductions(value, peerWirer);
				}
				this.peers.Add(colleague, peerWirer);
			}
			else
			{
				UnityEngine.Debug.Log(global::ResourceStrings.DecodeString(-1506103344) + colleague.ToString());
			}
		}

		private void MakeIntroductions(PeerWirer a, PeerWirer b)
		{
			a.Notifies(b);
			b.Notifies(a);
		}
	}
}
