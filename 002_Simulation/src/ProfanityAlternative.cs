/*
 * Pairs a character key with an alternative character. Equality and hashing use only key, so two
 * instances with the same key but different alt values count as the same entry in hashed
 * collections and lookups.
 */
using System;

public class ProfanityAlternative
{
    public char key;

    public char alt;

    public ProfanityAlternative(char initKey, char initAlt)
    {
        key = initKey;
        alt = initAlt;
    }

    public override int GetHashCode()
    {
        return key;
    }

    public override bool Equals(object obj)
    {
        if (obj == null)
        {
            return false;
        }
        var other = obj as ProfanityAlternative;
        if (other == null)
        {
            return false;
        }
        if (other.key != key)
        {
            return false;
        }
        return true;
    }

    public bool Equals(ProfanityAlternative pa)
    {
        if (pa == null)
        {
            return false;
        }
        return key.Equals(pa.key);
    }
}
