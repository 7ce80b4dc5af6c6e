using System;

namespace PlayerIOClient.Internal
{
	/// <summary>
	/// Times the API sends as milliseconds since 1970-01-01 UTC.
	/// </summary>
	static class DateTimeExtensionMethods
	{
		public static DateTime FromMilliUnixTime(long milliseconds)
		{
			return new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).AddMilliseconds(milliseconds);
		}
	}
}
