/*
 * Coordinates a group of CubeHAR cubes around a lead cube, the one with the highest level. Each
 * Tick samples the lead's rigidbody speed and orientation and arms the group once the lead has
 * been still long enough, then disarms it as soon as those conditions fail. Arming sets
 * applyForces on the lead, starts two sound events on the lead's GameObject and activates every
 * cube. ApplyForces acts only while armed: it fires the lead, plays each cube's effect, disarms
 * and notifies change listeners. Adding or removing a cube restarts the stillness clock.
 */
using Framework.Tick;

using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

using UnityEngine;

using Fabric;

internal sealed class CubeSequencer : ITickable
{
    private List<CubeHAR> cubes;
    /// <summary>
    /// Chosen by strictly greater level, starting from 0, so among equal levels the first one met
    /// wins and a cube with level 0 or below never becomes lead.
    /// </summary>
    private CubeHAR leadCube;
    private float lastMoveTime;
    private bool isMoving;
    private bool isUpright;
    private bool isActive;
    private int highestLevel;
    private bool forcesApplied;
    private Action onChange;
    private static Action emptyChange;
    public CubeSequencer()
    {
        this.cubes = new List<CubeHAR>();
        if (emptyChange == null)
        {
            emptyChange = new Action(DoNothing);
        }
        this.onChange = emptyChange;
    }
    [MethodImpl(MethodImplOptions.Synchronized)]
    public void AddChangeListener(Action listener)
    {
        this.onChange += listener;
    }
    [MethodImpl(MethodImplOptions.Synchronized)]
    public void RemoveChangeListener(Action listener)
    {
        this.onChange -= listener;
    }
    public void AddCube(CubeHAR cube)
    {
        this.cubes.Add(cube);
        if (cube.level > this.highestLevel)
        {
            this.leadCube = cube;
            this.highestLevel = cube.level;
        }
        this.lastMoveTime = Time.time;
    }
    public void RemoveCube(CubeHAR cube)
    {
        this.cubes.Remove(cube);
        if (this.cubes.Count > 0)
        {
            this.SelectLeadCube();
        }
        else
        {
            this.leadCube = null;
            this.highestLevel = 0;
        }
        this.lastMoveTime = Time.time;
    }
    /// <summary>
    /// Rescans the remaining cubes with the same strict comparison AddCube uses.
    /// </summary>
    private void SelectLeadCube()
    {
        this.highestLevel = 0;
        foreach (CubeHAR cube in this.cubes)
        {
            if (cube.level > this.highestLevel)
            {
                this.leadCube = cube;
                this.highestLevel = cube.level;
            }
        }
    }
    private void ActivateCubes()
    {
        // The isActive guard makes the per-frame calls from Tick cheap: sounds are posted and
        // cubes activated only on the change from inactive to active.
        if (!this.isActive)
        {
            if (this.leadCube != null)
            {
                this.leadCube.applyForces = true;
                EventManager.Instance.PostEvent(ResourceStrings.DecodeString(-1506093525), EventAction.PlaySound, (object)null, this.leadCube.gameObject);
                EventManager.Instance.PostEvent(ResourceStrings.DecodeString(-1506093557), EventAction.PlaySound, (object)null, this.leadCube.gameObject);
                foreach (CubeHAR cube in this.cubes)
                {
                    cube.Activate();
                }
            }
            this.isActive = true;
        }
    }
    public void DeactivateCubes()
    {
        // Stops the same two events ActivateCubes started, and clears applyForces on every cube,
        // not only on the lead.
        if (this.isActive)
        {
            if (this.leadCube != null)
            {
                EventManager.Instance.PostEvent(ResourceStrings.DecodeString(-1506093525), EventAction.StopSound, (object)null, this.leadCube.gameObject);
                EventManager.Instance.PostEvent(ResourceStrings.DecodeString(-1506093557), EventAction.StopSound, (object)null, this.leadCube.gameObject);
            }
            foreach (CubeHAR cube in this.cubes)
            {
                cube.Deactivate();
                cube.applyForces = false;
            }
            this.isActive = false;
        }
    }
    /// <summary>
    /// The forcesApplied flag stays set until ResetForcesApplied is called, so callers can poll
    /// HasAppliedForces after the fact.
    /// </summary>
    public void ApplyForces(bool fire)
    {
        if (this.isActive && this.leadCube != null)
        {
            this.leadCube.ApplyForces(fire);
            this.forcesApplied = true;
            foreach (CubeHAR cube in this.cubes)
            {
                cube.FireSFX(fire);
            }
            this.DeactivateCubes();
            this.onChange.Invoke();
        }
    }
    public void StartCharge()
    {
        if (this.isActive)
        {
            this.leadCube.StartCharge();
        }
    }
    public void Tick(float deltaTime)
    {
        if (this.leadCube != null)
        {
            // A speed above 0.5 counts as moving and restarts the stillness clock; a dot product
            // above 0.5 with world up counts as upright, which for unit vectors means tilted less
            // than 60°.
            if (this.leadCube.RB.velocity.magnitude > 0.5f)
            {
                this.lastMoveTime = Time.time;
                this.isMoving = true;
            }
            else
            {
                this.isMoving = false;
            }
            if (Vector3.Dot(this.leadCube.cacheRBT.up, Vector3.up) > 0.5f)
            {
                this.isUpright = true;
            }
            else
            {
                this.isUpright = false;
            }
            // Example: the lead comes to rest at time 10. Lying tipped over, it arms after time
            // 12; upright, only after time 15. Any movement in between disarms the group and
            // restarts the clock.
            if (Time.time - this.lastMoveTime > 5f && !this.isMoving)
            {
                this.ActivateCubes();
            }
            else if (Time.time - this.lastMoveTime > 2f && !this.isMoving && !this.isUpright)
            {
                this.ActivateCubes();
            }
            else
            {
                this.DeactivateCubes();
            }
        }
    }
    public bool HasAppliedForces()
    {
        return this.forcesApplied;
    }
    public void ResetForcesApplied()
    {
        this.forcesApplied = false;
    }
    private static void DoNothing()
    {
    }
}
