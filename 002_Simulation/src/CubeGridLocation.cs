/*
 * Component that stores a cube's grid position as a Byte3 value.
 */
using UnityEngine;

public sealed class CubeGridLocation : MonoBehaviour 
{
    public Byte3 gridLocation;
}
