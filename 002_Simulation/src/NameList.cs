/*
 * Holds a list of names, created empty by the constructor.
 */
using System.Collections.Generic;

internal struct NameList
{
    public List<string> names;

    public NameList(uint capacity)
    {
        names = new List<string>();
    }
}
