using System.Collections.Generic;
using PlayerIOClient.Internal;

namespace PlayerIOClient {
    /// <summary>
    /// The pay vault.
    /// </summary>
    public abstract class PayVault {

        /// <summary>
        /// The amount of coins in this vault.
        /// </summary>
        public abstract int Coins { get; }

        /// <summary>
        /// The items in this vault.
        /// </summary>
        public abstract VaultItem[] Items { get; }
        
        /// <summary>
        /// If the given item key exists in this vault.
        /// </summary>
        /// <param name="itemKey">The item key to search after.</param>
        public bool Has(string itemKey) {
            // Items is an abstract property and is read again on every iteration, so each access
            // goes through the override. An empty vault returns false without comparing anything.
            for (int i = 0; i != Items.Length; i++) {

                // String == compares ordinally and is case-sensitive, so "Sword" and "sword" are
                // different keys. A null itemKey matches only items whose key is also null.
                if (Items[i].ItemKey == itemKey)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Returns the first item corresponding to the given item key in this vault.
        /// </summary>
        /// <param name="itemKey">The item key to search after.</param>
        public VaultItem First(string itemKey) {
            // The search follows array order, so the first matching entry wins even when the same
            // key appears several times.
            for (int i = 0; i != Items.Length; i++) {

                if (Items[i].ItemKey == itemKey)
                    return Items[i];
            }
            // No match yields null rather than an exception, so callers must check the result
            // before using it.
            return null;
        }

        /// <summary>
        /// Counts the items in this vault with the given item key.
        /// </summary>
        /// <param name="itemKey">The item key to search after.</param>
        public int Count(string itemKey) {
            // The count starts at zero, so an empty vault or an unknown key returns 0. For a vault
            // holding keys "a", "b", "a", Count("a") returns 2.
            int found = 0;
            for (int i = 0; i != Items.Length; i++) {
                // Matching uses the same ordinal, case-sensitive equality as Has and First, so
                // these three methods always agree on which items share a key.
                if (Items[i].ItemKey == itemKey)
                    found++;
            }
            return found;
        }

        /// <summary>
        /// Refresh the vault, pulling in the latest vault contents from the underlying service.
        /// </summary>
        /// <param name="successCallback">Success callback.</param>
        /// <param name="errorCallback">Error callback. (optional)</param>
        public abstract void Refresh(Callback successCallback, Callback<PlayerIOError> errorCallback);

        /// <summary>
        /// Refresh the vault, pulling in the latest vault contents from the underlying service.
        /// </summary>
        /// <param name="successCallback">Success callback.</param>
        public void Refresh(Callback successCallback) {
            // This convenience overload passes a null error callback, which the abstract overload
            // documents as optional.
            Refresh(successCallback, null);
        }

        /// <summary>
        /// Fetches the vault history, listing the latest credits (sales) and debits (purchases) using the PayVault.
        /// </summary>
        /// <param name="page">What page to fetch, starting on page 1.</param>
        /// <param name="pageSize">Size of each page.</param>
		/// <param name="successCallback">Success callback.</param>
        /// <param name="errorCallback">Error callback. (optional)</param>
        public abstract void ReadHistory(uint page, uint pageSize, Callback<PayVaultHistoryEntry[]> successCallback, Callback<PlayerIOError> errorCallback);
        
        /// <summary>
        /// Fetches the vault history, listing the latest credits (sales) and debits (purchases) using the PayVault.
        /// </summary>
        /// <param name="page">What page to fetch, starting on page 1.</param>
        /// <param name="pageSize">Size of each page.</param>
		/// <param name="successCallback">Success callback.</param>
        public void ReadHistory(uint page, uint pageSize, Callback<PayVaultHistoryEntry[]> successCallback) {
            // Pages start at 1. Because page and pageSize are uint, negative values cannot be
            // passed. The error callback is left null.
            ReadHistory(page, pageSize, successCallback, null);
        }
        
        /// <summary>
        /// Credits (deposits) coins in the Pay Vault. NOTE: This method is not available from the game client, only from Web!
        /// </summary>
        /// <param name="coinAmount">The amount of coins to credit.</param>
        /// <param name="reason">A reason for the credit, which will be stored for statistical purposes.</param>
		/// <param name="successCallback">Success callback.</param>
        /// <param name="errorCallback">Error callback. (optional)</param>
        public abstract void Credit(uint coinAmount, string reason, Callback successCallback, Callback<PlayerIOError> errorCallback);
        
        /// <summary>
        /// Credits (deposits) coins in the Pay Vault. NOTE: This method is not available from the game client, only from Web!
        /// </summary>
        /// <param name="coinAmount">The amount of coins to credit.</param>
        /// <param name="reason">A reason for the credit, which will be stored for statistical purposes.</param>
		/// <param name="successCallback">Success callback.</param>
        public void Credit(uint coinAmount, string reason, Callback successCallback) {
            // Because coinAmount is uint, a negative credit cannot be expressed. The reason and
            // the success callback are passed through unchanged, with no error callback.
            Credit(coinAmount, reason, successCallback, null);
        }

        /// <summary>
        /// Debits (withdraws) coins in the Pay Vault. After calling this method the coins in the Pay Vault will be reduced by the coin amount specified.
        /// </summary>
        /// <param name="coinAmount">The amount of coins to debit.</param>
        /// <param name="reason">A reason for the debit, which will be stored for statistical purposes.</param>
        /// <param name="successCallback">Success callback.</param>
        /// <param name="errorCallback">Error callback. (optional)</param>
        public abstract void Debit(uint coinAmount, string reason, Callback successCallback, Callback<PlayerIOError> errorCallback);
        
        /// <summary>
        /// Debits (withdraws) coins in the Pay Vault. After calling this method the coins in the Pay Vault will be reduced by the coin amount specified.
        /// </summary>
        /// <param name="coinAmount">The amount of coins to debit.</param>
        /// <param name="reason">A reason for the debit, which will be stored for statistical purposes.</param>
        /// <param name="successCallback">Success callback.</param>
        public void Debit(uint coinAmount, string reason, Callback successCallback) {
            // Because coinAmount is uint, a debit can never be used to add coins. Only the error
            // callback is dropped, set to null.
            Debit(coinAmount, reason, successCallback, null);
        }

        /// <summary>
        /// Consume items from the Pay Vault. After calling this method the items in the Pay Vault will be reduced by the items specified.
        /// </summary>
        /// <param name="items">An array containing the item keys of items to consume.</param>
        /// <param name="successCallback">Success callback.</param>
        /// <param name="errorCallback">Error callback. (optional)</param>
        public abstract void Consume(VaultItem[] items, Callback successCallback, Callback<PlayerIOError> errorCallback);

        /// <summary>
        /// Consume items from the Pay Vault. After calling this method the items in the Pay Vault will be reduced by the items specified.
        /// </summary>
        /// <param name="items">An array containing the item keys of items to consume.</param>
        /// <param name="successCallback">Success callback.</param>
        public void Consume(VaultItem[] items, Callback successCallback) {
            // The items array is forwarded as given, with a null error callback, so failures in
            // this overload reach no callback from here.
            Consume(items, successCallback, null);
        }
        
        /// <summary>
        /// Buy items from the game using coins in the Pay Vault. NOTE: This method is not available from the game client, only from Web!
        /// </summary>
        /// <param name="storeItems">Add the items to the Pay Vault or counsume them as they are purchased (Coins will be deducted in both cases).</param>
        /// <param name="items">An array containing the item keys and the coin price of the item being purchased. You can specify the same key many times in a single purchase.</param>
        /// <param name="successCallback">Success callback.</param>
        /// <param name="errorCallback">Error callback. (optional)</param>
		public abstract void Buy(bool storeItems, BuyItemInfo[] items, Callback successCallback, Callback<PlayerIOError> errorCallback);

        /// <summary>
        /// Buy items from the game using coins in the Pay Vault. NOTE: This method is not available from the game client, only from Web!
        /// </summary>
        /// <param name="storeItems">Add the items to the Pay Vault or counsume them as they are purchased (Coins will be deducted in both cases).</param>
        /// <param name="items">An array containing the item keys and the coin price of the item being purchased. You can specify the same key many times in a single purchase.</param>
        /// <param name="successCallback">Success callback.</param>
        public void Buy(bool storeItems, BuyItemInfo[] items, Callback successCallback) {
            // storeItems and the items array are forwarded unchanged. Whether bought items are
            // kept or consumed is decided only by that flag.
            Buy(storeItems, items, successCallback, null);
        }

        /// <summary>
        /// Give items based on purchases using real money and transfer them to the Pay Vault. NOTE: This method is not available from the game client, only from Web!
        /// </summary>
        /// <param name="items">An array containing the item keys and the coin price of the item being purchased. You can specify the same key many times in a single purchase.</param>
        /// <param name="successCallback">Success callback.</param>
        /// <param name="errorCallback">Error callback. (optional)</param>
		public abstract void Give(BuyItemInfo[] items, Callback successCallback, Callback<PlayerIOError> errorCallback);

        /// <summary>
        /// Give items based on purchases using real money and transfer them to the Pay Vault. NOTE: This method is not available from the game client, only from Web!
        /// </summary>
        /// <param name="items">An array containing the item keys and the coin price of the item being purchased. You can specify the same key many times in a single purchase.</param>
        /// <param name="successCallback">Success callback.</param>
        public void Give(BuyItemInfo[] items, Callback successCallback) {
            // The items array is forwarded unchanged with a null error callback. A key may appear
            // several times in the same array.
            Give(items, successCallback, null);
        }

        /// <summary>
        /// Get info about how to buy coins.
        /// </summary>
		/// <param name="provider">Payment provider that will handle the payment.</param>
	    /// <param name="purchaseArguments">Arguments used to set up the purchase.</param>
		/// <param name="successCallback">Success callback.</param>
        /// <param name="errorCallback">Error callback. (optional)</param>
		public abstract void GetBuyCoinsInfo(string provider, Dictionary<string, string> purchaseArguments, Callback<Dictionary<string, string>> successCallback, Callback<PlayerIOError> errorCallback);

        /// <summary>
        /// Get info about how to buy coins.
        /// </summary>
		/// <param name="provider">Payment provider that will handle the payment.</param>
	    /// <param name="purchaseArguments">Arguments used to set up the purchase.</param>
		/// <param name="successCallback">Success callback.</param>
		public void GetBuyCoinsInfo(string provider, Dictionary<string, string> purchaseArguments, Callback<Dictionary<string, string>> successCallback) {
			// The provider name and the purchaseArguments dictionary are forwarded as they are.
			// The result comes back to the caller as a string dictionary through successCallback.
			GetBuyCoinsInfo(provider, purchaseArguments, successCallback, null);
		}
        
        /// <summary>
        /// Get info about how to buy items directly.
        /// </summary>
		/// <param name="items">An array containing the item keys and the coin price of the item being purchased. You can specify the same key many times in a single purchase.</param>
		/// <param name="provider">Payment provider that will handle the payment.</param>
	    /// <param name="purchaseArguments">Arguments used to set up the purchase.</param>
		/// <param name="successCallback">Success callback.</param>
        /// <param name="errorCallback">Error callback. (optional)</param>
		public abstract void GetBuyDirectInfo(string provider, Dictionary<string, string> purchaseArguments, BuyItemInfo[] items, Callback<Dictionary<string, string>> successCallback, Callback<PlayerIOError> errorCallback);

        /// <summary>
        /// Get info about how to buy items directly.
        /// </summary>
		/// <param name="items">An array containing the item keys and the coin price of the item being purchased. You can specify the same key many times in a single purchase.</param>
		/// <param name="provider">Payment provider that will handle the payment.</param>
	    /// <param name="purchaseArguments">Arguments used to set up the purchase.</param>
		/// <param name="successCallback">Success callback.</param>
		public void GetBuyDirectInfo(string provider, Dictionary<string, string> purchaseArguments, BuyItemInfo[] items, Callback<Dictionary<string, string>> successCallback) {
			// The argument order differs from the parameter documentation order: provider and
			// purchaseArguments come before items here as well as in the abstract overload.
			GetBuyDirectInfo(provider, purchaseArguments, items, successCallback, null);
		}
		
        /// <summary>
        /// Marks a purchase as used and denies it from being redeemed a second time.
        /// </summary>
		/// <param name="provider">Payment provider that will handle the payment.</param>
	    /// <param name="providerArguments">Arguments returned by the payment provider.</param>
		/// <param name="successCallback">Success callback.</param>
        /// <param name="errorCallback">Error callback. (optional)</param>
		public abstract void UseBuyInfo(string provider, Dictionary<string, string> providerArguments, Callback<Dictionary<string, string>> successCallback, Callback<PlayerIOError> errorCallback);

        /// <summary>
        /// Marks a purchase as used and denies it from being redeemed a second time.
        /// </summary>
		/// <param name="provider">Payment provider that will handle the payment.</param>
	    /// <param name="providerArguments">Arguments returned by the payment provider.</param>
		/// <param name="successCallback">Success callback.</param>
		public void UseBuyInfo(string provider, Dictionary<string, string> providerArguments, Callback<Dictionary<string, string>> successCallback) {
			// providerArguments are passed through as received. The error callback is set to null
			// in this overload.
			UseBuyInfo(provider, providerArguments, successCallback, null);
		}

    }
}
