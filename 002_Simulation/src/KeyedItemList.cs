/*
 * Keeps AnchorPoint entries in insertion order and also keyed by gridPosition, updating both
 * stores together so index and key lookups agree.
 */
using System.Collections.Generic;

internal sealed class KeyedItemList
{
    List<AnchorPoint>           m_mineTrackers = new List<AnchorPoint>();
    Dictionary<Byte3, AnchorPoint> m_trackPoints = new Dictionary<Byte3, AnchorPoint>();

    public void Add(AnchorPoint track)
    {
        m_mineTrackers.Add(track);
        // A repeated gridPosition makes Dictionary.Add throw.
        m_trackPoints.Add(track.gridPosition, track);
    }

    public void Remove(AnchorPoint track)
    {
        m_mineTrackers.Remove(track);
        m_trackPoints.Remove(track.gridPosition);
    }

    public void RemoveAt(int index)
    {
        // The key is read before the list removal, since the index no longer reaches the entry
        // afterwards.
        m_trackPoints.Remove(m_mineTrackers[index].gridPosition);
        m_mineTrackers.RemoveAt(index);
    }

    public int GetCount()
    {
        return m_mineTrackers.Count;
    }

    public IEnumerable<AnchorPoint> GetEnumerator2()
    {
        for (int i = 0; i < GetCount(); i++)
            yield return m_mineTrackers[i];
    }

    public AnchorPoint GetAt(int index)
    {
        return m_mineTrackers[index];
    }

    public AnchorPoint GetByKey(Byte3 index)
    {
        // Throws KeyNotFoundException for a position that was never added.
        return m_trackPoints[index];
    }
}
