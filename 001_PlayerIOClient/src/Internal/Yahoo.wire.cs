using System.Collections.Generic;

namespace PlayerIOClient.Internal
{
	/// <summary>The social and Yahoo payment calls of Internal.Yahoo, Relations, YahooProfiles and Payments, in the names they read.</summary>
	public abstract partial class Channel
	{
		/// <summary>The token of the signed-in user, which dialogs are shown for.</summary>
		public string token { get { return ConnectionToken; } }

		public class SocialProfile
		{
			public string userId;
			public string displayName;
			public string avatarURL;
			public long lastOnline;
			public string countryCode;

			internal static SocialProfile From(identifier752 profile)
			{
				return profile == null ? null : new SocialProfile { userId = profile.identifier753, displayName = profile.identifier754, avatarURL = profile.identifier755, lastOnline = profile.identifier756, countryCode = profile.identifier757 };
			}
		}

		/// <summary>The player's profile, friends (ids and profiles) and blocked users.</summary>
		public class socialContent
		{
			public SocialProfile profile;
			public string[] friends;
			public SocialProfile[] friendprofiles;
			public string[] blocked;
		}

		/// <summary>An item to buy: its key and the properties it is bought with.</summary>
		public class SellItem
		{
			public string key;
			public List<PlayerIOChannel.Property> properties;
		}

		public void SocialRefresh(Callback<socialContent> onSuccess, Callback<PlayerIOError> onError)
		{
			Call<identifier747, identifier748, PlayerIOError>(601, new identifier747(), result =>
			{
				if (onSuccess == null) return;
				var friends = ListConverter.ConvertToArray(result.identifier750, SocialProfile.From);
				onSuccess(new socialContent
				{
					profile = SocialProfile.From(result.identifier749),
					friendprofiles = friends,
					friends = System.Array.ConvertAll(friends, f => f.userId),
					blocked = result.identifier751 == null ? new string[0] : result.identifier751.ToArray()
				});
			}, onError);
		}

		public void SocialLoadProfiles(List<string> userIds, Callback<List<SocialProfile>> onSuccess, Callback<PlayerIOError> onError)
		{
			Call<identifier759, identifier761, PlayerIOError>(604, new identifier759 { identifier760 = userIds }, result => { if (onSuccess != null) onSuccess(ListConverter.ConvertAll(result.identifier762, SocialProfile.From)); }, onError);
		}

		public void PayVaultPaymentInfo(string provider, Dictionary<string, string> purchaseArguments, List<SellItem> items, Callback<Dictionary<string, string>> onSuccess, Callback<PlayerIOError> onError)
		{
			var wireItems = items == null ? null : items.ConvertAll(i => new identifier358 { identifier359 = i.key, identifier360 = PlayerIOChannel.Property.ToWire(i.properties) });
			PayVaultPaymentInfo(provider, purchaseArguments, wireItems, onSuccess, onError);
		}
	}

	/// <summary>The properties of an item to buy, as BigDB sends them.</summary>
	internal static class SerializationHelpers
	{
		public static List<PlayerIOChannel.Property> GetProperties(BuyItemInfo item)
		{
			return BigDB.GetProperties(item);
		}
	}
}
