/*
 * Null-tolerant helpers for converting and searching lists and arrays: the converters return an
 * empty list or array instead of null, so callers can iterate the result directly.
 */
using System;
using System.Collections.Generic;

namespace PlayerIOClient.Internal
{
	internal class ListConverter
	{
		internal static List<O> ConvertAll<T, O>(List<T> list, Converter<T, O> converter)
		{
			if (list == null)
			{
				return new List<O>();
			}
			return list.ConvertAll<O>(converter);
		}

		internal static List<O> ConvertAll<T, O>(T[] array, Converter<T, O> converter)
		{
			if (array == null)
			{
				return new List<O>();
			}
			List<O> list = new List<O>(array.Length);
			for (int i = 0; i != array.Length; i++)
			{
				list.Add(converter(array[i]));
			}
			return list;
		}

		internal static O[] ConvertToArray<T, O>(List<T> list, Converter<T, O> converter)
		{
			if (list == null)
			{
				return new O[0];
			}
			O[] array = new O[list.Count];
			for (int i = 0; i != list.Count; i++)
			{
				array[i] = converter(list[i]);
			}
			return array;
		}

		internal static T Find<T>(T[] list, Predicate<T> predicate)
		{
			if (list != null)
			{
				for (int i = 0; i != list.Length; i++)
				{
					if (predicate(list[i]))
					{
						return list[i];
					}
				}
			}
			// No match, or a null array, gives default(T), which is null for reference types, so a
			// null result can't tell a missing item from a null element.
			return default(T);
		}
	}
}
