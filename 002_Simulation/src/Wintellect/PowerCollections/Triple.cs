/*
 * Bundles three values of possibly different types into a value type that compares, hashes and
 * orders by its members. Equality and ordering both go field by field through per-type default
 * comparers held in static fields, so Equals, the == and != operators and both CompareTo overloads
 * agree on what counts as the same triple. Ordering is lexicographic: First decides, then Second,
 * then Third. Text for ToString, comparison errors and the null placeholder comes from
 * StringResources.
 */
using System;
using System.Collections.Generic;

namespace Wintellect.PowerCollections
{
	/// <summary>
	/// Holds three values, which can be of different types.
	/// </summary>
	/// <typeparam name="TFirst">The type of the first value.</typeparam>
	/// <typeparam name="TSecond">The type of the second value.</typeparam>
	/// <typeparam name="TThird">The type of the third value.</typeparam>
	/// <remarks><para>This is a value type.  Two different Triples are equal if they have the same values.</para>
	/// <para>Triple&lt;TFirst,TSecond, TThird&gt; is comparable if TFirst, TSecond, and TThird are comparable.</para>
	/// </remarks>
	[Serializable]
	public struct Triple<TFirst, TSecond, TThird> : IComparable<Triple<TFirst, TSecond, TThird>>, IComparable
	{
		/// <summary>
		/// Holds the first value in the Triple.
		/// </summary>
		public TFirst First;

		/// <summary>
		/// Holds the second value in the Triple.
		/// </summary>
		public TSecond Second;

		/// <summary>
		/// Holds the third value in the Triple.
		/// </summary>
		public TThird Third;

		/// <summary>
		/// Constructor for a Triple, simply sets the values.
		/// </summary>
		/// <param name="first">The first value to store in the Triple.</param>
		/// <param name="second">The second value to store in the Triple.</param>
		/// <param name="third">The third value to store in the Triple.</param>

		public Triple(TFirst first, TSecond second, TThird third)
		{
			// The fields are public and mutable, and the constructor only copies the three
			// arguments in without checks, so any of them may be null.
			this.First = first;
			this.Second = second;
			this.Third = third;
		}

		/// <summary>
		/// There is one comparer per element type, created once for each closed Triple type and
		/// shared by every instance. Comparer&lt;T&gt;.Default throws ArgumentException at compare
		/// time if T is not comparable, and CompareTo turns that into NotSupportedException.
		/// </summary>
		private static IComparer<TFirst> firstComparer =
			Comparer<TFirst>.Default;

		private static IComparer<TSecond> secondComparer =
			Comparer<TSecond>.Default;

		private static IComparer<TThird> thirdComparer =
			Comparer<TThird>.Default;

		/// <summary>
		/// Equals uses these comparers, which handle null members, so two triples whose First
		/// fields are both null still match on First.
		/// </summary>
		private static IEqualityComparer<TFirst> firstEqualityComparer =
			EqualityComparer<TFirst>.Default;

		private static IEqualityComparer<TSecond> secondEqualityComparer =
			EqualityComparer<TSecond>.Default;

		private static IEqualityComparer<TThird> thirdEqualityComparer =
			EqualityComparer<TThird>.Default;

		/// <summary>
		/// Compares two Triples (the receiver and the a) for order, returning
		/// -1 if the receiver is less than the second, 0 if they are equal, and
		/// 1 if the receiver is greater than the second.
		/// </summary>
		/// <param name="a">The second object to be compared.</param>
		/// <returns>Negative value if the receiver should precede a,
		/// zero if they are equal in the sort order, or a positive
		/// value if the receiver should follow a.</returns>
		/// <exception cref="NotSupportedException">One or the other element of the triple
		/// is not comparable.</exception>
		/// <remarks>The non-generic version of CompareTo checks a to see if it
		/// a Triple&lt;TFirst,TSecond,TThird&gt;, and if so performs the test as the generic
		/// version.  Otherwise it throws ArgumentException.</remarks>
		int IComparable.CompareTo(object a)
		{
			// Only a boxed Triple with exactly these three type arguments passes the test. Null,
			// other types and Triples with different type arguments all throw ArgumentException
			// instead of being ordered.
			if (a is Triple<TFirst,TSecond,TThird>)
				return CompareTo((Triple<TFirst,TSecond,TThird>)a);
			else
				throw new ArgumentException(StringResources.BadTypeCompare,
					StringResources.BadTypeCompareParamName);
		}


		/// <summary>
		/// Tests this Triple to see if it is equal to another object.
		/// </summary>
		/// <param name="obj">The other object.</param>
		/// <returns>If the other object is not a Triple, false.  Otherwise the
		/// result of calling the typed version of Equals.</returns>
		public override bool Equals(object obj)
		{
			// This also returns false for a Triple with other type arguments, since the is test
			// needs the exact closed type.
			if (obj != null && obj is Triple<TFirst,TSecond,TThird>)
			{
				Triple<TFirst,TSecond,TThird> other = 
					(Triple<TFirst,TSecond,TThird>)obj;

				return Equals(other);
			}

			return false;
		}

		/// <summary>
		/// Tests for one Triple containing the same elements as this Triple.
		/// </summary>
		/// <param name="other">The other triple with which to compare.</param>
		/// <returns>True if both triples have the same values in the
		/// same order; false otherwise.</returns>
		public bool Equals(Triple<TFirst,TSecond,TThird> other)
		{
			// The check short-circuits: Second and Third are only compared when the earlier
			// members already match.
			return firstEqualityComparer.Equals(this.First, other.First) &&
				secondEqualityComparer.Equals(this.Second, other.Second) &&
				thirdEqualityComparer.Equals(this.Third, other.Third);
		}

		/// <summary>
		/// Gets a hash code for this object.
		/// </summary>
		/// <returns>The hash code.</returns>
		/// <remarks>The algorithm for computing the hash code is optimized
		/// for speed rather than for producing a completely unique code.</remarks>
		public override int GetHashCode()
		{
			// A null member contributes a fixed constant instead of calling GetHashCode on null,
			// so nulls still hash consistently.
			int hash1 = First != null ? First.GetHashCode() : 1642088727;
			int hash2 = Second != null ? Second.GetHashCode() : 428791459;
			int hash3 = Third != null ? Third.GetHashCode() : 1090263159;
			// XOR keeps the hash cheap but ignores order. For Triple<int,int,int>, (1,2,7) and
			// (2,1,7) both give 1^2^7 = 4. Two equal members cancel, so (5,5,7) hashes like
			// (0,0,7) to 7. Equal triples still always get equal hashes.
			return hash1 ^ hash2 ^ hash3;
		}

		/// <summary>
		/// Compares this Triple to another for order, returning
		/// -1 if this triple is less than the second, 0 if they are equal, and
		/// 1 if this triple is greater than the second.
		/// </summary>
		/// <param name="other">The other triple to be compared.</param>
		/// <returns>Negative value if this triple is less than the other,
		/// zero if they are equal in the sort order, or a positive
		/// value if this triple should follow the other.</returns>
		/// <remarks>
		/// <para>First, the First items (the receiver and the other's) are 
		/// compared.  If they are not equal, this result is returned.</para>
		/// <para>Next, the Second items are compared.  If they are not equal, this result is returned.</para>
		/// <para>Finally, the Third items are compared and this result is returned.</para>
		/// </remarks>
		/// <exception cref="NotSupportedException">One or the other element of the triple
		/// is not comparable.</exception>
		public int CompareTo(Triple<TFirst,TSecond,TThird> other)
		{
			// The try covers all three comparisons, so an ArgumentException from any element's
			// comparer lands in the same handler.
			try
			{
				// Example with Triple<int,string,int>: comparing (1,"b",0) to (1,"a",9), First
				// gives 0 and Second gives a positive value. That value is returned without ever
				// looking at Third.
				int result = firstComparer.Compare(this.First, other.First);
				if (result != 0)
					return result;

				result = secondComparer.Compare(this.Second, other.Second);
				if (result != 0)
					return result;

				return thirdComparer.Compare(this.Third, other.Third);
			}
			catch (ArgumentException)
			{
				// If the comparer threw an ArgumentException we need to check and see
				// if any of the element types are not comparable.
				if (!(typeof(IComparable<TFirst>).IsAssignableFrom(typeof(TFirst)) ||
					typeof(IComparable).IsAssignableFrom(typeof(TFirst))))
				{
					// The element types are checked in the order First, Second, Third, and the
					// error names the first one that implements neither IComparable<T> nor
					// IComparable. If all three do, the original ArgumentException is rethrown
					// unchanged.
					throw new NotSupportedException(
						String.Format(StringResources.ElementNotComparable,
						typeof(TFirst).FullName));
				}
				else if (!(typeof(IComparable<TSecond>).IsAssignableFrom(typeof(TSecond)) ||
					typeof(IComparable).IsAssignableFrom(typeof(TSecond))))
				{
					throw new NotSupportedException(
						String.Format(StringResources.ElementNotComparable,
						typeof(TSecond).FullName));
				}
				else if (!(typeof(IComparable<TThird>).IsAssignableFrom(typeof(TThird)) ||
					typeof(IComparable).IsAssignableFrom(typeof(TThird))))
				{
					throw new NotSupportedException(
						String.Format(StringResources.ElementNotComparable,
						typeof(TThird).FullName));
				}
				else
					throw;
			}
		}

		/// <summary>
		/// Converts this Triple to a string.
		/// </summary>
		/// <returns>The triple as a string, built from the results of
		/// calling ToString on First, Second and Third.</returns>
		public override string ToString()
		{
			// Null members are replaced by StringResources.Null before formatting, so ToString is
			// never called on a null member.
			return String.Format(StringResources.TripleToString,
				First != null ? First.ToString() : StringResources.Null, 
				Second != null ? Second.ToString() : StringResources.Null,
				Third != null ? Third.ToString() : StringResources.Null);
		}

		/// <summary>
		/// An operator that tests for equality between two triples, it simply
		/// calls the Equals method on the pair1 argument with pair2 as the
		/// argument.
		/// </summary>
		/// <param name="pair1">The first triple to test.</param>
		/// <param name="pair2">The second triple to test.</param>
		/// <returns>True if the triples are equal.</returns>
		public static bool operator == (
			Triple<TFirst,TSecond,TThird> pair1,
			Triple<TFirst,TSecond,TThird> pair2)
		{
			// Both operators go through the typed Equals, so == and != use the same per-member
			// equality as Equals and never compare references.
			return pair1.Equals(pair2);
		}

		/// <summary>
		/// An operator that tests for inequality between two triples (the opposite
		/// of equality).
		/// </summary>
		/// <param name="pair1">The first triple to test.</param>
		/// <param name="pair2">The second triple to test.</param>
		/// <returns>True if the triples a not equal.</returns>
		public static bool operator != (
			Triple<TFirst,TSecond,TThird> pair1,
			Triple<TFirst,TSecond,TThird> pair2)
		{
			return !pair1.Equals(pair2);
		}
	}
}
