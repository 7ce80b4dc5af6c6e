// Stand-in for Svelto.DataStructures: FasterList is a List, plus the unordered removal the code calls.
using System.Collections.Generic;

namespace Svelto.DataStructures
{
    public class FasterList<T> : List<T>
    {
        public FasterList() { }

        public FasterList(int capacity) : base(capacity) { }

        public FasterList(IEnumerable<T> collection) : base(collection) { }

        /// <summary>Removes the item by moving the last item into its place; false when absent.</summary>
        public bool UnorderredRemove(T item)
        {
            int index = IndexOf(item);
            if (index < 0)
                return false;
            this[index] = this[Count - 1];
            RemoveAt(Count - 1);
            return true;
        }
    }
}
