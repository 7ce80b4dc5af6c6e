/*
 * Maps each pack key, read as an integer quantity by the view, to price text per currency; the
 * copy constructor shares the inner tables.
 */
using System.Collections.Generic;

public sealed class GalaxyCashEntryPointTable
{
    public Dictionary<string, Dictionary<string, string>> table;

    public GalaxyCashEntryPointTable()
    {
        table = new Dictionary<string, Dictionary<string, string>>();
    }

    public GalaxyCashEntryPointTable(GalaxyCashEntryPointTable copy)
    {
        table = new Dictionary<string, Dictionary<string, string>>(copy.table);
    }
}
