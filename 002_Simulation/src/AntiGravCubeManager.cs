/*
 * Tracks the CubeAntiGravity components under a machine and, once registered with a ticker, counts
 * the active ones each tick and writes that count to every active cube whenever it changes.
 */
using System.Collections.Generic;
using UnityEngine;
using Framework.Tick;

public class AntiGravCubeManager : ITickable
{
	readonly List<CubeAntiGravity> _cubes = new List<CubeAntiGravity>();

    int _numAntiGravCubes;

    public void InitialiseMachineAntiGravCubes(GameObject machineRoot, ITicker ticker)
	{
        var antigrav = machineRoot.GetComponentsInChildren<CubeAntiGravity>();

        // With no such components the manager is not added to the ticker, so Tick never runs for
        // that machine.
        if (antigrav.Length == 0)
            return;

        _cubes.AddRange(antigrav);

        ticker.Add(this);
	}

    public void Tick(float deltaTime)
    {
        // Drops destroyed components, which Unity compares equal to null.
        _cubes.RemoveAll(cubeAntiGravity => cubeAntiGravity == null);

        var heliumCubeCount = 0;

        for (var i = 0; i < _cubes.Count; i++)
	    {
	        var cube = _cubes[i];

	        if (cube.gameObject.activeSelf)
	            heliumCubeCount++;
	    }

	    if (_numAntiGravCubes != heliumCubeCount)
            UpdateHeliumValue(heliumCubeCount);
    }

    void UpdateHeliumValue(int heliumCubeCount)
    {
        _numAntiGravCubes = heliumCubeCount;

        for (var i = 0; i < _cubes.Count; i++)
        {
            var cube = _cubes[i];

            // Inactive cubes keep whatever count they last received.
            if (cube.gameObject.activeSelf == false)
                continue;

            cube.numberHeliumCubes = heliumCubeCount;
        }
    }
}
