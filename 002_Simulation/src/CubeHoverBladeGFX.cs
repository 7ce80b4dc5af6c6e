/*
 * Tilts and spins a hover blade's mesh and places a dust effect under it each frame, using the
 * CubeHoverBlade on the same object. The local machine drives these from the blade's composite
 * force and ground hit. A remote copy infers tilt from its recent movement, spin from its
 * rigidbody's velocities, and ground contact from its own raycast.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Controls the rotation of the hover blades based on their total forces
/// </summary>
public sealed class CubeHoverBladeGFX : MonoBehaviour, IDisableOffScreen, IRemoteMultiplayer
{
    CubeHoverBlade _hoverblade;

    public Transform spinBladeT;
    public float minSpinSpeed;
    public float spinSpeedMultiplier;
    public Vector3 spinAxis;
    public Transform orientationT;
    public float bladeMoveAmount;
    public float bladeMoveSpeed;
    public Transform dustT;
    public ParticleSystem[] particleSystems;
    Vector3 bladeMove;
    Vector3 position;
    bool disabled;
    bool _isRemotePlayer;

    public bool isRemotePlayer
    {
        set { _isRemotePlayer = value; }
    }

    void Start()
    {
        _hoverblade = GetComponent<CubeHoverBlade>();
    }

    void Update()
    {
        if (disabled)
            return;

        // Cached here because the remote tilt history and the dust distance both measure from the
        // thrust point.
        position = _hoverblade.thrustTransform.position;
        UpdateOrientations();
        UpdateRotation();
        UpdateDust();
    }

    void UpdateOrientations()
    {
        if (!_isRemotePlayer)
        {
            var dir = _hoverblade.GetCompositeForce().normalized * bladeMoveAmount;
            dir.y = 0;

            var diff = dir - bladeMove;
            // Each frame closes a fixed fraction of the remaining gap, so the tilt eases in and
            // depends on frame rate; for example, bladeMoveSpeed .1 closes 10% per frame.
            bladeMove += diff * bladeMoveSpeed;
            bladeMove.y = 0;

            var dest = orientationT.position + Vector3.down * .5f + bladeMove;
            orientationT.LookAt(dest);
        }
        else
        {
            bladeMove = Vector3.zero;

            if (oldPositions.Count > 0){
                for(int i =0; i < oldPositions.Count;i++){
                    // Averages the offsets from the current position back to up to four earlier
                    // positions, so the blade points back toward where it came from. On the first
                    // frame the list is empty and the blade points straight down.
                    bladeMove += -position + oldPositions[i];
                }
                bladeMove = bladeMove / oldPositions.Count;
            }


            oldPositions.Add(position);
            if (oldPositions.Count > 4)
                oldPositions.RemoveAt(0);

            var dest = orientationT.position + Vector3.down + bladeMove;
            orientationT.LookAt(dest);
        }
    }

    void UpdateRotation()
    {
        if (_hoverblade.RB == null)
            return;

        float speed = 0;

        if (!_isRemotePlayer)
        {
            var force = _hoverblade.GetCompositeForce();
            speed = force.magnitude;
        }
        else
        {
            var velocity = _hoverblade.RB.velocity;
            // Adding 100 keeps a remote blade spinning even when its rigidbody is still.
            speed = (velocity.sqrMagnitude + _hoverblade.RB.angularVelocity.sqrMagnitude)+ 100;
        }

        var s = (minSpinSpeed + (speed * spinSpeedMultiplier)) * Time.deltaTime;
        Vector3 v = spinAxis * s;
        spinBladeT.Rotate(v);
    }

    readonly List<Vector3> oldPositions = new List<Vector3>();

    void UpdateDust()
    {
        RaycastHit hit;

        if (!_isRemotePlayer)
        {
            hit = _hoverblade.GetHit();
        }
        else
        {
            Physics.Raycast(position, Vector3.down, out hit, _hoverblade.maxHoverHeight * 2, _hoverblade.raycastLayer);
        }


        dustT.position = hit.point;
        dustT.LookAt(dustT.position - hit.normal);

        foreach (var dustSystem in particleSystems)
        {
            if (dustSystem != null)
            {
                Color clr = dustSystem.startColor;
                float dist = Vector3.Distance(position, hit.point);
                // Alpha fades linearly with height: with maxHoverHeight 2, a ground hit .5 below
                // gives alpha .75, and 2 or more gives 0.
                clr.a = Mathf.Clamp01(1.0f - (1.0f/_hoverblade.maxHoverHeight) * dist);
                dustSystem.startColor = clr;
            }
        }
    }

   
}
