/*
 * Small internal helpers for the collections: a check for whether values of a type can be copied,
 * a type name without generic markers, a pass-through enumerable wrapper and a null-tolerant hash.
 */
using System;
using System.Collections.Generic;

namespace Wintellect.PowerCollections
{
	/// <summary>
	/// This class is intended for internal use only.
	/// </summary>
	internal static class Util
	{
		/// <summary>
		/// Returns true for ICloneable or value types. isValueType is set only on the value-type
		/// branch, so a struct implementing ICloneable returns true with isValueType false.
		/// </summary>
		public static bool IsCopyableOrValue(Type t, out bool isValueType)
		{
			isValueType = false;

			if (typeof(ICloneable).IsAssignableFrom(t))
				return true;
			else if (t.IsValueType)
			{
				isValueType = true;
				return true;
			}
			else
				return false;
		}

		// Get the type name without any generic markers
		public static string GetTypeBaseName(Type type)
		{
			string name = type.Name;

			// The name is cut at the first '<', '{' or '`', so "List`1" becomes "List".
			int backTickIndex = name.IndexOfAny(new char[] { '<', '{', '`' });
			if (backTickIndex >= 0)
				name = name.Substring(0, backTickIndex);

			return name;
		}

		// An enumerable that wraps another, preventing it from being cast to ICollection
		[Serializable]
		private sealed class WrapEnumerable<T> : IEnumerable<T>
		{
			private IEnumerable<T> wrapped;

			public WrapEnumerable(IEnumerable<T> wrapped)
			{
				this.wrapped = wrapped;
			}

			System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
			{
				return wrapped.GetEnumerator();
			}

			public IEnumerator<T> GetEnumerator()
			{
				return wrapped.GetEnumerator();
			}
		}

		/// <summary>
		/// Callers get only IEnumerable&lt;T&gt;, so a wrapped list cannot be cast back to
		/// ICollection through the result.
		/// </summary>
		public static IEnumerable<T> WrapSequence<T>(IEnumerable<T> wrapped)
		{
			return new WrapEnumerable<T>(wrapped);
		}

		public static int GetHashCodeOrNull<T>(T item, IEqualityComparer<T> comparer)
		{
			// A null item gets a fixed constant, so the comparer is never asked to hash null.
			return item == null ? 394715708 : 
				comparer.GetHashCode(item);
		}
	}
}
