/*
 * Helpers for Photon property tables. They merge one table into another, filter to string keys,
 * drop null-valued entries and search an int array. The merges and the null strip change the
 * target in place. StripToStringKeys returns a new Hashtable and leaves the original as it is.
 */
using System.Collections;


namespace ExitGames.Client.Photon.LoadBalancing
{
    using System.Collections.Generic;


    public static class Extensions
    {
        /// <summary>Merges all keys from addHash into the target. Adds new keys and updates the values of existing keys in target.</summary>
        public static void Merge(this IDictionary target, IDictionary addHash)
        {
            // Nothing happens when addHash is null or equals target, since merging a table into
            // itself would change nothing.
            if (addHash == null || target.Equals(addHash)) 
            {
                return;
            }

            foreach (object key in addHash.Keys)
            {
                // Existing keys are overwritten by addHash, e.g. target {a:1} with addHash {a:2,
                // b:3} becomes {a:2, b:3}.
                target[key] = addHash[key];
            }
        }

        /// <summary>
        /// Same as Merge, but byte keys such as the ActorProperties codes are skipped.
        /// </summary>
        public static void MergeStringKeys(this IDictionary target, IDictionary addHash)
        {
            if (addHash == null || target.Equals(addHash))
            {
                return;
            }

            foreach (object key in addHash.Keys)
            {
                // only strings are merged
                if (key is string)
                {
                    target[key] = addHash[key];
                }
            }
        }

        /// <summary>Returns a new Hashtable that only contains the string-typed keys of the original.</summary>
        public static Hashtable StripToStringKeys(this IDictionary original)
        {
            // Byte and other non-string keys are left out, e.g. {"n":1, (byte)255:"x"} gives
            // {"n":1}.
            Hashtable onlyStringKeys = new Hashtable();

            foreach (object key in original.Keys)
            {
                // only string keys are copied
                if (key is string)
                {
                    onlyStringKeys[key] = original[key];
                }
            }

            return onlyStringKeys;
        }

        /// <summary>Removes all keys with null-values from the dictionary.</summary>
        public static void StripKeysWithNullValues(this IDictionary original)
        {
            // creating an array of keys guarantees we don't create issues by modifing the collection while looping it
            object[] keys = new object[original.Count];
            original.Keys.CopyTo(keys, 0);

            // stripping null-values
            for (int i = 0; i < keys.Length; i++)
            {
                object key = keys[i];
                // For example, {a:null, b:1} ends as {b:1}. A key whose value is null is removed
                // just like one whose value was never set.
                if (original[key] == null)
                {
                    original.Remove(key);   // if a (custom property) value is null, we remove that key-value!
                }
            }
        }
        
        /// <summary>Checks if the integer array contains a certain value.</summary>
        public static bool Contains(this int[] target, int nr)
        {
            // A null array counts as not containing the value instead of throwing. Otherwise the
            // search is a linear scan that stops at the first match.
            if (target == null)
            {
                return false;
            }

            for (int index = 0; index < target.Length; index++)
            {
                if (target[index] == nr)
                {
                    return true;
                }
            }

            return false;
        }
    }
}
