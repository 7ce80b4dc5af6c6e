/*
 * Plain holder for one frame's movement axes and its jump, fire and crouch flags; the empty
 * constructor leaves every field at zero or false.
 */
using UnityEngine;

internal sealed class ControlState
{
    public float moveX;
    public float moveY;
    public bool jump;
    public bool fire;
    public bool crouch;

    public ControlState(float moveX, float moveY, bool jump,
        bool fire, bool crouch)
    {
        this.moveX = moveX;
        this.moveY = moveY;
        this.jump = jump;
        this.fire = fire;
        this.crouch = crouch;
    }

    public ControlState()
    { }
}
