/*
 * Serializable crosshair settings for the plasma weapon. The public fields hold inspector colours,
 * object references and the charged-colour duration. The internal fields hold cached sprite arrays
 * and the charging state at runtime.
 */
using System;
using UnityEngine;

[Serializable]
public sealed class PlasmaCrosshairInfo
{
	public Color ChargingColour = Color.blue;

	public Color ChargedColour = Color.white;

	public GameObject CrosshairParent;

	public GameObject ColourableSpritesParent;

	public GameObject MoveableSpritesParent;

	public Transform ChargeScale;

	public float ChargedColourDuration;

	internal Color originalColour = Color.white;

	internal UISprite[] chargeSprites;

	internal UISprite[] moveSprites;

	internal bool isCharging;

	internal float chargedColourTime;
}
