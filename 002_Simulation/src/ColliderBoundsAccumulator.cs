using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A single-node cluster whose bounds cover every solid, non-wheel, untagged collider. The
/// colliders it absorbs are destroyed.
/// </summary>
internal sealed class ColliderBoundsAccumulator : Cluster
{
  private Bounds _bounds;
  private bool _boundsInitialised;
  private bool _enabled;

  public ColliderBoundsAccumulator(Collider[] colliders)
  {
    this.IsActive = true;
    this.SetEnabled(false);
    this.PendingItems = new List<Edge>();
    this.HasSpecialTag = false;
    for (int index = 0; index < colliders.Length; ++index)
    {
      Collider collider = colliders[index];
      // Only this tag sets the flag, and a tagged collider still counts toward the bounds unless
      // the second tag excludes it.
      if (collider.CompareTag(ResourceStrings.DecodeString(-1506119608)))
        this.HasSpecialTag = true;
      if (!collider.isTrigger && !(collider is WheelCollider) && !collider.CompareTag(ResourceStrings.DecodeString(-1506119652)))
      {
        // Starts from the first qualifying collider so the empty default bounds at the origin
        // aren't included.
        if (!this._boundsInitialised)
        {
          this._boundsInitialised = true;
          this._bounds = new Bounds(collider.bounds.center, collider.bounds.size);
        }
        else
        {
          this._bounds.Encapsulate(collider.bounds);
        }
        // The bounds are copied before the collider is destroyed.
        UnityEngine.Object.Destroy(collider);
      }
    }
    // If no collider qualified, the bounds stay empty and the volume is 0.
    Vector3 size = this._bounds.size;
    this.Volume = size.x * size.y * size.z;
  }

  public float Volume { get; private set; }

  public double Mass
  {
    get
    {
      return 1.0;
    }
  }

  public Bounds Bounds
  {
    get
    {
      return this._bounds;
    }
  }

  public bool IsSolid
  {
    get
    {
      return true;
    }
  }

  public bool HasSpecialTag { get; private set; }

  public void SetEnabled(bool enabled)
  {
    this._enabled = enabled;
  }

  public bool IsEnabled()
  {
    return this._enabled;
  }

  public bool IsActive { get; set; }

  public List<Edge> PendingItems { get; private set; }

  public Cluster Next
  {
    get
    {
      return null;
    }
  }

  public Cluster Previous
  {
    get
    {
      return null;
    }
  }

  public Cluster Parent { get; set; }

  public void AddItem(Edge item)
  {
    this.PendingItems.Add(item);
  }

  public void ClearPendingItems()
  {
    // Sets the list to null, so any later AddItem throws.
    this.PendingItems = null;
  }

  public Cluster ResolveParent(Cluster cluster)
  {
    return this.Parent;
  }

  public Cluster GetRoot(Cluster cluster)
  {
    return this.Parent;
  }

  public void OnComplete()
  {
  }
}
