/*
 * Keeps the current user's notification endpoints in step with the server through a Channel,
 * caching them together with the version string the server last returned. Refresh,
 * RegisterEndpoint, ToggleEndpoints and DeleteEndpoints pass the cached version along with their
 * request and feed the reply to refreshed. That method swaps in a new endpoint array only when the
 * version has changed. MyEndpoints throws until a reply has filled the cache. RegisterEndpoint,
 * Send, ToggleEndpoints and DeleteEndpoints skip the request and call the success callback
 * directly when there is nothing to do.
 */
using System;
using System.Collections.Generic;

namespace PlayerIOClient.Internal
{
	class Notifications : PlayerIOClient.Notifications
	{
		private Channel channel;
		/// <summary>
		/// Version of the cached endpoint list; it is null until the first reply arrives.
		/// </summary>
		private string version;
		private NotificationEndpoint[] myEndpoints;
		
		public Notifications(Channel channel)
		{
			this.channel = channel;
		}

		public override PlayerIOClient.NotificationEndpoint[] MyEndpoints
		{
			get
			{
				// Null means no reply has filled the cache yet, which is distinct from an empty
				// array of endpoints.
				if (myEndpoints == null)
				{
					throw new PlayerIOError(ErrorCode.NotificationsNotLoaded, "Cannot access notification endpoints before refresh is called. Please call client.Notifications.Refresh() first");
				}
				return myEndpoints;
			}
		}

		public override void Refresh(Callback successCallback, Callback<PlayerIOError> errorCallback)
		{
			channel.NotificationsRefresh(version,
				output =>
				{
					refreshed(output.version, output.endpoints);
					if (successCallback != null)
					{
						successCallback();
					}
				},
				errorCallback);
		}

		private void refreshed(string version, List<Channel.Endpoint> endpoints)
		{
			// An unchanged version keeps the existing array, so the already converted objects are
			// reused. A null endpoint list from the server becomes an empty array.
			if (this.version != version)
			{
				this.version = version;
				myEndpoints = (endpoints ?? new List<Channel.Endpoint>()).ConvertAll(ep => new NotificationEndpoint(ep)).ToArray();
			}
		}

		public override void RegisterEndpoint(string endpointType, string identifier, Dictionary<string, string> configuration, bool enabled, Callback successCallback, Callback<PlayerIOError> errorCallback)
		{
			// With no cached endpoints, get returns null, so the request is always sent.
			NotificationEndpoint local = get(endpointType, identifier);

			// The request is skipped only when a cached endpoint with the same type and identifier
			// also has the same enabled flag and an equal configuration. For example, a cached
			// {a:1} that is enabled, with {a:1} enabled requested, calls success at once.
			if (local == null || local.Enabled != enabled || !areEqual(local.Configuration, configuration))
			{
				channel.NotificationsRegisterEndpoints(version,
					new List<Channel.Endpoint> {new Channel.Endpoint {Type = endpointType, Identifier = identifier, Configuration = Serialization.Convert(configuration), Enabled = enabled}},
					output =>
					{
						refreshed(output.version, output.endpoints);
						if (successCallback != null)
						{
							successCallback();
						}
					},
					errorCallback);
			}
			else
			{
				if (successCallback != null)
				{
					successCallback();
				}
			}
		}

		public override void Send(PlayerIOClient.Notification[] notifications, Callback successCallback, Callback<PlayerIOError> errorCallback)
		{
			List<Channel.Notification> list = convert(notifications);

			// Null or empty input yields an empty list, which calls the success callback without
			// contacting the channel.
			if (list.Count > 0)
			{
				channel.NotificationsSend(list, successCallback, errorCallback);
			}
			else
			{
				if (successCallback != null)
				{
					successCallback();
				}
			}
		}

		private List<Channel.Notification> convert(PlayerIOClient.Notification[] notifications)
		{
			List<Channel.Notification> res = new List<Channel.Notification>();
			if (notifications != null)
			{
				foreach (PlayerIOClient.Notification n in notifications)
				{
					res.Add(new Channel.Notification
					{
						RecipientUserId = n.RecipientUserId,
						EndpointType = n.EndpointType,
						Payload = Serialization.GetObjectProperties(n.Data)
					});
				}
			}
			return res;
		}

		public override void ToggleEndpoints(PlayerIOClient.NotificationEndpoint[] endpoints, bool enable, Callback successCallback, Callback<PlayerIOError> errorCallback)
		{
			List<Channel.EndpointDescriptor> list = convert(endpoints);

			if (list.Count > 0)
			{
				channel.NotificationsToggleEndpoints(version, list, enable,
					output =>
					{
						refreshed(output.version, output.endpoints);
						if (successCallback != null)
						{
							successCallback();
						}
					},
					errorCallback);
			}
			else
			{
				if (successCallback != null)
				{
					successCallback();
				}
			}
		}

		public override void DeleteEndpoints(PlayerIOClient.NotificationEndpoint[] endpoints, Callback successCallback, Callback<PlayerIOError> errorCallback)
		{
			List<Channel.EndpointDescriptor> list = convert(endpoints);

			if (list.Count > 0)
			{
				channel.NotificationsDeleteEndpoints(version, list,
					output =>
					{
						refreshed(output.version, output.endpoints);
						if (successCallback != null)
						{
							successCallback();
						}
					},
					errorCallback);
			}
			else
			{
				if (successCallback != null)
				{
					successCallback();
				}
			}
		}

		private NotificationEndpoint get(string endpointType, string identifier)
		{
			if (myEndpoints == null)
			{
				return null;
			}

			// Returns the first endpoint that matches both type and identifier, or null if none
			// does.
			return Array.Find(myEndpoints, e => e.Type == endpointType && e.Identifier == identifier);
		}

		private List<Channel.EndpointDescriptor> convert(PlayerIOClient.NotificationEndpoint[] endpoints)
		{
			List<Channel.EndpointDescriptor> res = new List<Channel.EndpointDescriptor>();
			if (endpoints != null)
			{
				foreach (PlayerIOClient.NotificationEndpoint ep in endpoints)
				{
					res.Add(new Channel.EndpointDescriptor {Type = ep.Type, Identifier = ep.Identifier});
				}
			}
			return res;
		}

		private bool areEqual(Dictionary<string, string> a, Dictionary<string, string> b)
		{
			if (a == null)
			{
				a = new Dictionary<string, string>();
			}
			if (b == null)
			{
				b = new Dictionary<string, string>();
			}

			// Null dictionaries count as empty, so null and {} are equal. Otherwise equal counts,
			// plus every key of a being found in b with the same value, means equal. For example,
			// {x:1,y:2} against {x:1,y:3} fails on y.
			if (a.Count == b.Count)
			{
				foreach (KeyValuePair<string, string> pair in a)
				{
					string v;
					if (!b.TryGetValue(pair.Key, out v) || pair.Value != v)
					{
						return false;
					}
				}
				return true;
			}
			return false;
		}
	}
}
