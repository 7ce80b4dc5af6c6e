// Stand-in for Svelto.DataStructures: FasterList is a List with the same members.
using System.Collections.Generic;

namespace Svelto.DataStructures
{
    public class FasterList<T> : List<T>
    {
        public FasterList() { }

        public FasterList(int capacity) : base(capacity) { }

        public FasterList(IEnumerable<T> collection) : base(collection) { }
    }
}
