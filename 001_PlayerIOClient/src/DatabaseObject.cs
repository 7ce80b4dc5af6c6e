/*
 * DatabaseObject keeps its properties in a core object and sends every typed read, write, removal,
 * count and enumeration to that core through a property expression, using DeepGet, DeepSet and
 * PerformDeepAction. Objects made with the public constructor have no BigDB owner, so
 * ExistsInDatabase is false and Save throws. Only objects built through the protected constructor
 * with an owner can save. For those, every Save overload ends in one call to
 * owner.InternalDoSaveChanges, which receives this object and the createIfMissingSave flag fixed
 * at construction. Setters return this so calls can be chained, and edits stay in the core until a
 * save is made.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace PlayerIOClient
{
    public class DatabaseObject : IEnumerable<KeyValuePair<string, object>>
    {
        /// <summary>
        /// All property storage lives here, so Count, Properties, the enumerators and every getter
        /// and setter read or change this one core.
        /// </summary>
        internal Internal._DBBase<string> Core;

        /// <summary>
        /// Null for objects made by the public constructor and by the childDatabaseObject
        /// constructor that takes only a core. ExistsInDatabase and assertAllowSave both rely on
        /// this null test.
        /// </summary>
        private readonly BigDB owner;
        /// <summary>
        /// Fixed at construction and forwarded unchanged to every save, so it cannot differ from
        /// one Save call to the next.
        /// </summary>
        private readonly bool createIfMissingSave;

        public readonly string Table, Key;
        /// <summary>
        /// Set only by the protected constructor here. Unlike Table and Key, it is neither public
        /// nor readonly.
        /// </summary>
        internal string Version;
        /// <summary>
        /// Only checks whether an owner was supplied. It makes no call to the database.
        /// </summary>
        public bool ExistsInDatabase { get { return owner != null; } }

        /// <summary>
        /// Each shorter overload forwards to the four-argument Save. Omitted options default to no
        /// optimistic lock, no full overwrite and null callbacks.
        /// </summary>
        public void Save()
        {
            Save(false, false, null, null);
        }
        public void Save(bool useOptimisticLock)
        {
            Save(useOptimisticLock, false, null, null);
        }
        public void Save(bool useOptimisticLock, bool fullOverwrite)
        {
            Save(useOptimisticLock, fullOverwrite, null, null);
        }
        public void Save(Callback successCallback)
        {
            Save(false, false, successCallback, null);
        }
        public void Save(Callback successCallback, Callback<PlayerIOError> errorCallback)
        {
            Save(false, false, successCallback, errorCallback);
        }
        public void Save(bool useOptimisticLock, Callback successCallback)
        {
            Save(useOptimisticLock, false, successCallback, null);
        }
        public void Save(bool useOptimisticLock, Callback successCallback, Callback<PlayerIOError> errorCallback)
        {
            Save(useOptimisticLock, false, successCallback, errorCallback);
        }
        public void Save(bool useOptimisticLock, bool fullOverwrite, Callback successCallback)
        {
            Save(useOptimisticLock, fullOverwrite, successCallback, null);
        }
        /// <summary>
        /// assertAllowSave runs first, so a missing owner raises a PlayerIOError instead of a
        /// NullReferenceException on owner. The object passes only itself, as a one-element array.
        /// </summary>
        public void Save(bool useOptimisticLock, bool fullOverwrite, Callback successCallback, Callback<PlayerIOError> errorCallback)
        {
            assertAllowSave(fullOverwrite);
            owner.InternalDoSaveChanges(useOptimisticLock, fullOverwrite, createIfMissingSave, new[] { this }, successCallback, errorCallback);
        }
        /// <summary>
        /// Throws whenever owner is null, for example when the object was created with new
        /// DatabaseObject() and never bound to a BigDB row.
        /// </summary>
        private void assertAllowSave(bool fullOverwrite)
        {
            if (owner == null) throw new PlayerIOError(ErrorCode.GeneralError, "Can only save database objects that are root objects in BigDB");
        }

        /// <summary>
        /// A new object gets a NewObjectCore but no owner, Table, Key or Version, so it cannot be
        /// saved on its own.
        /// </summary>
        public DatabaseObject()
        {
            this.Core = new Internal.NewObjectCore();
        }

        /// <summary>
        /// Stores every argument as given, with no null checks. A null owner here produces an
        /// object that cannot be saved.
        /// </summary>
        protected DatabaseObject(BigDB owner, string table, string key, string version, Internal._DBBase<string> core, bool createIfMissingSave)
        {
            this.owner = owner;
            this.Table = table;
            this.Key = key;
            this.Version = version;
            this.Core = core;
            this.createIfMissingSave = createIfMissingSave;
        }

        public override string ToString()
        {
            return Core.ToString();
        }

        //// Misc propertyExpression functions ///
        public int Count { get { return Core.Values.Count; } }
        /// <summary>
        /// Read-only indexer. It behaves exactly like GetValue and yields null for a missing
        /// property rather than throwing.
        /// </summary>
        public object this[string propertyExpression] { get { return GetValue(propertyExpression); } }
        /// <summary>
        /// Lists only the top-level names held in the core's value map. Nested properties reachable
        /// by expressions are not included.
        /// </summary>
        public ICollection<string> Properties { get { return Core.Values.Keys; } }
        /// <summary>
        /// Converts lazily: each top-level entry's value is turned into a plain object through
        /// GetAsObject only as the caller iterates.
        /// </summary>
        public IEnumerator<KeyValuePair<string, object>> GetEnumerator()
        {
            foreach (KeyValuePair<string, Internal.DatabaseValue> kv in Core.Values)
                yield return new KeyValuePair<string, object>(kv.Key, kv.Value.GetAsObject());
        }
        IEnumerator IEnumerable.GetEnumerator()
        {
            // The non-generic enumerator yields the raw KeyValuePair<string, Internal.DatabaseValue>
            // entries, not the converted objects that the generic GetEnumerator returns.
            return Core.Values.GetEnumerator();
        }
        /// <summary>
        /// The keys are copied into an array before removing anything, so that Remove does not
        /// change the collection being iterated. Each top-level name is then passed to Remove as a
        /// property expression.
        /// </summary>
        public void Clear()
        {
            var keys = new string[Core.Values.Keys.Count];
            Core.Values.Keys.CopyTo(keys, 0);
            Array.ForEach(keys, k => Remove(k));
        }
        /// <summary>
        /// Uses the Remove deep action, so the expression can name a nested property. Returns this
        /// for chaining.
        /// </summary>
        public DatabaseObject Remove(string propertyExpression)
        {
            Core.PerformDeepAction(propertyExpression, Internal._DeepAction.Remove, null);
            return this;
        }

        //// Read Methods /////
        public bool Contains(string propertyExpression)
        {
            // True exactly when the Get deep action returns a value, the same lookup TryGetValue
            // uses.
            return Core.PerformDeepAction(propertyExpression, Internal._DeepAction.Get, null) != null;
        }
        /// <summary>
        /// Sets value to null and returns false when nothing is found. Otherwise it returns the
        /// value converted through GetAsObject.
        /// </summary>
        public bool TryGetValue(string propertyExpression, out object value)
        {
            var v = Core.PerformDeepAction(propertyExpression, Internal._DeepAction.Get, null);
            if (v == null)
            {
                value = null;
                return false;
            }
            value = v.GetAsObject();
            return true;
        }
        /// <summary>
        /// Passes false to DeepGet and checks the result for null, so a missing property yields
        /// null rather than an exception.
        /// </summary>
        public object GetValue(string propertyExpression)
        {
            Internal.DatabaseValue val = Core.DeepGet(propertyExpression, false);
            return val == null ? null : val.GetAsObject();
        }
        /// <summary>
        /// The single-argument typed getters pass true to DeepGet and call the converter on the
        /// result without a null check. The overloads with a default pass false and substitute
        /// defaultValue when DeepGet returns null. For example, GetInt("score", 0) returns 0 when
        /// score is missing.
        /// </summary>
        public string GetString(string propertyExpression)
        {
            return Core.DeepGet(propertyExpression, true).GetString();
        }
        public string GetString(string propertyExpression, string defaultValue)
        {
            Internal.DatabaseValue val = Core.DeepGet(propertyExpression, false);
            return val == null ? defaultValue : val.GetString();
        }
        public int GetInt(string propertyExpression)
        {
            return Core.DeepGet(propertyExpression, true).GetInt();
        }
        public int GetInt(string propertyExpression, int defaultValue)
        {
            Internal.DatabaseValue val = Core.DeepGet(propertyExpression, false);
            return val == null ? defaultValue : val.GetInt();
        }
        public uint GetUInt(string propertyExpression)
        {
            return Core.DeepGet(propertyExpression, true).GetUInt();
        }
        public uint GetUInt(string propertyExpression, uint defaultValue)
        {
            Internal.DatabaseValue val = Core.DeepGet(propertyExpression, false);
            return val == null ? defaultValue : val.GetUInt();
        }
        public long GetLong(string propertyExpression)
        {
            return Core.DeepGet(propertyExpression, true).GetLong();
        }
        public long GetLong(string propertyExpression, long defaultValue)
        {
            Internal.DatabaseValue val = Core.DeepGet(propertyExpression, false);
            return val == null ? defaultValue : val.GetLong();
        }
        public bool GetBool(string propertyExpression)
        {
            return Core.DeepGet(propertyExpression, true).GetBool();
        }
        public bool GetBool(string propertyExpression, bool defaultValue)
        {
            Internal.DatabaseValue val = Core.DeepGet(propertyExpression, false);
            return val == null ? defaultValue : val.GetBool();
        }
        public float GetFloat(string propertyExpression)
        {
            return Core.DeepGet(propertyExpression, true).GetFloat();
        }
        public float GetFloat(string propertyExpression, float defaultValue)
        {
            Internal.DatabaseValue val = Core.DeepGet(propertyExpression, false);
            return val == null ? defaultValue : val.GetFloat();
        }
        public double GetDouble(string propertyExpression)
        {
            return Core.DeepGet(propertyExpression, true).GetDouble();
        }
        public double GetDouble(string propertyExpression, double defaultValue)
        {
            Internal.DatabaseValue val = Core.DeepGet(propertyExpression, false);
            return val == null ? defaultValue : val.GetDouble();
        }
        /// <summary>
        /// Unlike most single-argument getters, GetBytes, GetObject and GetArray pass false and
        /// return null for a missing property.
        /// </summary>
        public byte[] GetBytes(string propertyExpression)
        {
            Internal.DatabaseValue val = Core.DeepGet(propertyExpression, false);
            return val == null ? null : val.GetBytes();
        }
        public byte[] GetBytes(string propertyExpression, byte[] defaultValue)
        {
            Internal.DatabaseValue val = Core.DeepGet(propertyExpression, false);
            return val == null ? defaultValue : val.GetBytes();
        }
        public DateTime GetDateTime(string propertyExpression)
        {
            return Core.DeepGet(propertyExpression, true).GetDateTime();
        }
        public DateTime GetDateTime(string propertyExpression, DateTime defaultValue)
        {
            Internal.DatabaseValue val = Core.DeepGet(propertyExpression, false);
            return val == null ? defaultValue : val.GetDateTime();
        }
        public DatabaseObject GetObject(string propertyExpression)
        {
            Internal.DatabaseValue val = Core.DeepGet(propertyExpression, false);
            return val == null ? null : val.GetObject();
        }
        public DatabaseArray GetArray(string propertyExpression)
        {
            Internal.DatabaseValue val = Core.DeepGet(propertyExpression, false);
            return val == null ? null : val.GetArray();
        }

        //// Write Methods ////
        public DatabaseObject Set(string propertyExpression, string value)
        {
            // Each setter wraps the value in the matching DatabaseValue subclass, and DeepSet
            // stores it at the expression. Returning this allows chains such as obj.Set("a",
            // 1).Set("b", "x").
            Core.DeepSet(propertyExpression, new Internal.DatabaseValue.StringValue(value));
            return this;
        }
        public DatabaseObject Set(string propertyExpression, int value)
        {
            Core.DeepSet(propertyExpression, new Internal.DatabaseValue.IntValue(value));
            return this;
        }
        public DatabaseObject Set(string propertyExpression, uint value)
        {
            Core.DeepSet(propertyExpression, new Internal.DatabaseValue.UIntValue(value));
            return this;
        }
        public DatabaseObject Set(string propertyExpression, long value)
        {
            Core.DeepSet(propertyExpression, new Internal.DatabaseValue.LongValue(value));
            return this;
        }
        public DatabaseObject Set(string propertyExpression, bool value)
        {
            Core.DeepSet(propertyExpression, new Internal.DatabaseValue.BoolValue(value));
            return this;
        }
        public DatabaseObject Set(string propertyExpression, float value)
        {
            Core.DeepSet(propertyExpression, new Internal.DatabaseValue.FloatValue(value));
            return this;
        }
        public DatabaseObject Set(string propertyExpression, double value)
        {
            Core.DeepSet(propertyExpression, new Internal.DatabaseValue.DoubleValue(value));
            return this;
        }
        public DatabaseObject Set(string propertyExpression, byte[] value)
        {
            Core.DeepSet(propertyExpression, new Internal.DatabaseValue.ByteArrayValue(value));
            return this;
        }
        public DatabaseObject Set(string propertyExpression, DateTime value)
        {
            Core.DeepSet(propertyExpression, new Internal.DatabaseValue.DateTimeValue(value));
            return this;
        }
        public DatabaseObject Set(string propertyExpression, DatabaseObject value)
        {
            // The nested object is wrapped as an ObjectValue, so reading the expression back with
            // GetObject returns the object through the wrapper's GetObject.
            Core.DeepSet(propertyExpression, new Internal.DatabaseValue.ObjectValue(value));
            return this;
        }
        public DatabaseObject Set(string propertyExpression, DatabaseArray value)
        {
            Core.DeepSet(propertyExpression, new Internal.DatabaseValue.ArrayValue(value));
            return this;
        }
    }
    namespace Internal
    {
        /// <summary>
        /// Offers two construction paths: one bound to a BigDB row built from a server property
        /// list, and one that wraps an existing core without an owner.
        /// </summary>
        class childDatabaseObject : DatabaseObject
        {
            /// <summary>
            /// Builds the core as an _ObjCore from the properties list, then fetches that core
            /// through GetCore(this) and records the same list as its ServerState.
            /// </summary>
            public childDatabaseObject(BigDB owner, string table, string key, string version, List<ApiChannelBase.identifier228> properties, bool createIfMissingSave) : base(owner, table, key, version, new _ObjCore(properties), createIfMissingSave)
            {
                _DBBase<string>.GetCore(this).ServerState = properties;
            }
            /// <summary>
            /// Passes a null owner, table, key and version, so ExistsInDatabase is false and any
            /// Save call throws.
            /// </summary>
            public childDatabaseObject(_DBBase<string> core) : base(null, null, null, null, core, false) { }
        }
    }
}
