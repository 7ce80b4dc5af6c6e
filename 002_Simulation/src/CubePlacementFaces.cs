/*
 * Six boolean flags, one per cube side, each true unless a caller sets it false; unlike
 * CubeOccludingFaces, this class is not marked Serializable.
 */
using UnityEngine;


/// <summary>
/// Defines the placement faces for a cube
/// </summary>
public class CubePlacementFaces 
{
    public bool up = true;
    public bool down = true;
    public bool left = true;
    public bool right = true;
    public bool back = true;
    public bool front = true;

}
