using System.Collections.Generic;

/// <summary>
/// A sorted set of keys kept in a left-leaning red-black tree, so adding, removing and finding the
/// least key take logarithmic time. Keys are ordered by their default comparer; adding a key that is
/// already held changes nothing. CollisionGraph names it without a namespace, so it lives beside it.
/// </summary>
public sealed class LeftLeaningKeyedRedBlackTree<TKey>
{
    sealed class Node
    {
        public TKey Key;
        public Node Left;
        public Node Right;
        public bool IsRed = true;
    }

    readonly IComparer<TKey> comparer = Comparer<TKey>.Default;
    Node root;

    public int Count { get; private set; }

    /// <summary>The least key; the tree must not be empty.</summary>
    public TKey MinimumKey
    {
        get
        {
            Node node = root;
            while (node.Left != null)
                node = node.Left;
            return node.Key;
        }
    }

    public void Add(TKey key)
    {
        root = Add(root, key);
        root.IsRed = false;
    }

    /// <summary>Removes the key; false when it was not held.</summary>
    public bool Remove(TKey key)
    {
        if (!Contains(key))
            return false;
        if (!IsRed(root.Left) && !IsRed(root.Right))
            root.IsRed = true;
        root = Remove(root, key);
        if (root != null)
            root.IsRed = false;
        Count--;
        return true;
    }

    bool Contains(TKey key)
    {
        Node node = root;
        while (node != null)
        {
            int order = comparer.Compare(key, node.Key);
            if (order == 0)
                return true;
            node = order < 0 ? node.Left : node.Right;
        }
        return false;
    }

    Node Add(Node node, TKey key)
    {
        if (node == null)
        {
            Count++;
            return new Node { Key = key };
        }
        int order = comparer.Compare(key, node.Key);
        if (order < 0)
            node.Left = Add(node.Left, key);
        else if (order > 0)
            node.Right = Add(node.Right, key);
        return Balance(node);
    }

    Node Remove(Node node, TKey key)
    {
        if (comparer.Compare(key, node.Key) < 0)
        {
            if (!IsRed(node.Left) && !IsRed(node.Left.Left))
                node = MoveRedLeft(node);
            node.Left = Remove(node.Left, key);
        }
        else
        {
            if (IsRed(node.Left))
                node = RotateRight(node);
            if (comparer.Compare(key, node.Key) == 0 && node.Right == null)
                return null;
            if (!IsRed(node.Right) && !IsRed(node.Right.Left))
                node = MoveRedRight(node);
            if (comparer.Compare(key, node.Key) == 0)
            {
                Node least = node.Right;
                while (least.Left != null)
                    least = least.Left;
                node.Key = least.Key;
                node.Right = RemoveMinimum(node.Right);
            }
            else
                node.Right = Remove(node.Right, key);
        }
        return Balance(node);
    }

    Node RemoveMinimum(Node node)
    {
        if (node.Left == null)
            return null;
        if (!IsRed(node.Left) && !IsRed(node.Left.Left))
            node = MoveRedLeft(node);
        node.Left = RemoveMinimum(node.Left);
        return Balance(node);
    }

    static bool IsRed(Node node) => node != null && node.IsRed;

    static Node RotateLeft(Node node)
    {
        Node right = node.Right;
        node.Right = right.Left;
        right.Left = node;
        right.IsRed = node.IsRed;
        node.IsRed = true;
        return right;
    }

    static Node RotateRight(Node node)
    {
        Node left = node.Left;
        node.Left = left.Right;
        left.Right = node;
        left.IsRed = node.IsRed;
        node.IsRed = true;
        return left;
    }

    static void FlipColors(Node node)
    {
        node.IsRed = !node.IsRed;
        node.Left.IsRed = !node.Left.IsRed;
        node.Right.IsRed = !node.Right.IsRed;
    }

    static Node MoveRedLeft(Node node)
    {
        FlipColors(node);
        if (IsRed(node.Right.Left))
        {
            node.Right = RotateRight(node.Right);
            node = RotateLeft(node);
            FlipColors(node);
        }
        return node;
    }

    static Node MoveRedRight(Node node)
    {
        FlipColors(node);
        if (IsRed(node.Left.Left))
        {
            node = RotateRight(node);
            FlipColors(node);
        }
        return node;
    }

    static Node Balance(Node node)
    {
        if (IsRed(node.Right) && !IsRed(node.Left))
            node = RotateLeft(node);
        if (IsRed(node.Left) && IsRed(node.Left.Left))
            node = RotateRight(node);
        if (IsRed(node.Left) && IsRed(node.Right))
            FlipColors(node);
        return node;
    }
}
