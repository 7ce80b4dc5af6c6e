/*
 * Opens buy dialogs. Each method first asks the Channel for "yahoo" payment info, then shows a
 * "buy" web dialog with it through Yahoo.ShowDialog and routes the dialog's result to the caller.
 * A result holding an "error" key becomes a GeneralError when an error callback exists.
 */
using System.Collections.Generic;

namespace PlayerIOClient.Internal
{
	class Payments : PlayerIOClient.YahooPayments
	{
		internal Channel Channel;
		private Yahoo yahoo;

		public Payments(Channel channel, Yahoo yahoo)
		{
			Channel = channel;
			this.yahoo = yahoo;
		}

		public override void ShowBuyCoinsDialog(int coinamount, Dictionary<string, string> purchaseArguments, Callback<Dictionary<string, string>> successCallback, Callback<PlayerIOError> errorCallback)
		{
			if (purchaseArguments == null)
			{
				purchaseArguments = new Dictionary<string, string>();
			}
			// The amount is written into the caller's own dictionary under coinamount, overwriting
			// any earlier value. For example, 500 is stored as "500".
			purchaseArguments["coinamount"] = coinamount.ToString();

			Channel.PayVaultPaymentInfo(
				"yahoo", purchaseArguments, null,
				info => Yahoo.ShowDialog("buy",
					info,
					Channel,
					result => {
						// With no error callback, a result containing "error" falls through to the
						// success callback.
						if (result.ContainsKey("error") && errorCallback != null) {
							errorCallback(new PlayerIOError(ErrorCode.GeneralError, result["error"]));
							return;
						} else if (successCallback != null)
						{
							successCallback(result);
						}
					}),
				errorCallback);
		}

		public override void ShowBuyItemsDialog(BuyItemInfo[] items, Dictionary<string, string> purchaseArguments, Callback<Dictionary<string, string>> successCallback, Callback<PlayerIOError> errorCallback)
		{
			Channel.PayVaultPaymentInfo(
				"yahoo", purchaseArguments, convert(items),
				info => Yahoo.ShowDialog("buy",
					info,
					Channel,
					result => {
						if (result.ContainsKey("error") && errorCallback != null) {
							errorCallback(new PlayerIOError(ErrorCode.GeneralError, result["error"]));
							return;
						} else if (successCallback != null)
						{
							successCallback(result);
						}
					}),
				errorCallback);
		}

		private List<Channel.SellItem> convert(BuyItemInfo[] items)
		{
			// Each item becomes a SellItem keyed by its ItemKey, with the item's properties
			// attached.
			return ListConverter.ConvertAll<BuyItemInfo, Channel.SellItem>(items, i => new Channel.SellItem { key = i.ItemKey, properties = SerializationHelpers.GetProperties(i) });
		}
	}
}
