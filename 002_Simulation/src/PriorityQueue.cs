/*
 * Keeps items in a binary min-heap stored in a flat list: the item at index i has children at 2i+1
 * and 2i+2 and is never greater than either by CompareTo. Enqueue appends and sifts up, and
 * Dequeue moves the last item to the root and sifts down, so both cost O(log n). Peek reads the
 * smallest item at index 0. Enumeration and ToString walk the list in storage order, not sorted
 * order, and IsConsistent rechecks the heap rule over every parent.
 */
using System;
using System.Collections.Generic;

public sealed class PriorityQueue<T> : System.Collections.IEnumerable, System.Collections.Generic.IEnumerable<T> where T : System.IComparable<T>
{
    private System.Collections.Generic.List<T> items;
    public PriorityQueue()
    {
        items = new System.Collections.Generic.List<T>();
    }

    System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
    {
        return this.GetEnumerator();
    }

    public System.Collections.Generic.IEnumerator<T> GetEnumerator()
    {
        return (System.Collections.Generic.IEnumerator<T>) items.GetEnumerator();
    }

    public void Enqueue(T item)
    {
        items.Add(item);
        // Sift up: the item swaps with its parent at (i-1)/2 only while strictly smaller, so it
        // never rises past an equal item. Example: adding 1 to [2,5,3] places it at index 3, swaps
        // it with 5 at index 1 and then with 2 at index 0, giving [1,2,3,5].
        var childIndex = items.Count - 1;
        while (childIndex > 0)
        {
            var parentIndex = (childIndex - 1) / 2;
            if (items[childIndex].CompareTo(items[parentIndex]) >= 0)
            {
                break;
            }
            var temp = items[childIndex];
            items[childIndex] = items[parentIndex];
            items[parentIndex] = temp;
            childIndex = parentIndex;
        }
    }

    public T Dequeue()
    {
        // Requires at least one item, since items[0] throws on an empty list. With one item the
        // root is overwritten by itself and removed, and the loop exits at once.
        int childIndex, lastIndex = items.Count - 1;
        T frontItem = items[0];
        items[0] = items[lastIndex];
        items.RemoveAt(lastIndex);
        lastIndex--;
        var parentIndex = 0;
        while (true)
        {
            childIndex = (parentIndex * 2) + 1;
            if (childIndex > lastIndex)
            {
                break;
            }
            // Picks the smaller child, preferring the left one on ties, then stops once the parent
            // is no greater than that child.
            var rightChild = childIndex + 1;
            if (rightChild <= lastIndex)
            {
                var rightItem = items[rightChild];
                if (rightItem.CompareTo(items[childIndex]) < 0)
                {
                    childIndex = rightChild;
                }
            }
            if (items[parentIndex].CompareTo(items[childIndex]) <= 0)
            {
                break;
            }
            var temp = items[parentIndex];
            items[parentIndex] = items[childIndex];
            items[childIndex] = temp;
            parentIndex = childIndex;
        }
        return frontItem;
    }

    public T Peek()
    {
        var frontItem = items[0];
        return frontItem;
    }

    public int Count()
    {
        return items.Count;
    }

    public override string ToString()
    {
        var result = string.Empty;
        for (var i = 0; i < items.Count; i++)
        {
            result += items[i].ToString() + ResourceStrings.DecodeString(-1506114569);
        }
        result += ResourceStrings.DecodeString(-1506136065) + items.Count;
        return result;
    }

    public bool IsConsistent()
    {
        if (items.Count == 0)
        {
            return true;
        }
        int lastIndex = items.Count - 1;
        for (var parentIndex = 0; parentIndex < items.Count; parentIndex++)
        {
            int leftChild = 2 * parentIndex + 1, rightChild = 2 * parentIndex + 2;
            if (leftChild <= lastIndex)
            {
                var parentItem = items[parentIndex];
                if (parentItem.CompareTo(items[leftChild]) > 0)
                {
                    return false;
                }
            }
            if (rightChild <= lastIndex)
            {
                if (items[parentIndex].CompareTo(items[rightChild]) > 0)
                {
                    return false;
                }
            }
        }
        return true;
    }
}
