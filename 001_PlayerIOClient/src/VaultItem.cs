/*
 * Exposes one vault item as a read-only bag of named properties. The constructor fixes its id,
 * item key, purchase date and a DeepObject tree, and every count, lookup, enumeration and typed
 * getter afterwards reads from that tree. Each property expression is handed to Core unchanged.
 * Contains and TryGetValue go through PerformDeepAction with a Get action. The indexer and the
 * getters go through DeepGet, with a flag that decides whether an absent property is handled by
 * the getter itself or left to DeepGet.
 */
using System;
using System.Collections.Generic;
using PlayerIOClient.Internal;

namespace PlayerIOClient
{
	/// <summary>
	/// Represents an item in your game's vault (catalog) that may be bought by players.
	/// </summary>
	public abstract class VaultItem : IEnumerable<KeyValuePair<string, object>>
	{
		/// <summary>
		/// Holds the property tree behind every accessor. Only the constructor assigns it, and
		/// nothing in this class writes to it afterwards, so Count, Properties, the enumerators and
		/// all getters reflect whatever Core holds. Being internal, it can also be reached directly
		/// by other code in the same assembly.
		/// </summary>
		internal _DBBase<string> Core;

		/// <summary>
		/// The id of this vault item.
		/// </summary>
		public string Id { get; private set; }

		/// <summary>
		/// The type of the item. This is the key or id you entered in the item details when adding new items to your vault.
		/// </summary>
		public string ItemKey { get; private set; }

		/// <summary>
		/// The date and time the item was first added to the vault.
		/// </summary>
		public DateTime PurchaseDate { get; private set; }

		/// <summary>
		/// Protected, so instances can only be made through a subclass such as VaultItemInternal.
		/// No argument is checked here. A null core is stored as given and only shows up as a
		/// NullReferenceException in the first member that dereferences Core.
		/// </summary>
		protected VaultItem(string id, string itemKey, DateTime purchaseDate, _DBBase<string> core) {
			// Id, ItemKey and PurchaseDate have private setters, so these assignments fix them for
			// the life of the object.
			Id = id;
			ItemKey = itemKey;
			PurchaseDate = purchaseDate;
			Core = core;
		}

		public override string ToString()
		{
			// Puts the id and key ahead of Core's own text. For example, Id "a1" and ItemKey
			// "sword" give "Id:a1, Key:sword " followed by Core.ToString(). PurchaseDate is not
			// part of the result.
			return "Id:" + Id + ", Key:" + ItemKey + " " + Core.ToString();
		}

		/// <summary>
		/// The number of properties in this object
		/// </summary>
		public int Count { get { return Core.Values.Count; } }

		/// <summary>
		/// Indexer used to access properties in the cointaining object.
		/// </summary>
		/// <param name="propertyExpression">The propertyname or expression to the property to retrieve</param>
		/// <returns>The value in the property requested</returns>
		/// <exception cref="PlayerIOKeyNotFoundError">If the requested property does not exist</exception>
		public object this[string propertyExpression]
		{
			// Delegates to GetValue, so an absent property yields null here rather than an
			// exception.
			get { return GetValue(propertyExpression); }
		}

		/// <summary>
		/// The collection of property names in this <see cref="VaultItem"/>
		/// </summary>
		public ICollection<string> Properties { get { return Core.Values.Keys; } }

		///<exclude/>
		public IEnumerator<KeyValuePair<string, object>> GetEnumerator()
		{
			// Unwraps each stored value with GetAsObject, so callers receive plain values rather
			// than the wrappers held in Core. Only the entries directly in Core.Values are
			// visited. The order is whatever order that collection enumerates in.
			foreach (var kv in Core.Values)
				yield return new KeyValuePair<string, object>(kv.Key, kv.Value.GetAsObject());
		}

		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
		{
			// Returns the enumerator of Core.Values itself, so a caller iterating through the
			// non-generic IEnumerable receives the stored entries without the GetAsObject
			// conversion that the generic enumerator applies. The two ways of iterating therefore
			// yield items of different types.
			return Core.Values.GetEnumerator();
		}

		/// <summary>
		/// Returns true in case there's a property of the given name in the VaultItem
		/// </summary>
		/// <param name="propertyExpression">The propertyname or expression to the property to retrieve</param>
		public bool Contains(string propertyExpression) { return Core.PerformDeepAction(propertyExpression, _DeepAction.Get, null) != null; }

		/// <summary>
		/// Tries to get the property given. Returns false if not and puts the property value in value if found.
		/// </summary>
		/// <param name="propertyExpression">The propertyname or expression to the property to retrieve</param>
		/// <param name="value">If the property was found it will be returned in this</param>
		/// <returns>True if value was returned in value</returns>
		public bool TryGetValue(string propertyExpression, out object value) 
		{
			// Uses the same PerformDeepAction Get call as Contains, with no value argument,
			// instead of DeepGet. A null result is the only thing treated as absence.
			var obj = Core.PerformDeepAction(propertyExpression, _DeepAction.Get, null);
			if (obj != null) {
				value = obj.GetAsObject();
				return true;
			} else {
				// An out parameter must be assigned on every path, so the absent case sets value
				// to null before returning false.
				value = null;
				return false;
			}
		}

		/// <summary>
		/// Gets the value of the given property
		/// </summary>
		/// <param name="propertyExpression">The propertyname or expression to the property to retrieve</param>
		/// <exception cref="PlayerIOKeyNotFoundError">If the requested property does not exist</exception>
		public object GetValue(string propertyExpression) 
		{
			// Passes false, and the code treats a null result as an absent property, unwrapping a
			// present one with GetAsObject. The getters that take a default, and GetBytes,
			// GetObject and GetArray, follow the same false path. For example, GetInt("level", 5)
			// returns 5 when level is absent. GetValue and its indexer return null in that case
			// rather than throwing. The getters without a default pass true and call the converter
			// on DeepGet's result with no null check, so absence there is left to DeepGet.
			var obj = Core.DeepGet(propertyExpression, false);
			// The null check keeps GetAsObject from being called on a missing entry.
			return obj == null ? null : obj.GetAsObject();
		}

		/// <summary>
		/// Gets the string value of the given property
		/// </summary>
		/// <param name="propertyExpression">The propertyname or expression to the property to retrieve</param>
		/// <exception cref="PlayerIOKeyNotFoundError">If the requested property does not exist</exception>
		public string GetString(string propertyExpression) { return Core.DeepGet(propertyExpression, true).GetString(); }

		/// <summary>
		/// Gets the string value of the given property. If the property is not found, defaultValue is returned.
		/// </summary>
		/// <param name="propertyExpression">The propertyname or expression to the property to retrieve</param>
		/// <param name="defaultValue">This value is returned if the property doesn't exist</param>
		public string GetString(string propertyExpression, string defaultValue) { var v = Core.DeepGet(propertyExpression, false); return v == null ? defaultValue : v.GetString(); }

		/// <summary>
		/// Gets the int value of the given property
		/// </summary>
		/// <param name="propertyExpression">The propertyname or expression to the property to retrieve</param>
		/// <exception cref="PlayerIOKeyNotFoundError">If the requested property does not exist</exception>
		public int GetInt(string propertyExpression) { return Core.DeepGet(propertyExpression, true).GetInt(); }

		/// <summary>
		/// Gets the int value of the given property. If the property is not found, defaultValue is returned.
		/// </summary>
		/// <param name="propertyExpression">The propertyname or expression to the property to retrieve</param>
		/// <param name="defaultValue">This value is returned if the property doesn't exist</param>
		public int GetInt(string propertyExpression, int defaultValue) { var v = Core.DeepGet(propertyExpression, false); return v == null ? defaultValue : v.GetInt(); }

		/// <summary>
		/// Gets the uint value of the given property
		/// </summary>
		/// <param name="propertyExpression">The propertyname or expression to the property to retrieve</param>
		/// <exception cref="PlayerIOKeyNotFoundError">If the requested property does not exist</exception>
		public uint GetUInt(string propertyExpression) { return Core.DeepGet(propertyExpression, true).GetUInt(); }

		/// <summary>
		/// Gets the uint value of the given property. If the property is not found, defaultValue is returned.
		/// </summary>
		/// <param name="propertyExpression">The propertyname or expression to the property to retrieve</param>
		/// <param name="defaultValue">This value is returned if the property doesn't exist</param>
		public uint GetUInt(string propertyExpression, uint defaultValue) { var v = Core.DeepGet(propertyExpression, false); return v == null ? defaultValue : v.GetUInt(); }

		/// <summary>
		/// Gets the long value of the given property
		/// </summary>
		/// <param name="propertyExpression">The propertyname or expression to the property to retrieve</param>
		/// <exception cref="PlayerIOKeyNotFoundError">If the requested property does not exist</exception>
		public long GetLong(string propertyExpression) { return Core.DeepGet(propertyExpression, true).GetLong(); }

		/// <summary>
		/// Gets the long value of the given property. If the property is not found, defaultValue is returned.
		/// </summary>
		/// <param name="propertyExpression">The propertyname or expression to the property to retrieve</param>
		/// <param name="defaultValue">This value is returned if the property doesn't exist</param>
		public long GetLong(string propertyExpression, long defaultValue) { var v = Core.DeepGet(propertyExpression, false); return v == null ? defaultValue : v.GetLong(); }

		/// <summary>
		/// Gets the bool value of the given property
		/// </summary>
		/// <param name="propertyExpression">The propertyname or expression to the property to retrieve</param>
		/// <exception cref="PlayerIOKeyNotFoundError">If the requested property does not exist</exception>
		public bool GetBool(string propertyExpression) { return Core.DeepGet(propertyExpression, true).GetBool(); }

		/// <summary>
		/// Gets the bool value of the given property. If the property is not found, defaultValue is returned.
		/// </summary>
		/// <param name="propertyExpression">The propertyname or expression to the property to retrieve</param>
		/// <param name="defaultValue">This value is returned if the property doesn't exist</param>
		public bool GetBool(string propertyExpression, bool defaultValue) { var v = Core.DeepGet(propertyExpression, false); return v == null ? defaultValue : v.GetBool(); }

		/// <summary>
		/// Gets the float value of the given property
		/// </summary>
		/// <param name="propertyExpression">The propertyname or expression to the property to retrieve</param>
		/// <exception cref="PlayerIOKeyNotFoundError">If the requested property does not exist</exception>
		public float GetFloat(string propertyExpression) { return Core.DeepGet(propertyExpression, true).GetFloat(); }

		/// <summary>
		/// Gets the float value of the given property. If the property is not found, defaultValue is returned.
		/// </summary>
		/// <param name="propertyExpression">The propertyname or expression to the property to retrieve</param>
		/// <param name="defaultValue">This value is returned if the property doesn't exist</param>
		public float GetFloat(string propertyExpression, float defaultValue) { var v = Core.DeepGet(propertyExpression, false); return v == null ? defaultValue : v.GetFloat(); }

		/// <summary>
		/// Gets the double value of the given property
		/// </summary>
		/// <param name="propertyExpression">The propertyname or expression to the property to retrieve</param>
		/// <exception cref="PlayerIOKeyNotFoundError">If the requested property does not exist</exception>
		public double GetDouble(string propertyExpression) { return Core.DeepGet(propertyExpression, true).GetDouble(); }

		/// <summary>
		/// Gets the double value of the given property. If the property is not found, defaultValue is returned.
		/// </summary>
		/// <param name="propertyExpression">The propertyname or expression to the property to retrieve</param>
		/// <param name="defaultValue">This value is returned if the property doesn't exist</param>
		public double GetDouble(string propertyExpression, double defaultValue) { var v = Core.DeepGet(propertyExpression, false); return v == null ? defaultValue : v.GetDouble(); }

		/// <summary>
		/// Gets the byte[] value of the given property
		/// </summary>
		/// <param name="propertyExpression">The propertyname or expression to the property to retrieve</param>
		public byte[] GetBytes(string propertyExpression) { var v = Core.DeepGet(propertyExpression, false); return v == null ? null : v.GetBytes(); }

		/// <summary>
		/// Gets the byte[] value of the given property. If the property is not found, defaultValue is returned.
		/// </summary>
		/// <param name="propertyExpression">The propertyname or expression to the property to retrieve</param>
		/// <param name="defaultValue">This value is returned if the property doesn't exist</param>
		public byte[] GetBytes(string propertyExpression, byte[] defaultValue) { var v = Core.DeepGet(propertyExpression, false); return v == null ? defaultValue : v.GetBytes(); }

		/// <summary>
		/// Gets the DateTime value of the given property
		/// </summary>
		/// <param name="propertyExpression">The propertyname or expression to the property to retrieve</param>
		/// <exception cref="PlayerIOKeyNotFoundError">If the requested property does not exist</exception>
		public DateTime GetDateTime(string propertyExpression) { return Core.DeepGet(propertyExpression, true).GetDateTime(); }

		/// <summary>
		/// Gets the DateTime value of the given property. If the property is not found, defaultValue is returned.
		/// </summary>
		/// <param name="propertyExpression">The propertyname or expression to the property to retrieve</param>
		/// <param name="defaultValue">This value is returned if the property doesn't exist</param>
		public DateTime GetDateTime(string propertyExpression, DateTime defaultValue) { var v = Core.DeepGet(propertyExpression, false); return v == null ? defaultValue : v.GetDateTime(); }

		/// <summary>
		/// Gets the DatabaseObject value of the given property
		/// </summary>
		/// <param name="propertyExpression">The propertyname or expression to the property to retrieve</param>
		public DatabaseObject GetObject(string propertyExpression) { var v = Core.DeepGet(propertyExpression, false); return v == null ? null : v.GetObject(); }

		/// <summary>
		/// Gets the DatabaseArray value of the given property
		/// </summary>
		/// <param name="propertyExpression">The propertyname or expression to the property to retrieve</param>
		public DatabaseArray GetArray(string propertyExpression) { var v = Core.DeepGet(propertyExpression, false); return v == null ? null : v.GetArray(); }
	}
}
