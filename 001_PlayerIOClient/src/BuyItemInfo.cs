/*
 * Holds a set of named, typed values alongside an item key that is fixed at construction. Every
 * read, write and removal goes through Core, passing the property expression straight to its
 * DeepGet, DeepSet or PerformDeepAction. The Set overloads wrap each value in the matching
 * DatabaseValue subtype and return this, so calls can be chained. The getters unwrap the stored
 * value with the matching Get method. Most typed getters come in two forms: one that passes true
 * to DeepGet, and one that passes false and returns a caller-supplied default when nothing is
 * found.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace PlayerIOClient
{
	public class BuyItemInfo : IEnumerable<KeyValuePair<string, object>>
	{
		public string ItemKey { get; private set; }
		/// <summary>
		/// Backing store for every property. It starts as a new object core, and Count, Properties,
		/// enumeration and each accessor read or change its Values collection or call its deep
		/// methods.
		/// </summary>
		internal Internal._DBBase<string> Core = new Internal.NewObjectCore();
		
		/// <summary>
		/// The item key is assigned only here, because its setter is private.
		/// </summary>
		public BuyItemInfo(string itemKey)
		{
			ItemKey = itemKey;
		}
		
		public override string ToString()
		{
			return Core.ToString();
		}
		
		public int Count { get { return Core.Values.Count; } }
		/// <summary>
		/// Read-only indexer that returns the same result as GetValue, so an absent property yields
		/// null.
		/// </summary>
		public object this[string propertyExpression] { get { return GetValue(propertyExpression); } }
		public ICollection<string> Properties { get { return Core.Values.Keys; } }
		
		public IEnumerator<KeyValuePair<string, object>> GetEnumerator()
		{
			foreach(var kv in Core.Values) {
				// Unwraps each stored value with GetAsObject, so callers see plain objects keyed
				// by the top-level property names.
				yield return new KeyValuePair<string, object>(kv.Key, kv.Value.GetAsObject());
			}
		}
		
		IEnumerator IEnumerable.GetEnumerator()
		{
			return Core.Values.GetEnumerator();
		}
		
		public void Clear()
		{
			// Keys are copied into an array before removing, because each Remove call changes
			// Core.Values, which must not change while it is being enumerated.
			string[] keys = new string[Core.Values.Keys.Count];
			Core.Values.Keys.CopyTo(keys, 0);
			Array.ForEach(keys, k => { Remove(k); });
		}
		
		public BuyItemInfo Remove(string propertyExpression)
		{
			// Returns this so that removals can be chained.
			Core.PerformDeepAction(propertyExpression, PlayerIOClient.Internal._DeepAction.Remove, null);
			return this;
		}
		
		public bool Contains(string propertyExpression)
		{
			// A property counts as present when the Get action returns a non-null value;
			// TryGetValue uses the same test.
			return Core.PerformDeepAction(propertyExpression, PlayerIOClient.Internal._DeepAction.Get, null) != null;
		}
		
		public bool TryGetValue(string propertyExpression, out object value)
		{
			Internal.DatabaseValue val = Core.PerformDeepAction(propertyExpression, PlayerIOClient.Internal._DeepAction.Get, null);
			if (val != null)
			{
				value = val.GetAsObject();
				return true;
			}
			else
			{
				value = null;
				return false;
			}
		}
		
		public object GetValue(string propertyExpression)
		{
			// Passes false as DeepGet's second argument and maps a null result to null, the
			// pattern every defaulting getter below follows.
			var v = Core.DeepGet(propertyExpression, false);
			return v == null ? null : v.GetAsObject();
		}
		
		public string GetString(string propertyExpression)
		{
			// Unlike the defaulting overload, this passes true to DeepGet and calls GetString on
			// the result without a null check.
			return Core.DeepGet(propertyExpression, true).GetString();
		}
		
		public string GetString(string propertyExpression, string defaultValue)
		{
			var val = Core.DeepGet(propertyExpression, false);
			return val == null ? defaultValue : val.GetString();
		}
		
		public int GetInt(string propertyExpression)
		{
			return Core.DeepGet(propertyExpression, true).GetInt();
		} 
		
		public int GetInt(string propertyExpression, int defaultValue)
		{
			var val = Core.DeepGet(propertyExpression, false);
			return val == null ? defaultValue : val.GetInt();
		}
		
		public uint GetUInt(string propertyExpression)
		{
			return Core.DeepGet(propertyExpression, true).GetUInt();
		}
		
		public uint GetUInt(string propertyExpression, uint defaultValue)
		{
			var val = Core.DeepGet(propertyExpression, false);
			return val == null ? defaultValue : val.GetUInt();
		}
		
		public long GetLong(string propertyExpression)
		{
			return Core.DeepGet(propertyExpression, true).GetLong();
		}
		
		public long GetLong(string propertyExpression, long defaultValue)
		{
			var val = Core.DeepGet(propertyExpression, false);
			return val == null ? defaultValue : val.GetLong();
		}
		
		public bool GetBool(string propertyExpression)
		{
			return Core.DeepGet(propertyExpression, true).GetBool();
		}
		
		public bool GetBool(string propertyExpression, bool defaultValue)
		{
			var val = Core.DeepGet(propertyExpression, false);
			return val == null ? defaultValue : val.GetBool();
		} 
		
		public float GetFloat(string propertyExpression)
		{
			return Core.DeepGet(propertyExpression, true).GetFloat();
		}
		
		public float GetFloat(string propertyExpression, float defaultValue)
		{
			var val = Core.DeepGet(propertyExpression, false);
			return val == null ? defaultValue : val.GetFloat();
		}
		
		public double GetDouble(string propertyExpression)
		{
			return Core.DeepGet(propertyExpression, true).GetDouble();
		}
		
		public double GetDouble(string propertyExpression, double defaultValue)
		{
			var val = Core.DeepGet(propertyExpression, false);
			return val == null ? defaultValue : val.GetDouble();
		}
		
		public byte[] GetBytes(string propertyExpression)
		{
			// Unlike the other single-argument getters, GetBytes passes false and returns null
			// when the property is absent, as GetObject and GetArray also do.
			var val = Core.DeepGet(propertyExpression, false);
			return val == null ? null : val.GetBytes();
		}
		
		public byte[] GetBytes(string propertyExpression, byte[] defaultValue)
		{
			var val = Core.DeepGet(propertyExpression, false);
			return val == null ? defaultValue : val.GetBytes();
		}
		
		public DateTime GetDateTime(string propertyExpression)
		{
			return Core.DeepGet(propertyExpression, true).GetDateTime();
		} 
		
		public DateTime GetDateTime(string propertyExpression, DateTime defaultValue)
		{
			var val = Core.DeepGet(propertyExpression, false);
			return val == null ? defaultValue : val.GetDateTime();
		}
		
		public DatabaseObject GetObject(string propertyExpression)
		{
			var val = Core.DeepGet(propertyExpression, false);
			return val == null ? null : val.GetObject();
		}
		
		public DatabaseArray GetArray(string propertyExpression)
		{
			var val = Core.DeepGet(propertyExpression, false);
			return val == null ? null : val.GetArray();
		}
		
		public BuyItemInfo Set(string propertyExpression, string value)
		{
			// Each Set overload wraps the value in the matching DatabaseValue subtype, hands it to
			// DeepSet under the given expression, and returns this, e.g. info.Set("a", 1).Set("b",
			// true).
			Core.DeepSet(propertyExpression, new Internal.DatabaseValue.StringValue(value));
			return this;
		}
		
		public BuyItemInfo Set(string propertyExpression, int value)
		{
			Core.DeepSet(propertyExpression, new Internal.DatabaseValue.IntValue(value));
			return this;
		}
		
		public BuyItemInfo Set(string propertyExpression, uint value)
		{
			Core.DeepSet(propertyExpression, new Internal.DatabaseValue.UIntValue(value));
			return this;
		}
		
		public BuyItemInfo Set(string propertyExpression, long value)
		{
			Core.DeepSet(propertyExpression, new Internal.DatabaseValue.LongValue(value));
			return this;
		}
		
		public BuyItemInfo Set(string propertyExpression, bool value)
		{
			Core.DeepSet(propertyExpression, new Internal.DatabaseValue.BoolValue(value));
			return this;
		}
		
		public BuyItemInfo Set(string propertyExpression, float value)
		{
			Core.DeepSet(propertyExpression, new Internal.DatabaseValue.FloatValue(value));
			return this;
		}
		
		public BuyItemInfo Set(string propertyExpression, double value)
		{
			Core.DeepSet(propertyExpression, new Internal.DatabaseValue.DoubleValue(value));
			return this;
		}
		
		public BuyItemInfo Set(string propertyExpression, byte[] value)
		{
			Core.DeepSet(propertyExpression, new Internal.DatabaseValue.ByteArrayValue(value));
			return this;
		}
		
		public BuyItemInfo Set(string propertyExpression, DateTime value)
		{
			Core.DeepSet(propertyExpression, new Internal.DatabaseValue.DateTimeValue(value));
			return this;
		}
		
		public BuyItemInfo Set(string propertyExpression, DatabaseObject value)
		{
			// Object and array values are wrapped the same way as scalars, so a whole
			// DatabaseObject or DatabaseArray is stored under one expression.
			Core.DeepSet(propertyExpression, new Internal.DatabaseValue.ObjectValue(value));
			return this;
		}
		
		public BuyItemInfo Set(string propertyExpression, DatabaseArray value)
		{
			Core.DeepSet(propertyExpression, new Internal.DatabaseValue.ArrayValue(value));
			return this;
		}
	}
}
