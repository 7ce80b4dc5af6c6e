/*
 * Holds a character ch, a terminator flag and a list of child nodes, forming a tree of characters.
 * Equality and hash use only ch, so searching children with Contains or IndexOf matches on the
 * character alone and ignores the flag and the subtree.
 */
using System;
using System.Collections.Generic;

public class ProfanityNode
{
    public char ch;

    public bool terminator;

    public System.Collections.Generic.List<ProfanityNode> children;

    public ProfanityNode(char initChar)
    {
        ch = initChar;
        children = new System.Collections.Generic.List<ProfanityNode>();
    }

    public override int GetHashCode()
    {
        return ch;
    }

    public override bool Equals(object obj)
    {
        if (obj == null)
        {
            return false;
        }
        var other = obj as ProfanityNode;
        if (other == null)
        {
            return false;
        }
        if (other.ch != ch)
        {
            return false;
        }
        return true;
    }

    public bool Equals(ProfanityNode pn)
    {
        if (pn == null)
        {
            return false;
        }
        return ch.Equals(pn.ch);
    }
}
