using System.Collections.Generic;

namespace PlayerIOClient
{
	/// <summary>
	/// The current user's notification endpoints and the sending of notifications, as the
	/// client's Notifications property gives them.
	/// </summary>
	public abstract class Notifications
	{
		/// <summary>The endpoints read by the last Refresh.</summary>
		public abstract NotificationEndpoint[] MyEndpoints { get; }

		public abstract void Refresh(Callback successCallback, Callback<PlayerIOError> errorCallback);

		public abstract void RegisterEndpoint(string endpointType, string identifier, Dictionary<string, string> configuration, bool enabled, Callback successCallback, Callback<PlayerIOError> errorCallback);

		public abstract void Send(Notification[] notifications, Callback successCallback, Callback<PlayerIOError> errorCallback);

		public abstract void ToggleEndpoints(NotificationEndpoint[] endpoints, bool enable, Callback successCallback, Callback<PlayerIOError> errorCallback);

		public abstract void DeleteEndpoints(NotificationEndpoint[] endpoints, Callback successCallback, Callback<PlayerIOError> errorCallback);
	}
}
