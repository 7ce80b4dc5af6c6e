using System;
using System.Collections.Generic;
using Xunit;

public class RedBlackTreeTests
{
    [Fact]
    public void TreeHandsOutKeysInOrderThroughAddsAndRemoves()
    {
        var tree = new LeftLeaningKeyedRedBlackTree<int>();
        var random = new Random(7);
        var expected = new SortedSet<int>();
        for (int i = 0; i < 500; i++)
        {
            int key = random.Next(200);
            tree.Add(key);
            expected.Add(key);
        }
        Assert.Equal(expected.Count, tree.Count);
        for (int key = 0; key < 200; key += 3)
            Assert.Equal(expected.Remove(key), tree.Remove(key));
        Assert.False(tree.Remove(-1));

        var drained = new List<int>();
        while (tree.Count > 0)
        {
            drained.Add(tree.MinimumKey);
            Assert.True(tree.Remove(tree.MinimumKey));
        }
        Assert.Equal(expected, drained);
    }
}
