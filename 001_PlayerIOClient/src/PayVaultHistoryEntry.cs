/*
 * Defines the read-only shape of one pay vault history entry: its type, amount, time, item keys,
 * reason and payment provider details.
 */
using System;

namespace PlayerIOClient {
	/// <summary>
	/// Represents an entry in your pay vaults history.
	/// </summary>
	public abstract class PayVaultHistoryEntry {
		public abstract string Type { get; }
		public abstract int Amount { get; }
		public abstract DateTime Timestamp { get; }
		public abstract string[] ItemKeys { get; }
		public abstract string Reason { get; }
		public abstract string ProviderTransactionId { get; }
		public abstract string ProviderPrice { get; }
	}
}
