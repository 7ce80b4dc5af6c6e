/*
 * Sealed subclass that adds nothing, so it behaves exactly like WeaponRaycast.
 */
using Fabric;
using UnityEngine;

public sealed class AIWeaponRaycast : WeaponRaycast
{
}
