/*
 * Uses the connection id text unchanged as the string key, and adds no initial entries to the
 * connection table.
 */
using System.Collections.Generic;

namespace PlayerIOClient.Internal
{
	internal class ConnectionIdToStringMapper : AbstractConnectionIdMapper<string>
	{
		public override void AddInitialValues(IDictionary<string, Connection> dict)
		{
		}

		public override string MakeKey(string value)
		{
			return value;
		}
	}
}
