using System;
using System.Collections.Generic;

namespace PlayerIOClient
{
    /// <summary>
    /// Represents the base of classes providing detailed information about the current user's notification endpoints.
    /// </summary>
	[Serializable]
	public abstract class NotificationEndpoint
	{
		/// <summary>
		/// Gets the type of the endpoint.
		/// </summary>
		/// <value>The endpoint type.</value>
		public abstract string Type { get; }

		/// <summary>
		/// Gets the unique identifier in the context of the type.
		/// </summary>
		/// <value>The endpoint identifier.</value>
		public abstract string Identifier { get; }

		/// <summary>
		/// Gets the configuration.
		/// </summary>
		/// <value>The endpoint configuration.</value>
		public abstract Dictionary<string, string> Configuration { get; }

		/// <summary>
		/// Gets a value indicating whether notifications on this endpoint are enabled or not.
		/// </summary>
		/// <value><c>true</c> if enabled; otherwise, <c>false</c>.</value>
		public abstract bool Enabled { get; }
	}
}
