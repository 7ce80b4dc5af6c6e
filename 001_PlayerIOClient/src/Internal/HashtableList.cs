using System.Collections.Generic;

namespace PlayerIOClient.Internal
{
	/// <summary>
	/// Default store for a new DatabaseArray.
	/// </summary>
	internal class HashtableList : Hashtable<int>
	{
		//These public static fields needed for Unity javascript support
		public static int key = 0;
		/// <summary>
		/// Static, so shared by every instance. Nothing in this class reads it.
		/// </summary>
		public static DatabaseValue value = null;
		public static KeyValuePair<int, DatabaseValue> pair = new KeyValuePair<int, DatabaseValue>();
	}
}
