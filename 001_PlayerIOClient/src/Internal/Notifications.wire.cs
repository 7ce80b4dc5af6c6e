using System.Collections.Generic;

namespace PlayerIOClient.Internal
{
	/// <summary>Key/value conversions of Internal.Notifications: dictionaries to and from PlayerIOChannel's key/value entries.</summary>
	internal static class Serialization
	{
		public static List<PlayerIOChannel.KeyValueData> Convert(Dictionary<string, string> values)
		{
			return WireConversion.Convert<PlayerIOChannel.KeyValueData>(values);
		}

		public static Dictionary<string, string> Convert(List<PlayerIOChannel.KeyValueData> values)
		{
			var result = new Dictionary<string, string>();
			if (values != null)
				foreach (var entry in values)
					result[entry.Key] = entry.Value;
			return result;
		}

		/// <summary>A notification's data, as the key/value entries it travels in.</summary>
		public static List<PlayerIOChannel.KeyValueData> GetObjectProperties(Dictionary<string, string> data)
		{
			return Convert(data);
		}
	}

	/// <summary>The notification calls of Internal.Notifications, over PlayerIOChannel's notification messages.</summary>
	public abstract partial class Channel
	{
		/// <summary>A notification endpoint: PlayerIOChannel's endpoint message.</summary>
		public class Endpoint : PlayerIOChannel.NotificationsEndpoint { }

		/// <summary>The type and identifier that name an endpoint.</summary>
		public class EndpointDescriptor : PlayerIOChannel.NotificationsEndpointId { }

		/// <summary>A notification to send: PlayerIOChannel's notification message, its recipient and payload under the names Notifications uses.</summary>
		public class Notification : PlayerIOChannel.NotificationsNotification
		{
			public string RecipientUserId { get { return Recipient; } set { Recipient = value; } }
			public List<PlayerIOChannel.KeyValueData> Payload { get { return OldKeyValueData; } set { OldKeyValueData = value; } }
		}

		/// <summary>The endpoints a notification call answers with, and their version.</summary>
		public class EndpointsOutput
		{
			public string version;
			public List<Endpoint> endpoints;

			internal static Callback<O> Reply<O>(Callback<EndpointsOutput> onSuccess, System.Func<O, string> version, System.Func<O, List<PlayerIOChannel.NotificationsEndpoint>> endpoints)
			{
				return output =>
				{
					if (onSuccess == null) return;
					var received = endpoints(output);
					var list = received == null ? null : received.ConvertAll(e => new Endpoint { Type = e.Type, Identifier = e.Identifier, Configuration = e.Configuration, Enabled = e.Enabled });
					onSuccess(new EndpointsOutput { version = version(output), endpoints = list });
				};
			}
		}

		public void NotificationsRefresh(string lastVersion, Callback<EndpointsOutput> onSuccess, Callback<PlayerIOError> onError)
		{
			Call<PlayerIOChannel.NotificationsRefreshArgs, PlayerIOChannel.NotificationsRefreshOutput, PlayerIOError>(213, new PlayerIOChannel.NotificationsRefreshArgs { LastVersion = lastVersion },
				EndpointsOutput.Reply<PlayerIOChannel.NotificationsRefreshOutput>(onSuccess, o => o.Version, o => o.Endpoints), onError);
		}

		public void NotificationsRegisterEndpoints(string lastVersion, List<Endpoint> endpoints, Callback<EndpointsOutput> onSuccess, Callback<PlayerIOError> onError)
		{
			Call<PlayerIOChannel.NotificationsRegisterEndpointsArgs, PlayerIOChannel.NotificationsRegisterEndpointsOutput, PlayerIOError>(216, new PlayerIOChannel.NotificationsRegisterEndpointsArgs { LastVersion = lastVersion, Endpoints = endpoints.ConvertAll<PlayerIOChannel.NotificationsEndpoint>(e => e) },
				EndpointsOutput.Reply<PlayerIOChannel.NotificationsRegisterEndpointsOutput>(onSuccess, o => o.Version, o => o.Endpoints), onError);
		}

		public void NotificationsSend(List<Notification> notifications, Callback onSuccess, Callback<PlayerIOError> onError)
		{
			Call<PlayerIOChannel.NotificationsSendArgs, PlayerIOChannel.NotificationsSendOutput, PlayerIOError>(219, new PlayerIOChannel.NotificationsSendArgs { Notifications = notifications.ConvertAll<PlayerIOChannel.NotificationsNotification>(n => n) },
				output => { if (onSuccess != null) onSuccess(); }, onError);
		}

		public void NotificationsToggleEndpoints(string lastVersion, List<EndpointDescriptor> endpoints, bool enabled, Callback<EndpointsOutput> onSuccess, Callback<PlayerIOError> onError)
		{
			Call<PlayerIOChannel.NotificationsToggleEndpointsArgs, PlayerIOChannel.NotificationsToggleEndpointsOutput, PlayerIOError>(222, new PlayerIOChannel.NotificationsToggleEndpointsArgs { LastVersion = lastVersion, Endpoints = endpoints.ConvertAll<PlayerIOChannel.NotificationsEndpointId>(e => e), Enabled = enabled },
				EndpointsOutput.Reply<PlayerIOChannel.NotificationsToggleEndpointsOutput>(onSuccess, o => o.Version, o => o.Endpoints), onError);
		}

		public void NotificationsDeleteEndpoints(string lastVersion, List<EndpointDescriptor> endpoints, Callback<EndpointsOutput> onSuccess, Callback<PlayerIOError> onError)
		{
			Call<Messages_in, Messages_ep, PlayerIOError>(225, new Messages_in { LastVersion = lastVersion, Endpoints = endpoints.ConvertAll<PlayerInboxEndpoint>(e => e) },
				EndpointsOutput.Reply<Messages_ep>(onSuccess, o => o.Version, o => o.Endpoints), onError);
		}
	}
}
