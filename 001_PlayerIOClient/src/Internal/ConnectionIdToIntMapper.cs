/*
 * Turns connection id text into int keys, returning -1 for text that does not parse as an integer,
 * and adds no initial entries.
 */
using System.Collections.Generic;

namespace PlayerIOClient.Internal
{
	internal class ConnectionIdToIntMapper : AbstractConnectionIdMapper<int>
	{
		public override void AddInitialValues(IDictionary<int, Connection> dict)
		{
		}

		public override int MakeKey(string value)
		{
			int result = default(int);
			if (!int.TryParse(value, out result))
			{
				return -1;
			}
			return result;
		}
	}
}
