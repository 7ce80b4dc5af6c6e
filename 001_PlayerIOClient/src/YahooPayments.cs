using System;
using System.Collections.Generic;

namespace PlayerIOClient
{
    /// <summary>
    /// Represents the base of a class that is used to access and display dialogs used by the payment system of PlayerIO.
    /// </summary>
    [Serializable]
	public abstract class YahooPayments
	{
        /// <summary>
        /// Displays a dialog used to let the user buy coins.
        /// </summary>
        /// <param name="coinamount">The amount of coins to buy.</param>
		/// <param name="purchaseArguments">Additional key-value pairs used with Payvault.</param>
		/// <param name="successCallback">Called when the dialog has been closed. 
        /// Contains key-value pairs with additional information.</param>
		/// <param name="errorCallback">Called if an error occurs.</param>
		public abstract void ShowBuyCoinsDialog(int coinamount, Dictionary<string, string> purchaseArguments, Callback<Dictionary<string, string>> successCallback, Callback<PlayerIOError> errorCallback);

        /// <summary>
        /// Displays a dialog used to let the user buy items.
        /// </summary>
        /// <param name="items">The list of items to buy</param>
		/// <param name="purchaseArguments">Additional key-value pairs used with Payvault.</param>
		/// <param name="successCallback">Called when the dialog has been closed. 
        /// Contains key-value pairs with additional information.</param>
		/// <param name="errorCallback">Called if an error occurs.</param>
		public abstract void ShowBuyItemsDialog(BuyItemInfo[] items, Dictionary<string, string> purchaseArguments, Callback<Dictionary<string, string>> successCallback, Callback<PlayerIOError> errorCallback);

        /// <summary>
        /// Displays a dialog used to let the user buy coins.
        /// </summary>
        /// <param name="coinamount">The amount of coins to buy.</param>
        /// <param name="successCallback">Called when the dialog has been closed. Contains key-value pairs with additional information.</param>
		public void ShowBuyCoinsDialog(int coinamount, Dictionary<string, string> purchaseArguments, Callback<Dictionary<string, string>> successCallback)
		{
			// Errors are not reported to the caller from this overload.
			ShowBuyCoinsDialog(coinamount, purchaseArguments, successCallback, null);
		}

		/// <summary>
		/// Displays a dialog used to let the user buy items.
		/// </summary>
		/// <param name="items">The list of items to buy</param>
		/// <param name="successCallback">Called when the dialog has been closed. Contains key-value pairs with additional information.</param>
		public void ShowBuyItemsDialog(BuyItemInfo[] items, Dictionary<string, string> purchaseArguments, Callback<Dictionary<string, string>> successCallback)
		{
			// Errors are not reported to the caller from this overload.
			ShowBuyItemsDialog(items, purchaseArguments, successCallback, null);
		}
	}
}
