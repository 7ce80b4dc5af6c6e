/*
 * Declares the read-only data of a Yahoo user profile: user id, display name, avatar URL,
 * last-online time and country code.
 */
using System;

namespace PlayerIOClient
{
	public abstract class YahooProfile
	{
		public abstract string UserId
		{
			get;
		}

		public abstract string DisplayName
		{
			get;
		}

		public abstract string AvatarUrl
		{
			get;
		}

		public abstract DateTime LastOnline
		{
			get;
		}

		public abstract string CountryCode
		{
			get;
		}
	}
}
