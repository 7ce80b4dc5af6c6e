/*
 * Wraps a raw pay vault entry from the connection layer as a public history entry. Every property
 * reads the stored entry on each access. Timestamp converts the entry's millisecond Unix time to a
 * DateTime, and ItemKeys calls ToArray on the entry's key list each time it is read.
 */
using System;

namespace PlayerIOClient.Internal {
	class PayVaultHistoryEntryImpl : PayVaultHistoryEntry {
		private ConnectionUnity3D.PayVaultEntry entry;

		public override string Type {
			get { return entry.type; }
		}
		public override int Amount {
			get { return entry.amount; }
		}
		public override DateTime Timestamp {
			get { return DateTimeExtensionMethods.FromMilliUnixTime(entry.timestamp); }
		}
		public override string[] ItemKeys {
			get { return entry.itemKeys.ToArray(); }
		}
		public override string Reason {
			get { return entry.reason; }
		}
		public override string ProviderTransactionId {
			get { return entry.providerTransactionId; }
		}
		public override string ProviderPrice {
			get { return entry.providerPrice; }
		}

		public PayVaultHistoryEntryImpl(ConnectionUnity3D.PayVaultEntry entry) {
			this.entry = entry;
		}
	}
}
