using System;
using System.Collections.Generic;

namespace PlayerIOClient.Internal
{
	/// <summary>
	/// The client's PayVault: the coins and items of the signed-in user as the last call left
	/// them, kept up to date by every call that answers with the vault.
	/// </summary>
	internal class PayVaultClient : PayVault
	{
		private readonly PlayerIOChannel channel;
		private ApiChannelBase.identifier328 vault;
		private VaultItem[] items;

		public PayVaultClient(PlayerIOChannel channel)
		{
			this.channel = channel;
		}

		public override int Coins
		{
			get { return Loaded().identifier330; }
		}

		public override VaultItem[] Items
		{
			get { Loaded(); return items; }
		}

		private ApiChannelBase.identifier328 Loaded()
		{
			if (vault == null)
				throw new PlayerIOError(ErrorCode.GeneralError, "Cannot access the vault before it is loaded. Please call client.PayVault.Refresh() first");
			return vault;
		}

		/// <summary>Keeps the vault a reply carries, when it carries one.</summary>
		private void Store(ApiChannelBase.identifier328 contents)
		{
			if (contents == null)
				return;
			vault = contents;
			items = ListConverter.ConvertToArray(contents.identifier331, i => (VaultItem)new VaultItemInternal(i.identifier333, i.identifier334, new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).AddMilliseconds(i.identifier335), new _ObjCore(i.identifier336)));
		}

		private Callback<ApiChannelBase.identifier328> Updated(Callback successCallback)
		{
			return contents =>
			{
				Store(contents);
				if (successCallback != null)
					successCallback();
			};
		}

		private static List<ApiChannelBase.identifier358> ToWire(BuyItemInfo[] items)
		{
			return items == null ? null : ListConverter.ConvertAll(items, i => new ApiChannelBase.identifier358 { identifier359 = i.ItemKey, identifier360 = PlayerIOChannel.Property.ToWire(BigDB.GetProperties(i)) });
		}

		public override void Refresh(Callback successCallback, Callback<PlayerIOError> errorCallback)
		{
			channel.PayVaultRefresh(vault == null ? null : vault.identifier329, Updated(successCallback), errorCallback);
		}

		public override void ReadHistory(uint page, uint pageSize, Callback<PayVaultHistoryEntry[]> successCallback, Callback<PlayerIOError> errorCallback)
		{
			channel.PayVaultReadHistory(page, pageSize, entries =>
			{
				if (successCallback != null)
					successCallback(ListConverter.ConvertToArray(entries, e => (PayVaultHistoryEntry)new PayVaultHistoryEntryImpl(new PlayerIOChannel.PayVaultEntry { identifier316 = e.identifier316, identifier317 = e.identifier317, identifier318 = e.identifier318, identifier319 = e.identifier319, identifier320 = e.identifier320, identifier321 = e.identifier321, identifier322 = e.identifier322 })));
			}, errorCallback);
		}

		public override void Credit(uint coinAmount, string reason, Callback successCallback, Callback<PlayerIOError> errorCallback)
		{
			channel.PayVaultCredit(coinAmount, reason, Updated(successCallback), errorCallback);
		}

		public override void Debit(uint coinAmount, string reason, Callback successCallback, Callback<PlayerIOError> errorCallback)
		{
			channel.PayVaultDebit(coinAmount, reason, Updated(successCallback), errorCallback);
		}

		public override void Consume(VaultItem[] items, Callback successCallback, Callback<PlayerIOError> errorCallback)
		{
			channel.PayVaultConsume(ListConverter.ConvertAll(items, i => i.Id), Updated(successCallback), errorCallback);
		}

		public override void Buy(bool storeItems, BuyItemInfo[] items, Callback successCallback, Callback<PlayerIOError> errorCallback)
		{
			channel.PayVaultBuy(ToWire(items), storeItems, Updated(successCallback), errorCallback);
		}

		public override void Give(BuyItemInfo[] items, Callback successCallback, Callback<PlayerIOError> errorCallback)
		{
			channel.PayVaultGive(ToWire(items), Updated(successCallback), errorCallback);
		}

		public override void GetBuyCoinsInfo(string provider, Dictionary<string, string> purchaseArguments, Callback<Dictionary<string, string>> successCallback, Callback<PlayerIOError> errorCallback)
		{
			channel.PayVaultPaymentInfo(provider, purchaseArguments, (List<ApiChannelBase.identifier358>)null, successCallback, errorCallback);
		}

		public override void GetBuyDirectInfo(string provider, Dictionary<string, string> purchaseArguments, BuyItemInfo[] items, Callback<Dictionary<string, string>> successCallback, Callback<PlayerIOError> errorCallback)
		{
			channel.PayVaultPaymentInfo(provider, purchaseArguments, ToWire(items), successCallback, errorCallback);
		}

		public override void UseBuyInfo(string provider, Dictionary<string, string> providerArguments, Callback<Dictionary<string, string>> successCallback, Callback<PlayerIOError> errorCallback)
		{
			channel.PayVaultUsePaymentInfo(provider, providerArguments, output =>
			{
				Store(output.VaultContents);
				if (successCallback != null)
					successCallback(WireConversion.Convert(ListConverter.ConvertAll<PlayerIO.StringPair, ApiChannelBase.identifier116>(output.ProviderResults, p => p)));
			}, errorCallback);
		}
	}

	/// <summary>The client's game requests; the first commit calls none of their members.</summary>
	internal class GameRequestsClient : GameRequests
	{
		public GameRequestsClient(PlayerIOChannel channel) { }
	}

	/// <summary>The client's achievements; the first commit calls none of their members.</summary>
	internal class AchievementsClient : Achievements
	{
		public AchievementsClient(PlayerIOChannel channel) { }
	}
}
