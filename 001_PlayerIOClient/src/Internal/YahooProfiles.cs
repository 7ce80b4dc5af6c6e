/*
 * Serves Yahoo profile access for a client. MyProfile returns the profile most recently passed to
 * Refreshed, and throws a YahooNotLoaded error until Refreshed has been called. ShowProfile opens
 * a profile dialog through Yahoo.ShowDialog over the channel. LoadProfiles asks the channel for
 * the requested ids and returns an array aligned with the input ids.
 */
using System.Collections.Generic;

namespace PlayerIOClient.Internal
{
	internal class YahooProfiles : PlayerIOClient.YahooProfiles
	{
		internal Channel Channel;

		private global::PlayerIOClient.Internal.Yahoo yahoo;

		/// <summary>
		/// Stays null until Refreshed supplies a profile.
		/// </summary>
		private global::PlayerIOClient.YahooProfile myProfile;

		public override global::PlayerIOClient.YahooProfile MyProfile
		{
			get
			{
				if (this.myProfile == null)
				{
					throw new global::PlayerIOClient.PlayerIOError(ErrorCode.YahooNotLoaded, "Cannot access profile before Yahoo has loaded. Please call client.Yahoo.Refresh() first.");
				}
				return this.myProfile;
			}
		}

		public YahooProfiles(Channel channel, global::PlayerIOClient.Internal.Yahoo yahoo)
		{
			this.Channel = channel;
			this.yahoo = yahoo;
		}

		/// <summary>
		/// Replaces any earlier profile; after this call, MyProfile stops throwing as long as the
		/// value is not null.
		/// </summary>
		internal void Refreshed(global::PlayerIOClient.YahooProfile myProfile)
		{
			this.myProfile = myProfile;
		}

		public override void ShowProfile(string userId, Callback closedCallback)
		{
			global::PlayerIOClient.Internal.Yahoo.ShowDialog("profile", new Dictionary<string, string>
			{
				{
					"userId",
					userId
				}
			}, this.Channel, delegate
			{
				Callback callback = closedCallback;
				if (callback != null)
				{
					callback();
				}
			});
		}

		public override void LoadProfiles(string[] userIds, Callback<global::PlayerIOClient.YahooProfile[]> successCallback, Callback<PlayerIOError> errorCallback)
		{
			// With no success callback the request is not sent at all, so errorCallback is never
			// called either.
			if (successCallback == null)
			{
				return;
			}
			// An empty id list completes immediately with an empty array, without contacting the
			// server.
			if (userIds.Length == 0)
			{
				successCallback(new global::PlayerIOClient.Internal.YahooProfile[0]);
				return;
			}
			Channel channel = this.Channel;
			List<string> list = new List<string>(userIds);
			channel.SocialLoadProfiles(list, delegate(List<Channel.SocialProfile> profiles)
			{
				global::PlayerIOClient.YahooProfile[] value = convertSocialProfilesToYahooProfiles(userIds, profiles);
				successCallback(value);
			}, errorCallback);
		}

		private global::PlayerIOClient.YahooProfile[] convertSocialProfilesToYahooProfiles(string[] userIds, List<Channel.SocialProfile> profiles)
		{
			global::PlayerIOClient.YahooProfile[] array = new global::PlayerIOClient.YahooProfile[userIds.Length];
			// The output keeps the length and order of userIds, and an id with no returned profile
			// leaves null at its index; for ids [a, b] with only b returned, the result is [null,
			// profile b].
			for (int i = 0; i != userIds.Length; i++)
			{
				// Find takes the first profile whose id matches, and a null reply list leaves
				// every slot null.
				Channel.SocialProfile socialProfile = (profiles == null) ? null : profiles.Find((Channel.SocialProfile p) => p.userId == userIds[i]);
				if (socialProfile != null)
				{
					array[i] = new global::PlayerIOClient.Internal.YahooProfile(socialProfile);
				}
			}
			return array;
		}
	}
}
