using System.Collections.Generic;

namespace PlayerIOClient.Internal
{
	/// <summary>
	/// Maps the string connection ids of a room to the key type T that a subclass chooses.
	/// </summary>
	internal abstract class AbstractConnectionIdMapper<T>
	{
		public abstract void AddInitialValues(IDictionary<T, Connection> dict);

		public abstract T MakeKey(string value);
	}
}
