/*
 * Applies a batch of per-target damage results to cube structures. ProcessEntries passes each
 * target's DamageResult to ApplyDamage and reports whether any target id passes
 * EntityDatabase.epn. ApplyDamage splits the hit cubes into destroyed and damaged lists and starts
 * a tracked chunk update on the target's rigidbody. It then tries to reattach destroyed cubes
 * through ReconnectCubes and completes the update. Finally it records and notifies the result and
 * zeroes each cube's dmh. The two cube lists are static and refilled on every call, so every
 * instance shares them.
 */
using System;
using System.Collections.Generic;
using Simulation;
using Svelto.DataStructures;
using Svelto.IoC;
using UnityEngine;

internal sealed class ContactResolver
{
    private ContactStore contactStore;

    private GameStateService entityDatabase;

    private ContactNotifier contactNotifier;

    private ChunkPhysicsController contactSolver;

    private CubeCountTracker contactCache;

    /// <summary>
    /// Scratch list for cubes that ReconnectCubes could not attach; emptied at the end of each
    /// call.
    /// </summary>
    private FasterList<Cube> disconnectedCubes = new FasterList<Cube>();
    
    public ContactResolver()
    {
    }

    /// <summary>
    /// Cleared at the start of each ApplyDamage call and reused for every target; ReconnectCubes
    /// also removes entries from destroyedCubes.
    /// </summary>
    private static FasterList<Cube> damagedCubes = new FasterList<Cube>();

    private static FasterList<Cube> destroyedCubes = new FasterList<Cube>();

    [Inject]
    internal ContactStore ContactStore
    {
        private get
        {
            return this.contactStore;
        }
        set
        {
            this.contactStore = value;
        }
    }

    [Inject]
    internal GameStateService EntityDatabase
    {
        private get
        {
            return this.entityDatabase;
        }
        set
        {
            this.entityDatabase = value;
        }
    }

    [Inject]
    internal ContactNotifier ContactNotifier
    {
        private get
        {
            return this.contactNotifier;
        }
        set
        {
            this.contactNotifier = value;
        }
    }

    [Inject]
    internal ChunkPhysicsController ContactSolver
    {
        private get
        {
            return this.contactSolver;
        }
        set
        {
            this.contactSolver = value;
        }
    }

    [Inject]
    internal CubeCountTracker ContactCache
    {
        private get
        {
            return this.contactCache;
        }
        set
        {
            this.contactCache = value;
        }
    }

    public bool ProcessEntries(Dictionary<int, DamageResult> damageResults, int shooterId)
    {
        bool result = false;
        // A null dictionary yields false with no work; an empty one also yields false.
        if (damageResults == null)
        {
            return false;
        }
        foreach (KeyValuePair<int, DamageResult> current in damageResults)
        {
            int key;
            DamageResult value;
            key = current.Key;
            value = current.Value;
            // Once result is true, the && skips further epn calls, but ApplyDamage still runs for
            // every entry.
            if (!result && this.EntityDatabase.epn(key))
            {
                result = true;
            }
            this.ApplyDamage(value, shooterId, key);
        }
        return result;
    }

    private void ApplyDamage(DamageResult damage, int shooterId, int targetId)
    {
        CubeEventHub eventHub = this.EntityDatabase.eqn(targetId);
        // The count is read before any early return. A second read after the split gives
        // currentCount, and both counts go to StartTrackedChunkUpdate.
        int previousCount = eventHub.__n14c8c8406521146a0956856a().Count;
        if (damage.gxo == null)
        {
            return;
        }
        ContactResolver.damagedCubes.Clear();
        ContactResolver.destroyedCubes.Clear();
        foreach (Cube current in damage.gxp.Keys)
        {
            // A cube whose dmh equals dme goes to the destroyed list; every other key of gxp goes
            // to the damaged list.
            if (current.dmh == current.dme)
            {
                ContactResolver.destroyedCubes.Add(current);
            }
            else
            {
                ContactResolver.damagedCubes.Add(current);
            }
        }
        Rigidbody rigidbody = this.EntityDatabase.eqs(targetId)[0].gbv;
        Transform transform = rigidbody.transform;
        if (transform == null)
        {
            Debug.LogException(new Exception(ResourceStrings.DecodeString(-1506109420)));
            return;
        }
        int currentCount = eventHub.__n14c8c8406521146a0956856a().Count;
        // The returned callback is held until destroyed cubes have been reconnected and added to
        // ContactCache, and is then invoked with (false, false).
        System.Action<bool, bool> action = this.ContactSolver.StartTrackedChunkUpdate(rigidbody, ContactResolver.destroyedCubes, ContactResolver.damagedCubes, targetId, currentCount, previousCount);
        if (ContactResolver.destroyedCubes.Count > 0)
        {
            // ReconnectCubes drops every cube it could not attach from destroyedCubes, so AddCubes
            // and the later calls see only the reattached ones.
            this.ReconnectCubes(ContactResolver.destroyedCubes, eventHub, targetId);
            this.ContactCache.AddCubes(targetId, ContactResolver.destroyedCubes);
        }
        action(false, false);
        this.ContactStore.bly(shooterId, targetId, ContactResolver.destroyedCubes, ContactResolver.damagedCubes);
        this.ContactNotifier.ccl(ContactResolver.destroyedCubes, ContactResolver.damagedCubes, targetId);
        // Resetting dmh last keeps the values intact for the store and notifier calls above.
        for (int i = 0; i < ContactResolver.destroyedCubes.Count; i++)
        {
            ContactResolver.destroyedCubes[i].dmh = 0;
        }
        for (int j = 0; j < ContactResolver.damagedCubes.Count; j++)
        {
            ContactResolver.damagedCubes[j].dmh = 0;
        }
    }

    private void ReconnectCubes(FasterList<Cube> cubes, CubeEventHub eventHub, int targetId)
    {
        for (int i = 0; i < cubes.Count; i++)
        {
            Cube cube = cubes[i];
            FasterList<ConnectionNode> connections = cube.GetAnchor().GetConnections();
            int num = -1;
            // Starts at int.MaxValue so the first unvisited node always becomes the candidate.
            // Ties keep the earliest index, so depths [3, 1, 1] pick index 1.
            int num2 = 2147483647;
            for (int j = 0; j < connections.Count; j++)
            {
                ConnectionNode node = connections[j];
                if (!node.isVisited)
                {
                    // Each unvisited connection is linked both ways, not only the chosen parent.
                    cube.GetAnchor().AddChild(node);
                    node.AddChild(cube.GetAnchor());
                    if (node.GetDepth() < num2)
                    {
                        num2 = connections[j].GetDepth();
                        num = j;
                    }
                }
            }
            if (num != -1)
            {
                eventHub.__ncacdb709d6d53cfff0a18616(cube);
                cube.GetAnchor().SetParent(connections[num]);
                cube.GetAnchor().isVisited = false;
                GameObject gameObject = eventHub.__n2283779fe611e7c0292da3bc(cube.dmj);
                if (gameObject != null)
                {
                    gameObject.SetActive(true);
                }
            }
            else
            {
                // A cube with no unvisited connection has dmd and dmh zeroed and is queued for
                // removal.
                this.disconnectedCubes.Add(cube);
                cube.dmd = 0;
                cube.dmh = 0;
            }
        }
        // Removal happens after the loop so the indices used above stay valid.
        for (int k = this.disconnectedCubes.Count - 1; k >= 0; k--)
        {
            cubes.UnorderredRemove(this.disconnectedCubes[k]);
        }
        if (this.disconnectedCubes.Count > 0)
        {
            this.ContactNotifier.ccj(this.disconnectedCubes, null, targetId);
        }
        this.disconnectedCubes.Clear();
    }
}
