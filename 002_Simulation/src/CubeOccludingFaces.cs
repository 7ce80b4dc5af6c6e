/*
 * Six per-face flags, all true by default; Serializable so Unity saves them with their owner.
 */
using UnityEngine;
using System;

[Serializable]
public class CubeOccludingFaces 
{
    public bool up = true;
    public bool down = true;
    public bool left = true;
    public bool right = true;
    public bool back = true;
    public bool front = true;
}
