/*
 * Groups one machine's state into a single mutable holder with public fields and no behaviour of
 * its own. That state covers its model, cube list, spawn points, links, weapons keyed by uint id,
 * input wrappers, scene objects and a callback taking two bools. Other code fills every field;
 * isReady starts false by default.
 */
using System;
using System.Collections.Generic;
using Svelto.DataStructures;
using UnityEngine;

internal sealed class MachineContext
{
    public  MachineModel                            model;
    public  FasterList<Cube>                        cubes;
    public  FasterList<UnityEngine.Transform>       spawnPoints;
    public  List<CubeAnchor>                        cubeLinks;
    public  WeaponRaycast                           weaponRaycast;
    public  UnityEngine.GameObject                  machineObject;
    public  List<MachineInputWrapperRemoteClient>   inputWrappers;
    public Dictionary<uint, WeaponBase>             weaponsById;   
    public  ClusterResult                           state;
    public  CubeEventHub                            machineData;
    public  FireTiming                              machineSettings;
    public  UnityEngine.Transform                   machineRoot;
    public  System.Action<bool, bool>               onChanged;
    public  bool                                    isReady;
}
