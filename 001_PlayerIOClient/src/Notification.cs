/*
 * Describes a notification for one recipient user and endpoint type, carrying a key/value data
 * map; Set adds or overwrites an entry and returns the same instance, so calls can be chained.
 */
using System.Collections.Generic;

namespace PlayerIOClient
{
	public class Notification
	{
		public string RecipientUserId
		{
			get;
			private set;
		}

		public string EndpointType
		{
			get;
			private set;
		}

		public Dictionary<string, string> Data
		{
			get;
			private set;
		}

		public Notification(string recipientUserId, string endpointType)
		{
			this.RecipientUserId = recipientUserId;
			this.EndpointType = endpointType;
			this.Data = new Dictionary<string, string>();
		}

		public Notification Set(string key, string value)
		{
			this.Data[key] = value;
			return this;
		}
	}
}
