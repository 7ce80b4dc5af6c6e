/*
 * Collects every cube reachable from a start node with a depth-first walk over node children,
 * using static buffers shared by all walks. isSelected marks the visited nodes, and it is reset on
 * each of them before the walk returns.
 */
using Svelto.DataStructures;
using System.Collections.Generic;

internal sealed class ConnectionGraphWalker
{
	public ConnectionNode root;

	public ClusterResult connection;

	private static FasterList<Cube> connectedCubes = new FasterList<Cube>();

	private static FasterList<ConnectionNode> visitedNodes = new FasterList<ConnectionNode>();

	private static Stack<ConnectionNode> pendingNodes = new Stack<ConnectionNode>();

	public static void Connect(ConnectionNode from, ConnectionNode to, ConnectionPoint point)
	{
		from.AddConnection(to, point);
	}

	public static void ConnectBoth(ConnectionNode first, ConnectionNode second)
	{
		first.RemoveChild(second);
		second.RemoveChild(first);
	}

	public FasterList<Cube> Walk()
	{
		return ConnectionGraphWalker.WalkFrom(this.root);
	}

	public static FasterList<Cube> WalkFrom(ConnectionNode start)
	{
		// The returned list is this shared buffer, which the next walk clears, so callers must
		// copy it first. Nodes must enter with isSelected false.
		connectedCubes.Clear();
		start.isSelected = true;
		pendingNodes.Push(start);
		visitedNodes.Add(start);
		while (pendingNodes.Count > 0)
		{
			ConnectionNode node = pendingNodes.Pop();
			connectedCubes.Add(node.GetBlock());
			FasterList<ConnectionNode> children = node.GetChildren();
			for (int i = children.Count - 1; i >= 0; i--)
			{
				ConnectionNode child = children[i];
				if (!child.isSelected)
				{
					child.isSelected = true;
					pendingNodes.Push(child);
					visitedNodes.Add(child);
				}
			}
		}
		for (int j = visitedNodes.Count - 1; j >= 0; j--)
		{
			visitedNodes[j].isSelected = false;
		}
		visitedNodes.Clear();
		return connectedCubes;
	}
}
