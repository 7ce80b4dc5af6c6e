/*
 * Plain settable properties that satisfy IMachineControl; every value stays at its default (0 or
 * false) until other code assigns it, so a machine can be driven without device input.
 */
using Fabric;
using UnityEngine;

public sealed class AIInputWrapper : MonoBehaviour, IMachineControl
{
    public float horizontalAxis { get; set; }

    public float forwardAxis { get; set; }

    public bool moveUpwards { get; set; }

    public bool moveDown { get; set; }

    public float mouseX { get; set; }

    public float mouseY { get; set; }

    public float fire1 { get; set; }

    public float fire2 { get; set; }

    public bool pulseAR { get; set; }

    public bool toggleLight { get; set; }
}
