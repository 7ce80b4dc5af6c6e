/*
 * Static helpers for Unity hierarchies and geometry. They search children by name or component,
 * collect components, and walk up parents to a Rigidbody or CubeInstance. They also trim a page
 * URL to its directory, give the vector from a point to a segment, remove list items by swapping,
 * and raycast through a layered mask scheme. Most searches recurse over transform children in
 * child order.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

#region class GameObjectUtils

static class GameObjectUtils
{
    public static void SetLayerRecursive(Transform self, int newLayer)
    {
        if (self == null) return;

        // GetComponentsInChildren with true includes the root itself and inactive descendants.
        foreach (var tf in self.GetComponentsInChildren<Transform>(true))
            tf.gameObject.layer = newLayer;
    }

    public static GameObject FindChild(GameObject gameObject, string name)
    {
        return FindChildRecursive(gameObject, name, false);
    }

    public static GameObject FindChildRecursive(GameObject gameObject, string name, bool mustBeActive)
    {
        // Direct children are checked first, so a matching direct child beats a deeper match.
        // mustBeActive tests activeSelf only, so a child that is active itself but under an
        // inactive parent still passes.
        foreach (Transform g in gameObject.transform)
        {
            if (g.name == name)
                if (!mustBeActive || g.gameObject.activeSelf)
                    return g.gameObject;
        }

        // Only then does the search recurse depth-first, returning the first match in child order.
        foreach (Transform g in gameObject.transform)
        {
            GameObject result = FindChildRecursive(g.gameObject, name, mustBeActive);
            if (result != null)
                return result;
        }

        return null;
    }

    public static T FindComponentInChildren<T>(GameObject gameObject) where T : Component
    {
        // The object itself is checked before its children, and the search is depth-first.
        var component = gameObject.GetComponent<T>();

        if (component != null)
            return component;

        foreach (Transform g in gameObject.transform)
        {
            component = FindComponentInChildren<T>(g.gameObject);
            if (component != null)
            {
                return component;
            }
        }

        return null;
    }

    public static T[] GetComponentsRecursive<T>(GameObject gameObject) where T : Component
    {
        List<T> result = new List<T>();
        _GetComponentsInChildren<T>(gameObject, ref result);
        return result.ToArray();
    }

    /// <summary>
    /// Each object's own components are added before its children's, so the array lists parents
    /// ahead of their descendants.
    /// </summary>
    static void _GetComponentsInChildren<T>(GameObject gameObject, ref List<T> list) where T : Component
    {
        foreach (var go in gameObject.GetComponents<T>())
            list.Add(go);

        foreach (Transform g in gameObject.transform)
        {
            _GetComponentsInChildren<T>(g.gameObject, ref list);
        }
    }

    public static string GetBaseUrl()
    {
        string absoluteUrl = Application.absoluteURL;

        Print.Log("Get Absolute Url: " + absoluteUrl);

        // The URL falls back to a fixed decoded URL when it contains a decoded marker, is empty,
        // or the app is not running as a web player.
        if (absoluteUrl.Contains(ResourceStrings.DecodeString(-1506095699)) || absoluteUrl == string.Empty || !Application.isWebPlayer)
            absoluteUrl = ResourceStrings.DecodeString(-1506095713);

        string link = TrimUrlToDirectory(absoluteUrl);

        Print.LogWarning("Get referer url and parsed : " + link);

        return link;
    }

    public static string TrimUrlToDirectory(string url)
    {
        Uri uri = new Uri(url);

        string link = uri.Scheme + "://" + uri.Authority + uri.AbsolutePath;

        int index = link.LastIndexOf('/') + 1;

        link = link.Remove(index, (link.Length - index));

        return link;
    }

    /// <summary>
    /// Returns the vector from the point to the nearest point on the segment, not a scalar
    /// distance. For start (0,0,0), end (10,0,0) and point (4,3,0): val = 40/100 = 0.4, the nearest
    /// point is (4,0,0), and the result is (0,-3,0).
    /// </summary>
    public static Vector3 DistanceToSegment(Vector3 start, Vector3 end, Vector3 point)
    {
        //minimum distance from a line to a point
        Vector3 subtraction = end - start;
        float sqrLen = Vector3.SqrMagnitude(subtraction);

        // A zero-length segment is treated as the single point start, which also avoids dividing
        // by zero below.
        if (sqrLen == 0)
            return start - point;

        float val = Vector3.Dot(point - start, subtraction) / sqrLen;

        // val outside 0..1 means the projection falls beyond an end, so that end is used instead.
        if (val < 0) return start - point;
        if (val > 1) return end - point;

        Vector3 res = start + val * subtraction;
        return res - point;
    }

    /// <summary>
    /// tf must be non-null; the loop climbs until a transform has no parent.
    /// </summary>
    public static GameObject FindRootObject(Transform tf)
    {
        while (tf.parent != null) tf = tf.parent;
        return tf.gameObject;
    }

    public static GameObject FindParentRigidbodyObject(Transform start)
    {
        // The search starts at the parent, so a Rigidbody on the starting object itself is
        // ignored.
        start = start.parent;
        while (start != null)
        {
            if (start.rigidbody != null)
                return start.gameObject;

            start = start.parent;
        }

        return null;
    }

    public static Rigidbody FindParentRigidbody(Transform start)
    {
        start = start.parent;
        while (start != null)
        {
            Rigidbody rb = start.rigidbody;
            if (rb != null)
                return rb;

            start = start.parent;
        }

        return null;
    }

    public static Transform FindCubeInstanceTransform(Transform collider)
    {
        CubeInstance cb = null;
        while (collider != null)
        {
            cb = collider.GetComponent<CubeInstance>();
            if (cb != null)
                return cb.transform;

            collider = collider.parent;
        }
        return null;
    }

    /// <summary>
    /// Unlike the Rigidbody searches, this checks the starting transform itself before its parents.
    /// </summary>
    public static CubeInstance FindCubeInstance(Transform collider)
    {
        CubeInstance cb = null;
        while (collider != null)
        {
            cb = collider.GetComponent<CubeInstance>();
            if (cb != null)
                return cb;

            collider = collider.parent;
        }
        return null;
    }

    public static void RemoveAtSwap<T>(this List<T> list, int index)
    {
        // Moves the last item into the removed slot, so removal is O(1) but order changes:
        // [a,b,c,d] with index 1 becomes [a,d,c]. The list must be non-empty and index in range.
        var lastIndex = list.Count - 1;

        list[index] = list[lastIndex];
        list.RemoveAt(lastIndex);
    }

    public static bool RaycastThroughCubes(Vector3 begin, Vector3 direction, float distance,
        GameStateService gameState, int playerLayer, int groundLayer, int laserlayer, out Vector3 outPoint, out Vector3 outNormal)
    {
        outPoint = begin;
        outNormal = direction;

        RaycastHit hit;
        // If this first ray against groundLayer misses, the method returns false, leaving outPoint
        // = begin and outNormal = direction.
        bool result = Physics.Raycast(begin, direction, out hit, distance, groundLayer);

        if (result)
        {
            outPoint = hit.point;
            outNormal = hit.normal;

            // Masks are tested by layer bit: a collider on layer 8 matches if bit 256 is set in
            // playerLayer.
            if (((1 << hit.collider.gameObject.layer) & playerLayer) != 0)
            {
                Byte3 tempPosition = Byte3.zero;
                int index;
                result = BeamHitResolver.mvb(hit.transform, hit.point, begin, direction, distance, gameState, null, ref tempPosition, out index);
            }

            // A rejected player hit falls back to a second ray against laserlayer, whose hit
            // replaces the outputs.
            if (!result)
            {
                result = Physics.Raycast(begin, direction, out hit, distance, laserlayer);
                if (result)
                {
                    outPoint = hit.point;
                    outNormal = hit.normal;
                }
            }
        }

        return result;
    }
}
#endregion
