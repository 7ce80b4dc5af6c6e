/// <summary>
/// An inner node of a binary cluster tree, created by merging the two clusters joined by an Edge.
/// Construction re-points the children's other edges to this node, removes edges that now link the
/// same pair twice, reports them through the callbacks and clears the children's edge lists.
/// RecalculateMetrics derives the node's length and limit from its active children. Detach and the
/// matching reactivation walk up through parents as children switch off and on.
/// </summary>
internal sealed class PartChainNode : Cluster {
    UnityEngine.Bounds bounds;
    BoundsBox boundsBox;
    double volume;
    float accumulatedLength;
    double limit;
    bool isActive;
    Cluster parent;
    System.Collections.Generic.List<Edge> members;
    Cluster leftNode;
    Cluster rightNode;

    /// <summary>
    /// b is called for each edge kept by this node, c for each edge taken over from a child.
    /// </summary>
    public PartChainNode(Edge a, System.Action<Edge> b, System.Action<Edge> c) {
        Initialize(a, b, c);
    }

    public float GetAccumulatedLength() {
        return accumulatedLength;
    }

    void SetAccumulatedLength(float value) {
        accumulatedLength = value;
    }

    public double GetLimit() {
        return limit;
    }

    void SetLimit(double value) {
        limit = value;
    }

    public UnityEngine.Bounds GetBounds() {
        return bounds;
    }

    /// <summary>
    /// Always false for this node type.
    /// </summary>
    public bool __na1f0083c7705eabe7fa7adf5() {
        return false;
    }

    /// <summary>
    /// An inner node is never terminal; RecalculateMetrics gives an unbounded limit only when a
    /// child reports terminal.
    /// </summary>
    public bool IsTerminal() {
        return false;
    }

    public void SetActive(bool value) {
        isActive = value;
    }

    public bool IsActive() {
        return isActive;
    }

    public Cluster GetParent() {
        return parent;
    }

    public void SetParent(Cluster value) {
        parent = value;
    }

    public System.Collections.Generic.List<Edge> GetMembers() {
        return members;
    }

    void SetMembers(System.Collections.Generic.List<Edge> value) {
        members = value;
    }

    public Cluster GetLeftNode() {
        return leftNode;
    }

    void SetLeftNode(Cluster value) {
        leftNode = value;
    }

    public Cluster GetRightNode() {
        return rightNode;
    }

    void SetRightNode(Cluster value) {
        rightNode = value;
    }

    public void RecalculateMetrics() {
        // At least one child must be active, or this throws.
        if (!GetLeftNode().IsActive() && !GetRightNode().IsActive()) {
            throw new System.Exception(ResourceStrings.DecodeString(-1506119455));
        }

        // Only active children count: an active left of 3 and an inactive right of 4 give 3.
        SetAccumulatedLength(0);
        if (GetLeftNode().IsActive()) {
            SetAccumulatedLength(GetAccumulatedLength() + GetLeftNode().GetAccumulatedLength());
        }

        if (GetRightNode().IsActive()) {
            SetAccumulatedLength(GetAccumulatedLength() + GetRightNode().GetAccumulatedLength());
        }

        if (GetLeftNode().IsTerminal() || GetRightNode().IsTerminal()) {
            // float.MaxValue serves as the limit when either child is terminal.
            SetLimit(3.4028234663852886e+38);
        } else {
            SetLimit(Edge.cxn(boundsBox, GetAccumulatedLength(), volume, GetLeftNode(), GetRightNode()) * 4);
        }
    }

    /// <summary>
    /// Skips the merging edge itself. For every other edge of the child, the end equal to the child
    /// is replaced with this node and the other end is kept, so the edge now links this node to its
    /// former neighbour.
    /// </summary>
    void CollectEdges(Edge skipped, System.Action<Edge> onMoved, Cluster child) {
        var childMembers = child.GetMembers();
        for (int e = 0; e < childMembers.Count; ++e) {
            var edge = childMembers[e];

            if (edge == skipped) continue;

            onMoved(edge);

            if (edge.cxh() == child) {
                edge.cxp(this, edge.cxj());
            } else {
                edge.cxp(this, edge.cxh());
            }
            AddMember(edge);
        }
    }

    /// <summary>
    /// Order matters: parents are set and edges collected before duplicates are removed, so onAdded
    /// reports each surviving edge once; the children's lists are cleared last, after they were
    /// read.
    /// </summary>
    void Initialize(Edge source, System.Action<Edge> onAdded, System.Action<Edge> onMoved) {
        SetActive(true);
        SetMembers(new System.Collections.Generic.List<Edge>());
        boundsBox = source.cxm();
        bounds = source.cxl();
        SetLimit(source.cxf());

        var left = source.cxh();
        var right = source.cxj();
        SetLeftNode(left);
        SetRightNode(right);
        SetAccumulatedLength(left.GetAccumulatedLength() + right.GetAccumulatedLength());
        // The volume is the product of the bounds sizes, for example 2 by 3 by 4 gives 24.
        volume = bounds.size.x * bounds.size.y * bounds.size.z;

        left.SetParent(this);
        right.SetParent(this);

        CollectEdges(source, onMoved, left);
        CollectEdges(source, onMoved, right);

        RemoveDuplicateEdges();

        for (int e = 0; e < GetMembers().Count; ++e) {
            onAdded(GetMembers()[e]);
        }

        left.ClearMembers();
        right.ClearMembers();
    }

    /// <summary>
    /// Compares every pair of members. Pairs with equal cxe values are kept. Two edges joining the
    /// same two clusters in either direction lose the later one, which is also removed from its cxj
    /// end's member list; this throws if it is not there.
    /// </summary>
    void RemoveDuplicateEdges() {
        for (int e = 0; e < GetMembers().Count; ++e) {
            var b = GetMembers()[e];
            for (int g = e + 1; g < GetMembers().Count; ++g) {
                var c = GetMembers()[g];
                if (b.cxe() == c.cxe()) continue;
                if (c.cxh() == b.cxh() && c.cxj() == b.cxj() ||
                    c.cxh() == b.cxj() && c.cxj() == b.cxh()) {
                    // RemoveAtSwap moves the last element into slot g; decrementing g makes the
                    // loop check that element too.
                    GameObjectUtils.RemoveAtSwap(GetMembers(), g--);

                    if (!c.cxj().GetMembers().Remove(c)) {
                        throw new System.Exception(ResourceStrings.DecodeString(-1506119518));
                    }
                }
            }
        }
    }

    void AddMember(Edge edge) {
        GetMembers().Add(edge);
    }

    public void ClearMembers() {
        SetMembers(null);
    }

    /// <summary>
    /// Marks child a inactive. Once both children are inactive, the request moves up so the parent
    /// deactivates this node. The topmost node reached is returned.
    /// </summary>
    public Cluster Detach(Cluster a) {
        if (GetLeftNode() == a) {
            GetLeftNode().SetActive(false);
        }
        if (GetRightNode() == a) {
            GetRightNode().SetActive(false);
        }

        if (!GetLeftNode().IsActive() && !GetRightNode().IsActive() && GetParent() != null) {
            return GetParent().Detach(this);
        }
        return this;
    }

    /// <summary>
    /// Reverses Detach: child a is reactivated, and while this node is itself inactive, the parent
    /// is asked to reactivate it, continuing upward.
    /// </summary>
    public Cluster __n5d92bea57dead45272c1aa81(Cluster a) {
        if (GetLeftNode() == a) {
            GetLeftNode().SetActive(true);
        }
        if (GetRightNode() == a) {
            GetRightNode().SetActive(true);
        }

        if (GetParent() != null && !IsActive()) {
            return GetParent().__n5d92bea57dead45272c1aa81(this);
        }
        return this;
    }
}
