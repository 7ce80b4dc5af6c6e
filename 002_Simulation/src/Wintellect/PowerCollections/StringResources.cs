namespace Wintellect.PowerCollections
{
	/// <summary>
	/// The texts Triple uses for its ToString, its comparison errors and a null member.
	/// </summary>
	internal static class StringResources
	{
		public const string BadTypeCompare = "The object compared with is not a triple of the same types.";
		public const string BadTypeCompareParamName = "obj";
		public const string ElementNotComparable = "Type {0} cannot be compared: it implements neither IComparable<T> nor IComparable.";
		public const string TripleToString = "First: {0}, Second: {1}, Third: {2}";
		public const string Null = "null";
	}
}
