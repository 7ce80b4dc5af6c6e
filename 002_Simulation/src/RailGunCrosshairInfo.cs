/*
 * Inspector data for the rail gun crosshair: big and little variants, each with transparency,
 * moving-sprite and charge parents plus charge cell sprites. Shared values cover the alpha levels,
 * the offset at minimum accuracy and the charging and charged colours. The class has no behavior.
 */
using Fabric;
using System;
using Svelto.IoC;
using Svelto.Context;
using UnityEngine;

[Serializable]
public sealed class RailGunCrosshairInfo
{
    [Serializable]
    public class CrossHairInfo
    {
        public GameObject[] transparencyParents;

        public GameObject moveableSpritesParent;

        public GameObject chargeParent;

        public UISprite[] chargedCells;
    }

    public GameObject bigParent;

    public GameObject littleParent;

    public RailGunCrosshairInfo.CrossHairInfo bigInfo;

    public RailGunCrosshairInfo.CrossHairInfo littleInfo;

    public float idleAlpha = 0.2f;

    public float activeAlpha = 0.4f;

    public float offsetAtMinAccuracy = 60f;

    public Color chargingColour = Color.blue;

    public Color chargedColour = Color.white;
}
