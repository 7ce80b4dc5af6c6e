/*
 * Holds a read-only Yahoo profile built from a channel social profile. It copies the user id,
 * name, avatar URL and country code, and turns the millisecond Unix timestamp for last-online time
 * into a UTC DateTime.
 */
using System;

namespace PlayerIOClient.Internal
{
	internal class YahooProfile : global::PlayerIOClient.YahooProfile
	{
		private string userId;

		private string displayName;

		private string avatarUrl;

		private DateTime lastOnline;

		private string countryCode;

		private static DateTime epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

		public override string UserId
		{
			get
			{
				return this.userId;
			}
		}

		public override string DisplayName
		{
			get
			{
				return this.displayName;
			}
		}

		public override string AvatarUrl
		{
			get
			{
				return this.avatarUrl;
			}
		}

		public override DateTime LastOnline
		{
			get
			{
				return this.lastOnline;
			}
		}

		public override string CountryCode
		{
			get
			{
				return this.countryCode;
			}
		}

		internal YahooProfile(global::PlayerIOClient.Internal.Channel.SocialProfile profile)
		{
			this.userId = profile.userId;
			this.displayName = profile.displayName;
			this.avatarUrl = profile.avatarURL;
			this.lastOnline = fromMilliUnixTime(profile.lastOnline);
			this.countryCode = profile.countryCode;
		}

		/// <summary>
		/// Adds the milliseconds to the UTC Unix epoch; for example, 1000 yields one second past
		/// the epoch, with kind Utc.
		/// </summary>
		private static DateTime fromMilliUnixTime(long unixtime)
		{
			return epoch.AddMilliseconds((double)unixtime);
		}

		public override string ToString()
		{
			// Joins the name, country and last-online time with slashes, using DateTime's default
			// text form.
			return DisplayName + "/" + CountryCode + "/" + LastOnline;
		}
	}
}
