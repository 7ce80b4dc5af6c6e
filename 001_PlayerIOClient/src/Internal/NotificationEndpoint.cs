/*
 * Holds a read-only snapshot of one notification endpoint, copied once from a Channel.Endpoint in
 * the constructor. The configuration is converted with Serialization.Convert, and its getter hands
 * out that same dictionary instance on every call.
 */
using System.Collections.Generic;

namespace PlayerIOClient.Internal
{
	class NotificationEndpoint : PlayerIOClient.NotificationEndpoint
	{
		private readonly string type;
		private readonly string identifier;
		private readonly Dictionary<string, string> configuration;
		private readonly bool enabled;
		
		public override string Type
		{
			get { return type; }
		}
		
		public override string Identifier
		{
			get { return identifier; }
		}
		
		public override Dictionary<string, string> Configuration
		{
			get { return configuration; }
		}
		
		public override bool Enabled
		{
			get { return enabled; }
		}

		public NotificationEndpoint(Channel.Endpoint endpoint)
		{
			type = endpoint.Type;
			identifier = endpoint.Identifier;
			configuration = Serialization.Convert(endpoint.Configuration);
			enabled = endpoint.Enabled;
		}
	}
}
