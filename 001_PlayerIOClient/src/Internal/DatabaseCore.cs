using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace PlayerIOClient.Internal
{
	/// <summary>The kinds of value a BigDB object or array holds.</summary>
	public enum _DBTypeEnum
	{
		String, Int, UInt, Long, Bool, Float, Double, ByteArray, DateTime, Obj, Array
	}

	/// <summary>What a property path does at its end: read, write or remove.</summary>
	public enum _DeepAction
	{
		Get, Set, Remove
	}

	/// <summary>
	/// The store of a BigDB object or array made on the client: empty at first, keys read from a
	/// property path as they are (objects) or as indexes (arrays, -1 when not a number).
	/// </summary>
	internal class Hashtable<T> : _DBBase<T>
	{
		public override void AddInitialValues(IDictionary<T, DatabaseValue> dict)
		{
		}

		public override T MakeKey(string value)
		{
			if (typeof(T) == typeof(int))
			{
				int index;
				return (T)(object)(int.TryParse(value, out index) ? index : -1);
			}
			return (T)(object)value;
		}
	}

	/// <summary>The store of a new BigDB object or BuyItemInfo.</summary>
	internal class NewObjectCore : Hashtable<string>
	{
	}

	/// <summary>A room server endpoint of a join reply, as the room connection takes it.</summary>
	internal static class _EndpointConverter
	{
		public static PlayerIOClient.ServerEndpoint Convert(ApiChannelBase.identifier171 endpoint)
		{
			return new PlayerIOClient.ServerEndpoint(endpoint.identifier172, endpoint.identifier173);
		}
	}

	/// <summary>
	/// Runs callbacks on the engine loop: each queued item's callback gets its value in the next
	/// frame, in the order queued.
	/// </summary>
	internal class UnityMainThreadDispatcher : MonoBehaviour
	{
		public class DispatcherItem<T>
		{
			public Callback<T> Callback;
			public T Value;
		}

		static UnityMainThreadDispatcher instance;
		static readonly Queue<Action> queue = new Queue<Action>();

		public static void Enqueue<T>(DispatcherItem<T> item, bool keepOrder)
		{
			lock (queue)
			{
				if (instance == null)
				{
					var host = new GameObject("PlayerIO-MainThreadDispatcher");
					DontDestroyOnLoad(host);
					instance = host.AddComponent<UnityMainThreadDispatcher>();
				}
				queue.Enqueue(() => item.Callback(item.Value));
			}
		}

		void Update()
		{
			while (true)
			{
				Action next;
				lock (queue)
				{
					if (queue.Count == 0)
						return;
					next = queue.Dequeue();
				}
				next();
			}
		}
	}
}

/// <summary>Helpers the database code names through its min alias.</summary>
public static class _PlayerIO
{
	/// <summary>A dictionary seen through the IDictionary interface only.</summary>
	public class _DictionaryWrapper<K, V> : IDictionary<K, V>
	{
		readonly IDictionary<K, V> inner;

		public _DictionaryWrapper(IDictionary<K, V> inner) { this.inner = inner; }

		public V this[K key] { get { return inner[key]; } set { inner[key] = value; } }
		public ICollection<K> Keys { get { return inner.Keys; } }
		public ICollection<V> Values { get { return inner.Values; } }
		public int Count { get { return inner.Count; } }
		public bool IsReadOnly { get { return inner.IsReadOnly; } }
		public void Add(K key, V value) { inner.Add(key, value); }
		public void Add(KeyValuePair<K, V> item) { inner.Add(item); }
		public void Clear() { inner.Clear(); }
		public bool Contains(KeyValuePair<K, V> item) { return inner.Contains(item); }
		public bool ContainsKey(K key) { return inner.ContainsKey(key); }
		public void CopyTo(KeyValuePair<K, V>[] array, int arrayIndex) { inner.CopyTo(array, arrayIndex); }
		public IEnumerator<KeyValuePair<K, V>> GetEnumerator() { return inner.GetEnumerator(); }
		public bool Remove(K key) { return inner.Remove(key); }
		public bool Remove(KeyValuePair<K, V> item) { return inner.Remove(item); }
		public bool TryGetValue(K key, out V value) { return inner.TryGetValue(key, out value); }
		IEnumerator IEnumerable.GetEnumerator() { return inner.GetEnumerator(); }
	}
}
