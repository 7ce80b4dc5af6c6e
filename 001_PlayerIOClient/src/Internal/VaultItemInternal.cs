/*
 * Concrete VaultItem that forwards every constructor argument unchanged to its base.
 */
using System;

namespace PlayerIOClient.Internal
{
	class VaultItemInternal : VaultItem
	{
		public VaultItemInternal(string id, string itemKey, DateTime purchaseDate, _DBBase<string> core)
			: base(id, itemKey, purchaseDate, core)
		{
		}
	}
}
