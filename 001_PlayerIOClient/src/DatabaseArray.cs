using System;
using System.Collections;
using System.Collections.Generic;
using PlayerIOClient.Internal;

namespace PlayerIOClient
{
    /// <summary>
    /// An array and dictionary based database object. Can also mimic a list, stack and queue.
    /// </summary>
    public class DatabaseArray : IEnumerable<object>
    {
        #region Internal

        /// <summary>
        /// Backing store keyed by index. Indexes may be sparse, so a missing key is an empty slot
        /// rather than the end of the array.
        /// </summary>
        internal _DBBase<int> Core;

        #endregion

        /// <summary>
        /// One past the highest index ever used, not the number of stored entries. It can exceed
        /// the entry count when indexes are sparse, e.g. a value only at index 4 gives 5.
        /// </summary>
        private int count;

        public DatabaseArray()
        {
            // A fresh array starts with an empty store and count 0, so the first Add lands at
            // index 0.
            Core = new HashtableList();
        }

        /// <summary>
        /// Wraps an existing store, for example one filled from a server reply, and shares it
        /// rather than copying it.
        /// </summary>
        protected DatabaseArray(_DBBase<int> core)
        {
            Core = core;
            // Count is rebuilt as highest key plus one. Keys 0, 2 and 7 give 8; an empty store
            // leaves it at 0.
            foreach (var pair in core.Values)
            {
                this.count = Math.Max(this.count, pair.Key + 1);
            }
        }

        /// <summary>
        /// The number of values in the array, i.e. the index of the "next" slot in the queue.
        /// </summary>
        public int Count
        {
            // Holes are included, so Count can be larger than the number of values enumerated.
            get { return count; }
            // Shrinking drops every index at or above the new value. Growing stores nothing new
            // and only moves the slot used by the next Add.
            set
            {
                // Keys are collected first because RemoveAt changes Core.Values, and changing it
                // during the foreach would break the enumeration.
                List<int> removals = new List<int>();
                foreach (var pair in Core.Values)
                {
                    // Uses >= because the new Count is itself the first index that must be gone.
                    // Count = 3 drops index 3 and everything above.
                    if (pair.Key >= value)
                        removals.Add(pair.Key);
                }
                //Removing from end to start is more effective

                removals.Sort();
                removals.Reverse();
                // Each RemoveAt shifts the following indexes down by one. Working from the highest
                // key means the keys still waiting in the list have not moved yet.
                removals.ForEach(k => RemoveAt(k));
                // Set last, because RemoveAt may lower count along the way. Assigning after the
                // removals makes the requested value win, even when holes below it would have
                // trimmed count further.
                count = value;
            }
        }

        /// <summary>
        /// Removes all values from the array, sets Count to 0
        /// </summary>
        public void Clear()
        {
            // Routed through the Count setter, so each entry is removed through RemoveAt rather
            // than by clearing the store directly.
            Count = 0;
        }

        /// <summary>
        /// Removes the element at the specific index, and moves the count as well as all higher indixed valus down by one.
        /// </summary>
        /// <param name="index">The index of the value to remove</param>
        public void RemoveAt(int index)
        {
            // A missing index, or an empty slot, makes the call a no-op. Nothing shifts and count
            // stays the same.
            if (Core.Values.ContainsKey(index))
            {
                // Each following value moves down one slot, stopping at the first hole or past the
                // last value. Removing 1 from {0,1,2,3} gives {0,1,2}. Values beyond a hole do not
                // move.
                while (Core.Values.TryGetValue(index + 1, out var next))
                {
                    // The higher slot is removed before the lower one is written, so each value
                    // exists under only one key at a time.
                    Core.Remove(index + 1);
                    Core.Set(index, next);
                    ++index;
                }
                // After the loop, index points at the last slot in the run that was shifted. That
                // slot now duplicates its lower neighbour, or is the removed slot itself if
                // nothing shifted, so it is dropped.
                Core.Values.Remove(index);
                // Count is only lowered when the emptied slot was the last one. Emptying a slot in
                // the middle of a run leaves count alone.
                if (index == count - 1)
                {
                    //If we just removed the last index, find the new "count".
                    while (count > 0 && !Contains(count - 1))
                    {
                        // Also steps back over trailing holes. Values at {0,3} with 3 removed
                        // leave count at 1, not 3.
                        --count;
                    }
                }
            }
        }


        public override string ToString()
        {
            // The text comes from the backing store.
            return Core.ToString();
        }

        /// <summary>
        /// The values of the array found by index, returned as an object. If an index is missing, the property will be null.
        /// </summary>
        /// <param name="index">The index of the value to get.</param>
        /// <returns>The value at the index, returned as an object.</returns>
        public object this[int index]
        {
            // Read-only. A missing or empty index gives null instead of throwing, and writes have
            // to go through Set, Insert or Add.
            get { return GetValue(index); }
        }

        /// <summary>
        /// Enumerates all values in the array, but skips empty indexes.
        /// </summary>
        /// <returns>The enumerator object.</returns>
        IEnumerator IEnumerable.GetEnumerator()
        {
            // Uses the generic enumerator, so each value is unwrapped the same way.
            return ((IEnumerable<object>)this).GetEnumerator();
        }

        /// <summary>
        /// Enumerates all values in the array, but skips empty indexes.
        /// </summary>
        /// <returns>The enumerator object.</returns>
        IEnumerator<object> IEnumerable<object>.GetEnumerator()
        {
            // Only stored entries are yielded, so holes are skipped. The order is the store's
            // order, not necessarily ascending index.
            foreach (var pair in Core.Values)
            {
                // Each column is unwrapped to its plain value.
                yield return pair.Value.GetAsObject();
            }
        }

        /// <summary>
        /// Enumerates all indexes in the array that has values.
        /// </summary>
        public IEnumerable<int> Indexes
        {
            get
            {
                // Lazy iteration. Changing the array while consuming this sequence changes
                // Core.Values under the running enumerator.
                foreach (var pair in Core.Values)
                {
                    yield return pair.Key;
                }
            }
        }

        /// <summary>
        /// Enumerates all values in the array, but skips empty indexes.
        /// </summary>
        public IEnumerable<KeyValuePair<int, object>> IndexesAndValues
        {
            get
            {
                foreach (var pair in Core.Values)
                {
                    // Pairs each index with its unwrapped value. Holes are skipped the same way as
                    // in the enumerators.
                    yield return new KeyValuePair<int, object>(pair.Key, pair.Value.GetAsObject());
                }
            }
        }

        /// <summary>
        /// Given an index, test if the array has values at that index.
        /// </summary>
        /// <param name="index">The index to test.</param>
        /// <returns>True if there are values at the index, otherwise false.</returns>
        public bool Contains(int index)
        {
            // True only for a stored entry. An index below Count that is a hole returns false.
            return Core.Values.ContainsKey(index);
        }

        /// <summary>
        /// Given an index, validade that there is a value and get a "column".
        /// </summary>
        /// <param name="index">The index of the collumn to test and get.</param>
        /// <param name="throwOnMissing">If true, and invalid index will generate an exception.</param>
        /// <returns>The column corresponding to the index. If throwOnMissing is false, this may be null.</returns>
        private DatabaseValue get(int index, bool throwOnMissing)
        {
            // Shared lookup used by every typed getter. The flag decides whether a missing index
            // throws or returns null.
            if (Core.Values.TryGetValue(index, out var column))
            {
                return column;
            }
            if (!throwOnMissing)
            {
                return null;
            }
            // The plain Exception thrown here is what the single-argument getters surface for a
            // missing index.
            throw new Exception("Array does not have entry at: " + index);
        }

        /// <summary>
        /// Given an index and a value, overwrite the value at the index (possibly extending the array) with the given value.
        /// </summary>
        /// <param name="index">The index of the collumn.</param>
        /// <param name="value">The value to insert.</param>
        /// <returns>The newly inserted value.</returns>
        private DatabaseValue set(int index, DatabaseValue value)
        {
            // Overwrites whatever is stored at the index. Neighbours are never shifted, so setting
            // far past the end leaves holes in between.
            Core.Set(index, value);
            // Count only grows. Setting index 9 on an array of 3 makes Count 10 with holes at 3 to
            // 8.
            count = Math.Max(count, index + 1);
            return value;
        }

        /// <summary>
        /// Adds a value to the end of the array without overwriting any values.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <returns>The value that was just added.</returns>
        private DatabaseValue add(DatabaseValue value)
        {
            // Writes at count, not at the first hole. With values {0,5}, Count is 6 and Add stores
            // at index 6.
            Core.Set(count, value);
            count++;
            return value;
        }

        /// <summary>
        /// Adds a value at the specific location, and moves all subsequent values up by one ("pushing down" the current element at the index).
        /// </summary>
        /// <param name="index">The index of the of the value.</param>
        /// <param name="value">The value to insert.</param>
        private DatabaseValue insert(int index, DatabaseValue value)
        {
            // A missing original (null) means the slot was empty, so nothing needs to shift.
            Core.Values.TryGetValue(index, out var original);
            // The new value takes the slot first. The value that was there is carried upward in
            // original.
            Core.Set(index, value);
            // Bumps each displaced value up one slot until it lands in an empty one. Inserting X
            // at 1 into {0:a,1:b,2:c} gives {0:a,1:X,2:b,3:c}. Values after a hole stay put.
            while (original != null)
            {
                index++;
                Core.Values.TryGetValue(index, out var temp);
                // Assigns the slot directly, skipping Core.Set. The displaced column object is
                // moved as it is, not re-added.
                Core.Values[index] = original;
                original = temp;
            }
            // Once the loop ends, index is the last slot written, so count grows to cover a value
            // pushed past the old end.
            count = Math.Max(count, index + 1);
            return value;
        }

        /// <summary>
        /// Gets a value as an object
        /// </summary>
        /// <param name="index">The index of the value to fetch</param>
        /// <returns>The value as an object, or null if the index is missing</returns>
        public object GetValue(int index)
        {
            // Missing and empty indexes both give null, the same as the indexer.
            var temp = get(index, false);
            return temp == null ? null : temp.GetAsObject();
        }

        /// <summary>
        /// Fetches a value given an index. If there is no value at that index, an exception will be thrown.
        /// </summary>
        /// <param name="index">The index of the according value.</param>
        /// <returns>The value at the given index.</returns>
        public string GetString(int index)
        {
            // Throws on a missing index. How a stored value of a different type converts is up to
            // the column's GetString.
            return get(index, true).GetString();
        }

        /// <summary>
        /// Fetches a value given an index. If there is no value at that index, defaultValue will be returned.
        /// </summary>
        /// <param name="index">The index of the according value.</param>
        /// <param name="defaultValue">The value that will be returned if the index is missing.</param>
        /// <returns>The value at the given index.</returns>
        public string GetString(int index, string defaultValue)
        {
            var temp = get(index, false);
            // defaultValue is used only for a missing index. A stored value of another type still
            // goes through the column's conversion.
            return temp == null ? defaultValue : temp.GetString();
        }

        /// <summary>
        /// Fetches a value given an index. If there is no value at that index, an exception will be thrown.
        /// </summary>
        /// <param name="index">The index of the according value.</param>
        /// <returns>The value at the given index.</returns>
        public int GetInt(int index)
        {
            // Throws on a missing index, like the other single-argument typed getters except
            // GetBytes, GetObject and GetArray.
            return get(index, true).GetInt();
        }

        /// <summary>
        /// Fetches a value given an index. If there is no value at that index, defaultValue will be returned.
        /// </summary>
        /// <param name="index">The index of the according value.</param>
        /// <param name="defaultValue">The value that will be returned if the index is missing.</param>
        /// <returns>The value at the given index.</returns>
        public int GetInt(int index, int defaultValue)
        {
            var temp = get(index, false);
            return temp == null ? defaultValue : temp.GetInt();
        }

        /// <summary>
        /// Fetches a value given an index. If there is no value at that index, an exception will be thrown.
        /// </summary>
        /// <param name="index">The index of the according value.</param>
        /// <returns>The value at the given index.</returns>
        public uint GetUInt(int index)
        {
            // Throws when the index is missing.
            return get(index, true).GetUInt();
        }

        /// <summary>
        /// Fetches a value given an index. If there is no value at that index, defaultValue will be returned.
        /// </summary>
        /// <param name="index">The index of the according value.</param>
        /// <param name="defaultValue">The value that will be returned if the index is missing.</param>
        /// <returns>The value at the given index.</returns>
        public uint GetUInt(int index, uint defaultValue)
        {
            var temp = get(index, false);
            return temp == null ? defaultValue : temp.GetUInt();
        }

        /// <summary>
        /// Fetches a value given an index. If there is no value at that index, an exception will be thrown.
        /// </summary>
        /// <param name="index">The index of the according value.</param>
        /// <returns>The value at the given index.</returns>
        public long GetLong(int index)
        {
            // Throws when the index is missing.
            return get(index, true).GetLong();
        }

        /// <summary>
        /// Fetches a value given an index. If there is no value at that index, defaultValue will be returned.
        /// </summary>
        /// <param name="index">The index of the according value.</param>
        /// <param name="defaultValue">The value that will be returned if the index is missing.</param>
        /// <returns>The value at the given index.</returns>
        public long GetLong(int index, long defaultValue)
        {
            var temp = get(index, false);
            return temp == null ? defaultValue : temp.GetLong();
        }

        /// <summary>
        /// Fetches a value given an index. If there is no value at that index, an exception will be thrown.
        /// </summary>
        /// <param name="index">The index of the according value.</param>
        /// <returns>The value at the given index.</returns>
        public bool GetBool(int index)
        {
            // Throws when the index is missing.
            return get(index, true).GetBool();
        }

        /// <summary>
        /// Fetches a value given an index. If there is no value at that index, defaultValue will be returned.
        /// </summary>
        /// <param name="index">The index of the according value.</param>
        /// <param name="defaultValue">The value that will be returned if the index is missing.</param>
        /// <returns>The value at the given index.</returns>
        public bool GetBool(int index, bool defaultValue)
        {
            var temp = get(index, false);
            return temp == null ? defaultValue : temp.GetBool();
        }

        /// <summary>
        /// Fetches a value given an index. If there is no value at that index, an exception will be thrown.
        /// </summary>
        /// <param name="index">The index of the according value.</param>
        /// <returns>The value at the given index.</returns>
        public float GetFloat(int index)
        {
            // Throws when the index is missing.
            return get(index, true).GetFloat();
        }

        /// <summary>
        /// Fetches a value given an index. If there is no value at that index, defaultValue will be returned.
        /// </summary>
        /// <param name="index">The index of the according value.</param>
        /// <param name="defaultValue">The value that will be returned if the index is missing.</param>
        /// <returns>The value at the given index.</returns>
        public float GetFloat(int index, float defaultValue)
        {
            var temp = get(index, false);
            return temp == null ? defaultValue : temp.GetFloat();
        }

        /// <summary>
        /// Fetches a value given an index. If there is no value at that index, an exception will be thrown.
        /// </summary>
        /// <param name="index">The index of the according value.</param>
        /// <returns>The value at the given index.</returns>
        public double GetDouble(int index)
        {
            // Throws when the index is missing.
            return get(index, true).GetDouble();
        }

        /// <summary>
        /// Fetches a value given an index. If there is no value at that index, defaultValue will be returned.
        /// </summary>
        /// <param name="index">The index of the according value.</param>
        /// <param name="defaultValue">The value that will be returned if the index is missing.</param>
        /// <returns>The value at the given index.</returns>
        public double GetDouble(int index, double defaultValue)
        {
            var temp = get(index, false);
            return temp == null ? defaultValue : temp.GetDouble();
        }

        /// <summary>
        /// Fetches a value given an index. If there is no value at that index, null will be returned.
        /// </summary>
        /// <param name="index">The index of the according value.</param>
        /// <returns>The value at the given index.</returns>
        public byte[] GetBytes(int index)
        {
            // Unlike the value-type getters, this one returns null for a missing index instead of
            // throwing.
            var temp = get(index, false);
            return temp == null ? null : temp.GetBytes();
        }

        /// <summary>
        /// Fetches a value given an index. If there is no value at that index, defaultValue will be returned.
        /// </summary>
        /// <param name="index">The index of the according value.</param>
        /// <param name="defaultValue">The value that will be returned if the index is missing.</param>
        /// <returns>The value at the given index.</returns>
        public byte[] GetBytes(int index, byte[] defaultValue)
        {
            var temp = get(index, false);
            return temp == null ? defaultValue : temp.GetBytes();
        }

        /// <summary>
        /// Fetches a value given an index. If there is no value at that index, an exception will be thrown.
        /// </summary>
        /// <param name="index">The index of the according value.</param>
        /// <returns>The value at the given index.</returns>
        public DateTime GetDateTime(int index)
        {
            // Throws when the index is missing.
            return get(index, true).GetDateTime();
        }

        /// <summary>
        /// Fetches a value given an index. If there is no value at that index, defaultValue will be returned.
        /// </summary>
        /// <param name="index">The index of the according value.</param>
        /// <param name="defaultValue">The value that will be returned if the index is missing.</param>
        /// <returns>The value at the given index.</returns>
        public DateTime GetDateTime(int index, DateTime defaultValue)
        {
            var temp = get(index, false);
            return temp == null ? defaultValue : temp.GetDateTime();
        }

        /// <summary>
        /// Fetches a value given an index. If there is no value at that index, null will be returned.
        /// </summary>
        /// <param name="index">The index of the according value.</param>
        /// <returns>The value at the given index.</returns>
        public DatabaseObject GetObject(int index)
        {
            // Returns null for a missing index instead of throwing.
            var temp = get(index, false);
            return temp == null ? null : temp.GetObject();
        }

        /// <summary>
        /// Fetches a value given an index. If there is no value at that index, null will be returned.
        /// </summary>
        /// <param name="index">The index of the according value.</param>
        /// <returns>The value at the given index.</returns>
        public DatabaseArray GetArray(int index)
        {
            // Returns null for a missing index instead of throwing.
            var temp = get(index, false);
            return temp == null ? null : temp.GetArray();
        }

        /// <summary>
        /// Sets a value given an index. If there is already values at that index, they will be overwritten by the new value.
        /// </summary>
        /// <param name="index">The index of the according value.</param>
        /// <param name="value">The value to set the index to.</param>
        /// <returns>The object itself</returns>
        public DatabaseArray Set(int index, string value)
        {
            set(index, new DatabaseValue.StringValue(value));
            // Returns this so calls can be chained. Count may have grown if the index was at or
            // past the end.
            return this;
        }

        /// <summary>
        /// Sets a value given an index. If there is already values at that index, they will be overwritten by the new value.
        /// </summary>
        /// <param name="index">The index of the according value.</param>
        /// <param name="value">The value to set the index to.</param>
        /// <returns>The object itself</returns>
        public DatabaseArray Set(int index, int value)
        {
            set(index, new DatabaseValue.IntValue(value));
            return this;
        }

        /// <summary>
        /// Sets a value given an index. If there is already values at that index, they will be overwritten by the new value.
        /// </summary>
        /// <param name="index">The index of the according value.</param>
        /// <param name="value">The value to set the index to.</param>
        /// <returns>The object itself</returns>
        public DatabaseArray Set(int index, uint value)
        {
            set(index, new DatabaseValue.UIntValue(value));
            return this;
        }

        /// <summary>
        /// Sets a value given an index. If there is already values at that index, they will be overwritten by the new value.
        /// </summary>
        /// <param name="index">The index of the according value.</param>
        /// <param name="value">The value to set the index to.</param>
        /// <returns>The object itself</returns>
        public DatabaseArray Set(int index, long value)
        {
            set(index, new DatabaseValue.LongValue(value));
            return this;
        }

        /// <summary>
        /// Sets a value given an index. If there is already values at that index, they will be overwritten by the new value.
        /// </summary>
        /// <param name="index">The index of the according value.</param>
        /// <param name="value">The value to set the index to.</param>
        /// <returns>The object itself</returns>
        public DatabaseArray Set(int index, bool value)
        {
            set(index, new DatabaseValue.BoolValue(value));
            return this;
        }

        /// <summary>
        /// Sets a value given an index. If there is already values at that index, they will be overwritten by the new value.
        /// </summary>
        /// <param name="index">The index of the according value.</param>
        /// <param name="value">The value to set the index to.</param>
        /// <returns>The object itself</returns>
        public DatabaseArray Set(int index, float value)
        {
            set(index, new DatabaseValue.FloatValue(value));
            return this;
        }

        /// <summary>
        /// Sets a value given an index. If there is already values at that index, they will be overwritten by the new value.
        /// </summary>
        /// <param name="index">The index of the according value.</param>
        /// <param name="value">The value to set the index to.</param>
        /// <returns>The object itself</returns>
        public DatabaseArray Set(int index, double value)
        {
            set(index, new DatabaseValue.DoubleValue(value));
            return this;
        }

        /// <summary>
        /// Sets a value given an index. If there is already values at that index, they will be overwritten by the new value.
        /// </summary>
        /// <param name="index">The index of the according value.</param>
        /// <param name="value">The value to set the index to.</param>
        /// <returns>The object itself</returns>
        public DatabaseArray Set(int index, byte[] value)
        {
            set(index, new DatabaseValue.ByteArrayValue(value));
            return this;
        }

        /// <summary>
        /// Sets a value given an index. If there is already values at that index, they will be overwritten by the new value.
        /// </summary>
        /// <param name="index">The index of the according value.</param>
        /// <param name="value">The value to set the index to.</param>
        /// <returns>The object itself</returns>
        public DatabaseArray Set(int index, DateTime value)
        {
            set(index, new DatabaseValue.DateTimeValue(value));
            return this;
        }

        /// <summary>
        /// Sets a value given an index. If there is already values at that index, they will be overwritten by the new value.
        /// </summary>
        /// <param name="index">The index of the according value.</param>
        /// <param name="value">The value to set the index to.</param>
        /// <returns>The object itself</returns>
        public DatabaseArray Set(int index, DatabaseObject value)
        {
            set(index, new DatabaseValue.ObjectValue(value));
            return this;
        }

        /// <summary>
        /// Sets a value given an index. If there is already values at that index, they will be overwritten by the new value.
        /// </summary>
        /// <param name="index">The index of the according value.</param>
        /// <param name="value">The value to set the index to.</param>
        /// <returns>The object itself</returns>
        public DatabaseArray Set(int index, DatabaseArray value)
        {
            set(index, new DatabaseValue.ArrayValue(value));
            return this;
        }


        /// <summary>
        /// Inserts a value at the given index, and moves all subsequent values up one space ("pushing down" the current element at the index).
        /// </summary>
        /// <param name="index">The index of the according value.</param>
        /// <param name="value">The value to insert at the index.</param>
        /// <returns>The object itself</returns>
        public DatabaseArray Insert(int index, string value)
        {
            // Shifts the run of values starting at index up by one, as described in insert.
            insert(index, new DatabaseValue.StringValue(value));
            return this;
        }

        /// <summary>
        /// Inserts a value at the given index, and moves all subsequent values up one space ("pushing down" the current element at the index).
        /// </summary>
        /// <param name="index">The index of the according value.</param>
        /// <param name="value">The value to insert at the index.</param>
        /// <returns>The object itself</returns>
        public DatabaseArray Insert(int index, int value)
        {
            insert(index, new DatabaseValue.IntValue(value));
            return this;
        }

        /// <summary>
        /// Inserts a value at the given index, and moves all subsequent values up one space ("pushing down" the current element at the index).
        /// </summary>
        /// <param name="index">The index of the according value.</param>
        /// <param name="value">The value to insert at the index.</param>
        /// <returns>The object itself</returns>
        public DatabaseArray Insert(int index, uint value)
        {
            insert(index, new DatabaseValue.UIntValue(value));
            return this;
        }

        /// <summary>
        /// Inserts a value at the given index, and moves all subsequent values up one space ("pushing down" the current element at the index).
        /// </summary>
        /// <param name="index">The index of the according value.</param>
        /// <param name="value">The value to insert at the index.</param>
        /// <returns>The object itself</returns>
        public DatabaseArray Insert(int index, long value)
        {
            insert(index, new DatabaseValue.LongValue(value));
            return this;
        }

        /// <summary>
        /// Inserts a value at the given index, and moves all subsequent values up one space ("pushing down" the current element at the index).
        /// </summary>
        /// <param name="index">The index of the according value.</param>
        /// <param name="value">The value to insert at the index.</param>
        /// <returns>The object itself</returns>
        public DatabaseArray Insert(int index, bool value)
        {
            insert(index, new DatabaseValue.BoolValue(value));
            return this;
        }

        /// <summary>
        /// Inserts a value at the given index, and moves all subsequent values up one space ("pushing down" the current element at the index).
        /// </summary>
        /// <param name="index">The index of the according value.</param>
        /// <param name="value">The value to insert at the index.</param>
        /// <returns>The object itself</returns>
        public DatabaseArray Insert(int index, float value)
        {
            insert(index, new DatabaseValue.FloatValue(value));
            return this;
        }

        /// <summary>
        /// Inserts a value at the given index, and moves all subsequent values up one space ("pushing down" the current element at the index).
        /// </summary>
        /// <param name="index">The index of the according value.</param>
        /// <param name="value">The value to insert at the index.</param>
        /// <returns>The object itself</returns>
        public DatabaseArray Insert(int index, double value)
        {
            insert(index, new DatabaseValue.DoubleValue(value));
            return this;
        }

        /// <summary>
        /// Inserts a value at the given index, and moves all subsequent values up one space ("pushing down" the current element at the index).
        /// </summary>
        /// <param name="index">The index of the according value.</param>
        /// <param name="value">The value to insert at the index.</param>
        /// <returns>The object itself</returns>
        public DatabaseArray Insert(int index, byte[] value)
        {
            insert(index, new DatabaseValue.ByteArrayValue(value));
            return this;
        }

        /// <summary>
        /// Inserts a value at the given index, and moves all subsequent values up one space ("pushing down" the current element at the index).
        /// </summary>
        /// <param name="index">The index of the according value.</param>
        /// <param name="value">The value to insert at the index.</param>
        /// <returns>The object itself</returns>
        public DatabaseArray Insert(int index, DateTime value)
        {
            insert(index, new DatabaseValue.DateTimeValue(value));
            return this;
        }

        /// <summary>
        /// Inserts a value at the given index, and moves all subsequent values up one space ("pushing down" the current element at the index).
        /// </summary>
        /// <param name="index">The index of the according value.</param>
        /// <param name="value">The value to insert at the index.</param>
        /// <returns>The object itself</returns>
        public DatabaseArray Insert(int index, DatabaseObject value)
        {
            insert(index, new DatabaseValue.ObjectValue(value));
            return this;
        }

        /// <summary>
        /// Inserts a value at the given index, and moves all subsequent values up one space ("pushing down" the current element at the index).
        /// </summary>
        /// <param name="index">The index of the according value.</param>
        /// <param name="value">The value to insert at the index.</param>
        /// <returns>The object itself</returns>
        public DatabaseArray Insert(int index, DatabaseArray value)
        {
            insert(index, new DatabaseValue.ArrayValue(value));
            return this;
        }

        /// <summary>
        /// Adds a value at the first free index (the value of Count).
        /// </summary>
        /// <param name="value">The value to add</param>
        /// <returns>The object itself</returns>
        public DatabaseArray Add(string value)
        {
            // Appends at Count, not at the first hole, and raises Count by one.
            add(new DatabaseValue.StringValue(value));
            return this;
        }

        /// <summary>
        /// Adds a value at the first free index (the value of Count).
        /// </summary>
        /// <param name="value">The value to add</param>
        /// <returns>The object itself</returns>
        public DatabaseArray Add(int value)
        {
            add(new DatabaseValue.IntValue(value));
            return this;
        }

        /// <summary>
        /// Adds a value at the first free index (the value of Count).
        /// </summary>
        /// <param name="value">The value to add</param>
        /// <returns>The object itself</returns>
        public DatabaseArray Add(uint value)
        {
            add(new DatabaseValue.UIntValue(value));
            return this;
        }

        /// <summary>
        /// Adds a value at the first free index (the value of Count).
        /// </summary>
        /// <param name="value">The value to add</param>
        /// <returns>The object itself</returns>
        public DatabaseArray Add(long value)
        {
            add(new DatabaseValue.LongValue(value));
            return this;
        }

        /// <summary>
        /// Adds a value at the first free index (the value of Count).
        /// </summary>
        /// <param name="value">The value to add</param>
        /// <returns>The object itself</returns>
        public DatabaseArray Add(bool value)
        {
            add(new DatabaseValue.BoolValue(value));
            return this;
        }

        /// <summary>
        /// Adds a value at the first free index (the value of Count).
        /// </summary>
        /// <param name="value">The value to add</param>
        /// <returns>The object itself</returns>
        public DatabaseArray Add(float value)
        {
            add(new DatabaseValue.FloatValue(value));
            return this;
        }

        /// <summary>
        /// Adds a value at the first free index (the value of Count).
        /// </summary>
        /// <param name="value">The value to add</param>
        /// <returns>The object itself</returns>
        public DatabaseArray Add(double value)
        {
            add(new DatabaseValue.DoubleValue(value));
            return this;
        }

        /// <summary>
        /// Adds a value at the first free index (the value of Count).
        /// </summary>
        /// <param name="value">The value to add</param>
        /// <returns>The object itself</returns>
        public DatabaseArray Add(byte[] value)
        {
            add(new DatabaseValue.ByteArrayValue(value));
            return this;
        }

        /// <summary>
        /// Adds a value at the first free index (the value of Count).
        /// </summary>
        /// <param name="value">The value to add</param>
        /// <returns>The object itself</returns>
        public DatabaseArray Add(DateTime value)
        {
            add(new DatabaseValue.DateTimeValue(value));
            return this;
        }

        /// <summary>
        /// Adds a value at the first free index (the value of Count).
        /// </summary>
        /// <param name="value">The value to add</param>
        /// <returns>The object itself</returns>
        public DatabaseArray Add(DatabaseObject value)
        {
            add(new DatabaseValue.ObjectValue(value));
            return this;
        }

        /// <summary>
        /// Adds a value at the first free index (the value of Count).
        /// </summary>
        /// <param name="value">The value to add</param>
        /// <returns>The object itself</returns>
        public DatabaseArray Add(DatabaseArray value)
        {
            add(new DatabaseValue.ArrayValue(value));
            return this;
        }

        #region Property expressions

        /// <summary>
        /// Remove an entire property path of values from the container.
        /// </summary>
        /// <param name="propertyExpression">The expressions that describes the values to remove.</param>
        /// <returns>The object itself</returns>
        public DatabaseArray Remove(string propertyExpression)
        {
            // The path is resolved by the store. This does not go through RemoveAt, so no values
            // are shifted and count is not adjusted.
            Core.PerformDeepAction(propertyExpression, _DeepAction.Remove, null);
            return this;
        }

        /// <summary>
        /// Test if the property path has any values.
        /// </summary>
        /// <param name="propertyExpression">The expression that describes the values to get.</param>
        /// <returns>True if the property path exists, else false</returns>
        public bool Contains(string propertyExpression)
        {
            // A path counts as present when the lookup returns a non-null column.
            return Core.PerformDeepAction(propertyExpression, _DeepAction.Get, null) != null;
        }

        /// <summary>
        /// Get the value (if any) corresponding to the property path.
        /// </summary>
        /// <param name="propertyExpression">The expression that describes the values to get.</param>
        /// <param name="value">The value found, or null if the property path doesn't exist.</param>
        /// <returns>Returns true if the property path exists, else false</returns>
        public bool TryGetValue(string propertyExpression, out object value)
        {
            // Uses the same Get action as Contains, so "found" means the same thing in both.
            var temp = Core.PerformDeepAction(propertyExpression, _DeepAction.Get, null);
            if (temp != null)
            {
                value = temp.GetAsObject();
                return true;
            }

            // An out parameter must be assigned on every path, so a missing path leaves value as
            // null.
            value = null;
            return false;
        }

        /// <summary>
        /// Returns value from database with the property expression.
        /// </summary>
        /// <param name="propertyExpression">The propery expression.</param>
        /// <returns>The value, or null if none are found</returns>
        public object GetValue(string propertyExpression)
        {
            // Passing false makes a missing path give null rather than throw.
            var temp = Core.DeepGet(propertyExpression, false);
            return temp == null ? null : temp.GetAsObject();
        }

        /// <summary>
        /// Returns string from database with the property expression.
        /// If there is no value where the propery expression points to, an exception will be thrown.
        /// </summary>
        /// <param name="propertyExpression">The propery expression.</param>
        /// <returns>The string</returns>
        public string GetString(string propertyExpression)
        {
            // Passing true makes DeepGet responsible for reporting a missing path.
            return Core.DeepGet(propertyExpression, true).GetString();
        }

        /// <summary>
        /// Returns string from database with the property expression, or defaultValue if there is no value with the property expression.
        /// </summary>
        /// <param name="propertyExpression">The propery expression.</param>
        /// <param name="defaultValue">The value that will be returned if the propery expression is missing.</param>
        /// <returns>The string</returns>
        public string GetString(string propertyExpression, string defaultValue)
        {
            var temp = Core.DeepGet(propertyExpression, false);
            return temp == null ? defaultValue : temp.GetString();
        }

        /// <summary>
        /// Returns int from database with the property expression.
        /// If there is no value where the propery expression points to, an exception will be thrown.
        /// </summary>
        /// <param name="propertyExpression">The propery expression.</param>
        /// <returns>The int</returns>
        public int GetInt(string propertyExpression)
        {
            return Core.DeepGet(propertyExpression, true).GetInt();
        }

        /// <summary>
        /// Returns int from database with the property expression, or defaultValue if there is no value with the property expression.
        /// </summary>
        /// <param name="propertyExpression">The propery expression.</param>
        /// <param name="defaultValue">The value that will be returned if the propery expression is missing.</param>
        /// <returns>The int</returns>
        public int GetInt(string propertyExpression, int defaultValue)
        {
            var temp = Core.DeepGet(propertyExpression, false);
            return temp == null ? defaultValue : temp.GetInt();
        }

        /// <summary>
        /// Returns uint from database with the property expression.
        /// If there is no value where the propery expression points to, an exception will be thrown.
        /// </summary>
        /// <param name="propertyExpression">The propery expression.</param>
        /// <returns>The uint</returns>
        public uint GetUInt(string propertyExpression)
        {
            return Core.DeepGet(propertyExpression, true).GetUInt();
        }

        /// <summary>
        /// Returns uint from database with the property expression, or defaultValue if there is no value with the property expression.
        /// </summary>
        /// <param name="propertyExpression">The propery expression.</param>
        /// <param name="defaultValue">The value that will be returned if the propery expression is missing.</param>
        /// <returns>The uint</returns>
        public uint GetUInt(string propertyExpression, uint defaultValue)
        {
            var temp = Core.DeepGet(propertyExpression, false);
            return temp == null ? defaultValue : temp.GetUInt();
        }

        /// <summary>
        /// Returns long from database with the property expression.
        /// If there is no value where the propery expression points to, an exception will be thrown.
        /// </summary>
        /// <param name="propertyExpression">The propery expression.</param>
        /// <returns>The long</returns>
        public long GetLong(string propertyExpression)
        {
            return Core.DeepGet(propertyExpression, true).GetLong();
        }

        /// <summary>
        /// Returns long from database with the property expression, or defaultValue if there is no value with the property expression.
        /// </summary>
        /// <param name="propertyExpression">The propery expression.</param>
        /// <param name="defaultValue">The value that will be returned if the propery expression is missing.</param>
        /// <returns>The long</returns>
        public long GetLong(string propertyExpression, long defaultValue)
        {
            var temp = Core.DeepGet(propertyExpression, false);
            return temp == null ? defaultValue : temp.GetLong();
        }

        /// <summary>
        /// Returns bool from database with the property expression.
        /// If there is no value where the propery expression points to, an exception will be thrown.
        /// </summary>
        /// <param name="propertyExpression">The propery expression.</param>
        /// <returns>The bool</returns>
        public bool GetBool(string propertyExpression)
        {
            return Core.DeepGet(propertyExpression, true).GetBool();
        }

        /// <summary>
        /// Returns bool from database with the property expression, or defaultValue if there is no value with the property expression.
        /// </summary>
        /// <param name="propertyExpression">The propery expression.</param>
        /// <param name="defaultValue">The value that will be returned if the propery expression is missing.</param>
        /// <returns>The bool</returns>
        public bool GetBool(string propertyExpression, bool defaultValue)
        {
            var temp = Core.DeepGet(propertyExpression, false);
            return temp == null ? defaultValue : temp.GetBool();
        }

        /// <summary>
        /// Returns float from database with the property expression.
        /// If there is no value where the propery expression points to, an exception will be thrown.
        /// </summary>
        /// <param name="propertyExpression">The propery expression.</param>
        /// <returns>The float</returns>
        public float GetFloat(string propertyExpression)
        {
            return Core.DeepGet(propertyExpression, true).GetFloat();
        }

        /// <summary>
        /// Returns float from database with the property expression, or defaultValue if there is no value with the property expression.
        /// </summary>
        /// <param name="propertyExpression">The propery expression.</param>
        /// <param name="defaultValue">The value that will be returned if the propery expression is missing.</param>
        /// <returns>The float</returns>
        public float GetFloat(string propertyExpression, float defaultValue)
        {
            var temp = Core.DeepGet(propertyExpression, false);
            return temp == null ? defaultValue : temp.GetFloat();
        }

        /// <summary>
        /// Returns double from database with the property expression.
        /// If there is no value where the propery expression points to, an exception will be thrown.
        /// </summary>
        /// <param name="propertyExpression">The propery expression.</param>
        /// <returns>The double</returns>
        public double GetDouble(string propertyExpression)
        {
            return Core.DeepGet(propertyExpression, true).GetDouble();
        }

        /// <summary>
        /// Returns double from database with the property expression, or defaultValue if there is no value with the property expression.
        /// </summary>
        /// <param name="propertyExpression">The propery expression.</param>
        /// <param name="defaultValue">The value that will be returned if the propery expression is missing.</param>
        /// <returns>The double</returns>
        public double GetDouble(string propertyExpression, double defaultValue)
        {
            var temp = Core.DeepGet(propertyExpression, false);
            return temp == null ? defaultValue : temp.GetDouble();
        }

        /// <summary>
        /// Returns byte[] from database with the property expression.
        /// </summary>
        /// <param name="propertyExpression">The propery expression.</param>
        /// <returns>The byte[]</returns>
        public byte[] GetBytes(string propertyExpression)
        {
            // Returns null for a missing path instead of throwing, like GetObject and GetArray.
            var temp = Core.DeepGet(propertyExpression, false);
            return temp == null ? null : temp.GetBytes();
        }

        /// <summary>
        /// Returns byte[] from database with the property expression, or defaultValue if there is no value with the property expression.
        /// </summary>
        /// <param name="propertyExpression">The propery expression.</param>
        /// <param name="defaultValue">The value that will be returned if the propery expression is missing.</param>
        /// <returns>The byte[]</returns>
        public byte[] GetBytes(string propertyExpression, byte[] defaultValue)
        {
            var temp = Core.DeepGet(propertyExpression, false);
            return temp == null ? defaultValue : temp.GetBytes();
        }

        /// <summary>
        /// Returns DateTime from database with the property expression.
        /// If there is no value where the propery expression points to, an exception will be thrown.
        /// </summary>
        /// <param name="propertyExpression">The propery expression.</param>
        /// <returns>The DateTime</returns>
        public DateTime GetDateTime(string propertyExpression)
        {
            return Core.DeepGet(propertyExpression, true).GetDateTime();
        }

        /// <summary>
        /// Returns DateTime from database with the property expression, or defaultValue if there is no value with the property expression.
        /// </summary>
        /// <param name="propertyExpression">The propery expression.</param>
        /// <param name="defaultValue">The value that will be returned if the propery expression is missing.</param>
        /// <returns>The DateTime</returns>
        public DateTime GetDateTime(string propertyExpression, DateTime defaultValue)
        {
            var temp = Core.DeepGet(propertyExpression, false);
            return temp == null ? defaultValue : temp.GetDateTime();
        }

        /// <summary>
        /// Returns DatabaseObject from database with the property expression.
        /// </summary>
        /// <param name="propertyExpression">The propery expression.</param>
        /// <returns>The DatabaseObject</returns>
        public DatabaseObject GetObject(string propertyExpression)
        {
            var temp = Core.DeepGet(propertyExpression, false);
            return temp == null ? null : temp.GetObject();
        }

        /// <summary>
        /// Returns DatabaseArray from database with the property expression.
        /// </summary>
        /// <param name="propertyExpression">The propery expression.</param>
        /// <returns>The DatabaseArray</returns>
        public DatabaseArray GetArray(string propertyExpression)
        {
            var temp = Core.DeepGet(propertyExpression, false);
            return temp == null ? null : temp.GetArray();
        }

        /// <summary>
        /// Sets the propery expression to point at a value. If there are any values at that path, they will be overwritten.
        /// </summary>
        /// <param name="propertyExpression">The propery expression.</param>
        /// <param name="value">The value to set.</param>
        /// <returns>The object itself</returns>
        public DatabaseArray Set(string propertyExpression, string value)
        {
            // Writes through DeepSet on the store directly. Unlike the index-based set, this does
            // not update count, so Count and Add do not see an index created this way.
            Core.DeepSet(propertyExpression, new DatabaseValue.StringValue(value));
            return this;
        }

        /// <summary>
        /// Sets the propery expression to point at a value. If there are any values at that path, they will be overwritten.
        /// </summary>
        /// <param name="propertyExpression">The propery expression.</param>
        /// <param name="value">The value to set.</param>
        /// <returns>The object itself</returns>
        public DatabaseArray Set(string propertyExpression, int value)
        {
            Core.DeepSet(propertyExpression, new DatabaseValue.IntValue(value));
            return this;
        }

        /// <summary>
        /// Sets the propery expression to point at a value. If there are any values at that path, they will be overwritten.
        /// </summary>
        /// <param name="propertyExpression">The propery expression.</param>
        /// <param name="value">The value to set.</param>
        /// <returns>The object itself</returns>
        public DatabaseArray Set(string propertyExpression, uint value)
        {
            Core.DeepSet(propertyExpression, new DatabaseValue.UIntValue(value));
            return this;
        }

        /// <summary>
        /// Sets the propery expression to point at a value. If there are any values at that path, they will be overwritten.
        /// </summary>
        /// <param name="propertyExpression">The propery expression.</param>
        /// <param name="value">The value to set.</param>
        /// <returns>The object itself</returns>
        public DatabaseArray Set(string propertyExpression, long value)
        {
            Core.DeepSet(propertyExpression, new DatabaseValue.LongValue(value));
            return this;
        }

        /// <summary>
        /// Sets the propery expression to point at a value. If there are any values at that path, they will be overwritten.
        /// </summary>
        /// <param name="propertyExpression">The propery expression.</param>
        /// <param name="value">The value to set.</param>
        /// <returns>The object itself</returns>
        public DatabaseArray Set(string propertyExpression, bool value)
        {
            Core.DeepSet(propertyExpression, new DatabaseValue.BoolValue(value));
            return this;
        }

        /// <summary>
        /// Sets the propery expression to point at a value. If there are any values at that path, they will be overwritten.
        /// </summary>
        /// <param name="propertyExpression">The propery expression.</param>
        /// <param name="value">The value to set.</param>
        /// <returns>The object itself</returns>
        public DatabaseArray Set(string propertyExpression, float value)
        {
            Core.DeepSet(propertyExpression, new DatabaseValue.FloatValue(value));
            return this;
        }

        /// <summary>
        /// Sets the propery expression to point at a value. If there are any values at that path, they will be overwritten.
        /// </summary>
        /// <param name="propertyExpression">The propery expression.</param>
        /// <param name="value">The value to set.</param>
        /// <returns>The object itself</returns>
        public DatabaseArray Set(string propertyExpression, double value)
        {
            Core.DeepSet(propertyExpression, new DatabaseValue.DoubleValue(value));
            return this;
        }

        /// <summary>
        /// Sets the propery expression to point at a value. If there are any values at that path, they will be overwritten.
        /// </summary>
        /// <param name="propertyExpression">The propery expression.</param>
        /// <param name="value">The value to set.</param>
        /// <returns>The object itself</returns>
        public DatabaseArray Set(string propertyExpression, byte[] value)
        {
            Core.DeepSet(propertyExpression, new DatabaseValue.ByteArrayValue(value));
            return this;
        }

        /// <summary>
        /// Sets the propery expression to point at a value. If there are any values at that path, they will be overwritten.
        /// </summary>
        /// <param name="propertyExpression">The propery expression.</param>
        /// <param name="value">The value to set.</param>
        /// <returns>The object itself</returns>
        public DatabaseArray Set(string propertyExpression, DateTime value)
        {
            Core.DeepSet(propertyExpression, new DatabaseValue.DateTimeValue(value));
            return this;
        }

        /// <summary>
        /// Sets the propery expression to point at a value. If there are any values at that path, they will be overwritten.
        /// </summary>
        /// <param name="propertyExpression">The propery expression.</param>
        /// <param name="value">The value to set.</param>
        /// <returns>The object itself</returns>
        public DatabaseArray Set(string propertyExpression, DatabaseObject value)
        {
            Core.DeepSet(propertyExpression, new DatabaseValue.ObjectValue(value));
            return this;
        }

        /// <summary>
        /// Sets the propery expression to point at a value. If there are any values at that path, they will be overwritten.
        /// </summary>
        /// <param name="propertyExpression">The propery expression.</param>
        /// <param name="value">The value to set.</param>
        /// <returns>The object itself</returns>
        public DatabaseArray Set(string propertyExpression, DatabaseArray value)
        {
            Core.DeepSet(propertyExpression, new DatabaseValue.ArrayValue(value));
            return this;
        }
		#endregion
	}
}

namespace PlayerIOClient.Internal
{
    /// <summary>
    /// Internal subclass that exposes the protected constructor, so internal code can wrap an
    /// existing store.
    /// </summary>
    internal class CoreDatabaseArray : DatabaseArray
    {
        public CoreDatabaseArray(_DBBase<int> core) : base(core)
        {
        }
    }
}
