/*
 * Wraps a Dictionary so that every read and write holds a Monitor lock on the wrapped dictionary
 * object, letting several threads share it. Keys, Values and generic enumeration return copies
 * made while the lock is held. Callers can therefore iterate without holding the lock, and later
 * changes neither alter nor break an iteration already in progress. The constructor keeps the
 * dictionary it is given. Other code that also holds that dictionary must lock on the same object
 * to stay consistent with this wrapper.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading;

namespace PlayerIOClient.Internal
{
	internal class SynchronizedDictionary<TKey, TValue> : IDictionary<TKey, TValue>, ICollection<KeyValuePair<TKey, TValue>>, IEnumerable<KeyValuePair<TKey, TValue>>, IEnumerable
	{
		/// <summary>
		/// The wrapped dictionary, which is also the lock object for every member.
		/// </summary>
		private Dictionary<TKey, TValue> dict;

		public ICollection<TKey> Keys
		{
			get
			{
				Dictionary<TKey, TValue> dictionary = this.dict;
				object @lock;
				// Locks on the dictionary itself; the finally block releases the lock even if
				// copying throws.
				Monitor.Enter(@lock = dictionary);
				ICollection<TKey> result;
				try
				{
					// Copies the keys into a new array, so the result is a snapshot that later
					// adds or removes do not change.
					TKey[] array = new TKey[this.dict.Keys.Count];
					this.dict.Keys.CopyTo(array, 0);
					result = array;
				}
				finally
				{
					Monitor.Exit(@lock);
				}
				return result;
			}
		}

		public ICollection<TValue> Values
		{
			get
			{
				Dictionary<TKey, TValue> dictionary = this.dict;
				object @lock;
				Monitor.Enter(@lock = dictionary);
				ICollection<TValue> result;
				try
				{
					// The same snapshot copy as Keys, applied to the values.
					TValue[] array = new TValue[this.dict.Values.Count];
					this.dict.Values.CopyTo(array, 0);
					result = array;
				}
				finally
				{
					Monitor.Exit(@lock);
				}
				return result;
			}
		}

		public TValue this[TKey key]
		{
			get
			{
				Dictionary<TKey, TValue> dictionary = this.dict;
				object @lock;
				Monitor.Enter(@lock = dictionary);
				TValue result;
				try
				{
					// A missing key throws KeyNotFoundException, as Dictionary does; TryGetValue
					// avoids this.
					result = this.dict[key];
				}
				finally
				{
					Monitor.Exit(@lock);
				}
				return result;
			}
			set
			{
				Dictionary<TKey, TValue> dictionary = this.dict;
				object @lock;
				Monitor.Enter(@lock = dictionary);
				try
				{
					// Adds or overwrites; unlike Add, an existing key has its value replaced
					// instead of throwing.
					this.dict[key] = value;
				}
				finally
				{
					Monitor.Exit(@lock);
				}
			}
		}

		public int Count
		{
			get
			{
				Dictionary<TKey, TValue> dictionary = this.dict;
				object @lock;
				Monitor.Enter(@lock = dictionary);
				int count;
				try
				{
					count = this.dict.Count;
				}
				finally
				{
					Monitor.Exit(@lock);
				}
				return count;
			}
		}

		public bool IsReadOnly
		{
			get
			{
				return false;
			}
		}

		/// <summary>
		/// Wraps the given dictionary without copying it, so the caller's reference and this
		/// wrapper share the same data.
		/// </summary>
		public SynchronizedDictionary(Dictionary<TKey, TValue> dict)
		{
			this.dict = dict;
		}

		public void Add(TKey key, TValue value)
		{
			Dictionary<TKey, TValue> dictionary = this.dict;
			object @lock;
			Monitor.Enter(@lock = dictionary);
			try
			{
				// A duplicate key throws ArgumentException; the finally block still releases the
				// lock.
				this.dict.Add(key, value);
			}
			finally
			{
				Monitor.Exit(@lock);
			}
		}

		public bool ContainsKey(TKey key)
		{
			Dictionary<TKey, TValue> dictionary = this.dict;
			object @lock;
			Monitor.Enter(@lock = dictionary);
			bool result;
			try
			{
				result = this.dict.ContainsKey(key);
			}
			finally
			{
				Monitor.Exit(@lock);
			}
			return result;
		}

		public bool Remove(TKey key)
		{
			Dictionary<TKey, TValue> dictionary = this.dict;
			object @lock;
			Monitor.Enter(@lock = dictionary);
			bool result;
			try
			{
				result = this.dict.Remove(key);
			}
			finally
			{
				Monitor.Exit(@lock);
			}
			return result;
		}

		public bool TryGetValue(TKey key, out TValue value)
		{
			Dictionary<TKey, TValue> dictionary = this.dict;
			object @lock;
			Monitor.Enter(@lock = dictionary);
			bool result;
			try
			{
				// The check and the read happen under one lock, so no other thread can remove the
				// key between them.
				result = this.dict.TryGetValue(key, out value);
			}
			finally
			{
				Monitor.Exit(@lock);
			}
			return result;
		}

		public void Add(KeyValuePair<TKey, TValue> item)
		{
			Dictionary<TKey, TValue> dictionary = this.dict;
			object @lock;
			Monitor.Enter(@lock = dictionary);
			try
			{
				this.dict.Add(item.Key, item.Value);
			}
			finally
			{
				Monitor.Exit(@lock);
			}
		}

		public void Clear()
		{
			Dictionary<TKey, TValue> dictionary = this.dict;
			object @lock;
			Monitor.Enter(@lock = dictionary);
			try
			{
				this.dict.Clear();
			}
			finally
			{
				Monitor.Exit(@lock);
			}
		}

		public bool Contains(KeyValuePair<TKey, TValue> item)
		{
			Dictionary<TKey, TValue> dictionary = this.dict;
			object @lock;
			Monitor.Enter(@lock = dictionary);
			bool result;
			try
			{
				// Matches on both key and value of the item.
				result = ((ICollection<KeyValuePair<TKey, TValue>>)this.dict).Contains(item);
			}
			finally
			{
				Monitor.Exit(@lock);
			}
			return result;
		}

		public void CopyTo(KeyValuePair<TKey, TValue>[] array, int arrayIndex)
		{
			Dictionary<TKey, TValue> dictionary = this.dict;
			object @lock;
			Monitor.Enter(@lock = dictionary);
			try
			{
				((IDictionary<TKey, TValue>)this.dict).CopyTo(array, arrayIndex);
			}
			finally
			{
				Monitor.Exit(@lock);
			}
		}

		public bool Remove(KeyValuePair<TKey, TValue> item)
		{
			Dictionary<TKey, TValue> dictionary = this.dict;
			object @lock;
			Monitor.Enter(@lock = dictionary);
			bool result;
			try
			{
				// Removes only when both the key and the stored value match the item.
				result = ((ICollection<KeyValuePair<TKey, TValue>>)this.dict).Remove(item);
			}
			finally
			{
				Monitor.Exit(@lock);
			}
			return result;
		}

		public IEnumerator<KeyValuePair<TKey, TValue>> GetEnumerator()
		{
			Dictionary<TKey, TValue> dictionary = this.dict;
			object @lock;
			Monitor.Enter(@lock = dictionary);
			IEnumerator<KeyValuePair<TKey, TValue>> result;
			try
			{
				// The snapshot array is built while the lock is held; the returned enumerator then
				// reads only that array, without locking.
				result = new ArrayEnumerator(this.dict);
			}
			finally
			{
				Monitor.Exit(@lock);
			}
			return result;
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			// The non-generic path builds its own list of boxed pairs instead of using
			// ArrayEnumerator, but it is still a snapshot.
			List<object> list = new List<object>();
			Dictionary<TKey, TValue> dictionary = this.dict;
			object @lock;
			Monitor.Enter(@lock = dictionary);
			try
			{
				foreach (KeyValuePair<TKey, TValue> pair in this.dict)
				{
					list.Add(pair);
				}
			}
			finally
			{
				Monitor.Exit(@lock);
			}
			return list.GetEnumerator();
		}

		/// <summary>
		/// Enumerates a fixed array of pairs copied from a dictionary at construction time.
		/// </summary>
		public class ArrayEnumerator : IEnumerator<KeyValuePair<TKey, TValue>>, IDisposable, IEnumerator
		{
			private KeyValuePair<TKey, TValue>[] arr;

			/// <summary>
			/// -1 marks the position before the first element; Current is only valid after MoveNext
			/// has returned true.
			/// </summary>
			private int location = -1;

			public KeyValuePair<TKey, TValue> Current
			{
				get
				{
					return this.arr[this.location];
				}
			}

			object IEnumerator.Current
			{
				get
				{
					return this.arr[this.location];
				}
			}

			/// <summary>
			/// Does not lock by itself; GetEnumerator calls it while holding the dictionary's lock.
			/// </summary>
			public ArrayEnumerator(Dictionary<TKey, TValue> dict)
			{
				this.arr = new KeyValuePair<TKey, TValue>[dict.Count];
				int index = 0;
				foreach (KeyValuePair<TKey, TValue> pair in dict)
				{
					this.arr[index++] = pair;
				}
			}

			public bool MoveNext()
			{
				// With two pairs, location becomes 0 and 1 (both true) and then 2 (false), after
				// which Current would be out of range.
				return ++this.location < this.arr.Length;
			}

			public void Reset()
			{
				this.location = -1;
			}

			public void Dispose()
			{
			}
		}
	}
}
