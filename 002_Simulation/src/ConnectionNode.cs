/*
 * Graph node for a Cube. It keeps lists of children, connections and parents, plus the
 * ConnectionPoint used to reach each connected node. SetParent records the parent link on both
 * sides, so a node's parents list holds the nodes whose SetParent named it, and it sets depth to
 * the parent's depth plus one. The public visit, select and highlight flags are left for traversal
 * code to set and clear.
 */
using System.Collections.Generic;
using Svelto.DataStructures;

internal sealed class ConnectionNode
{
    Svelto.DataStructures.FasterList<ConnectionNode> children;

    Svelto.DataStructures.FasterList<ConnectionNode> connections;

    Svelto.DataStructures.FasterList<ConnectionNode> parents;

    /// <summary>
    /// Set only by SetBlock, so it stays null until a block is assigned. It is the list reference
    /// held in the block's data, not a copy.
    /// </summary>
    System.Collections.Generic.List<ConnectionPoint> connectionPoints;

    System.Collections.Generic.Dictionary<ConnectionNode, ConnectionPoint> connectionPointsByNode;

    ConnectionNode parent;

    public System.Boolean isVisited;

    public System.Boolean isSelected;

    public System.Boolean isHighlighted;

    Cube block;

    int depth;

    public ConnectionNode()
    {
        // Capacity comes from the face count, since a block has at most one neighbour per face.
        parents = new Svelto.DataStructures.FasterList<ConnectionNode>(ChunkSizeUtil.GetFaceCount());
        children = new Svelto.DataStructures.FasterList<ConnectionNode>(ChunkSizeUtil.GetFaceCount());
        connections = new Svelto.DataStructures.FasterList<ConnectionNode>(ChunkSizeUtil.GetFaceCount());
        connectionPointsByNode = new System.Collections.Generic.Dictionary<ConnectionNode, ConnectionPoint>();
    }

    public Cube GetBlock()
    {
        return block;
    }

    public void SetBlock(Cube cube)
    {
        block = cube;
        connectionPoints = block.GetData().connectionPoints;
    }

    public ConnectionNode GetParent()
    {
        return parent;
    }

    public void SetParent(ConnectionNode node)
    {
        // Leaves the old parent's list first, so re-parenting leaves no stale entry there.
        if (parent != null)
        {
            parent.RemoveParent(this);
        }
        parent = node;
        if (parent != null)
        {
            // Example: a parent at depth 2 puts this node at depth 3. Nodes already below it are
            // not updated; UpdateDepth recomputes from the parent later. Passing null leaves the
            // depth unchanged.
            SetDepth(parent.GetDepth() + 1);
            parent.AddParent(this);
        }
    }

    public int GetDepth()
    {
        return depth;
    }

    void SetDepth(int value)
    {
        depth = value;
    }

    public void AddConnection(ConnectionNode node, ConnectionPoint point)
    {
        // The same node can be added twice to both lists, while the point map simply keeps the
        // last point.
        children.Add(node);
        connections.Add(node);
        connectionPointsByNode[node] = point;
    }

    public void AddChild(ConnectionNode node)
    {
        children.Add(node);
    }

    public void RemoveChild(ConnectionNode node)
    {
        children.UnorderredRemove(node);
        parents.UnorderredRemove(node);
    }

    public void DisconnectAll()
    {
        // Runs backwards because RemoveChild shrinks children during the loop. For each neighbour
        // it strips this node from that neighbour's children, parents, connections and point map,
        // then drops the neighbour here.
        for (int i = this.children.Count - 1; i >= 0; i--)
        {
            this.children[i].RemoveChild(this);
            this.children[i].connections.UnorderredRemove(this);
            this.children[i].connectionPointsByNode.Remove(this);
            this.RemoveChild(this.children[i]);
        }
        this.connections.Clear();
        this.connectionPointsByNode.Clear();
    }
    
    public FasterList<ConnectionNode> GetChildren()
    {
        return children;
    }

    public FasterList<ConnectionNode> GetConnections()
    {
        return connections;
    }

    public FasterList<ConnectionNode> GetParents()
    {
        return parents;
    }

    public void UpdateDepth()
    {
        if (parent != null)
        {
            SetDepth(parent.GetDepth() + 1);
        }
    }

    public void AddParent(ConnectionNode node)
    {
        parents.Add(node);
    }

    public void RemoveParent(ConnectionNode node)
    {
        parents.UnorderredRemove(node);
    }

    public List<ConnectionPoint> GetConnectionPoints()
    {
        return connectionPoints;
    }

    public ConnectionPoint GetConnectionPoint(ConnectionNode node)
    {
        // Throws KeyNotFoundException for a node that never went through AddConnection, or whose
        // entry DisconnectAll removed.
        return connectionPointsByNode[node];
    }
}
