/*
 * Animates one rail gun shot as a smoke trail and a beam stretched from the launch point to the
 * hit point. Awake caches the main camera, both materials and the prefab's base sizes. Fire resets
 * and places the effect, so one object can be fired again. Each Update advances the timer, grows
 * and fades the smoke and turns the beam toward the camera. It also scrolls the beam texture,
 * hides the beam after beamLifeTime and hides the whole object after lifeTime.
 */
using Fabric;
using UnityEngine;

public class RailGunProjectile : MonoBehaviour
{
    public Transform smoke;

    public Transform beam;

    public float smokeScaleRate;

    public float smokeRotateRate;

    public float lifeTime;

    public float beamLifeTime;

    private float elapsed;

    private Vector3 initialSmokeScale;

    private Transform cameraTransform;

    private Material smokeMaterial;

    private Material beamMaterial;

    private Vector3 smokeGrowth;
    private Vector3 hitPoint;
    private float baseLength;
    private float baseTextureScaleY;
    private Transform cachedTransform;
    private Color smokeColour;
    private void Awake()
    {
        cameraTransform = Camera.main.transform;
        initialSmokeScale = smoke.localScale;
        smokeGrowth = Vector3.one;
        smokeGrowth.z = 0f;
        smokeMaterial = smoke.GetComponentInChildren<MeshRenderer>().materials[0];
        beamMaterial = beam.GetComponentInChildren<MeshRenderer>().materials[0];
        smokeColour = smokeMaterial.GetColor(ResourceStrings.DecodeString(-1506137503));
        baseLength = base.transform.localScale.z;
        baseTextureScaleY = smokeMaterial.mainTextureScale.y;
    }
    public void Fire(Vector3 launchPosition, Vector3 hitPosition)
    {
        hitPoint = hitPosition;
        cachedTransform = base.transform;
        smoke.localScale = initialSmokeScale;
        cachedTransform.position = launchPosition;
        
        Vector3 forward = cameraTransform.position - cachedTransform.position;
        // Passing the direction to the camera as the up hint rolls the flat effect so its face
        // turns toward the viewer, while its forward axis points at the hit point.
        cachedTransform.LookAt(hitPoint, forward);
        
        float num = Vector3.Distance(launchPosition, hitPoint);
        Vector2 mainTextureScale = smokeMaterial.mainTextureScale;
        // Tiles the smoke texture in proportion to length instead of stretching it. With
        // baseTextureScaleY 1, baseLength 2 and a 10-unit shot, the Y tiling becomes 5 and the
        // local Z scale becomes 10.
        mainTextureScale.y = baseTextureScaleY * num / baseLength;
        smokeMaterial.mainTextureScale = mainTextureScale;
        cachedTransform.localScale = new Vector3(cachedTransform.localScale.x, cachedTransform.localScale.y, num);
        
        beam.gameObject.SetActive(true);
        elapsed = 0f;
    }
    public void Update()
	{
        elapsed += Time.deltaTime;
        UpdateSmoke(); 
        UpdateBeamOrientation(); 
        UpdateBeamLifetime(); 
        UpdateBeamOffset(); 
        UpdateLifetime(); 
    }
    private void UpdateLifetime()
    {
        if (elapsed >= lifeTime)
        {
            base.gameObject.SetActive(false);
        }
    }
    private void UpdateBeamLifetime()
    {
        if (elapsed >= beamLifeTime)
        {
            beam.gameObject.SetActive(false);
        }
    }
    private void UpdateSmoke()
    {
        Vector3 localScale = smoke.localScale;
        // Growth scales with the square of the remaining time, so the smoke widens fastest just
        // after firing. Alpha falls linearly from 0.5 at launch to 0 at lifeTime, so halfway
        // through it is 0.25.
        localScale += smokeGrowth * (lifeTime - elapsed) * (lifeTime - elapsed) * smokeScaleRate;
        smokeColour.a = (lifeTime - elapsed) * 0.5f / lifeTime;
        smokeMaterial.SetColor(ResourceStrings.DecodeString(-1506137503), smokeColour);
        smoke.localScale = localScale;
        Quaternion localRotation = smoke.localRotation;
        Vector3 eulerAngles = localRotation.eulerAngles;
        eulerAngles.z += lifeTime * (lifeTime - elapsed) * (lifeTime - elapsed) * smokeRotateRate;
        localRotation.eulerAngles = eulerAngles;
        smoke.localRotation = localRotation;
    }
    private void UpdateBeamOffset()
    {
        // The V offset runs from 1 down to 0 over beamLifeTime, scrolling the beam texture once,
        // and then keeps its last value.
        float num = elapsed / beamLifeTime;
        if (num <= 1f)
        {
            beamMaterial.mainTextureOffset = new Vector2(0f, 1f - num);
        }
    }
    private void UpdateBeamOrientation()
    {
        Vector3 forward = cameraTransform.position - beam.position;
        beam.LookAt(hitPoint, forward);
    }
}
