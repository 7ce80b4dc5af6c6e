/*
 * Serializable set of six flags, one per cube face, all off by default.
 */
using System;

[Serializable]
public class CubeFaces
{
    public bool up = false;
    public bool down = false;
    public bool left = false;
    public bool right = false;
    public bool back = false;
    public bool front = false;
}
