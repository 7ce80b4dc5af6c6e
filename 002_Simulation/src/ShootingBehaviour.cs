/*
 * Drives an AI's fire input and aim point. Tick clears the fire input, and ShootAt sets it and
 * aims at the target with random jitter that grows with distance. If Tick runs before ShootAt in a
 * step, the AI keeps firing only while ShootAt keeps being called.
 */
using UnityEngine;

public sealed class ShootingBehaviour
{
    private readonly Transform _thisTransform;
    private readonly AIInputWrapper _inputWrapper;
    private readonly AIWeaponRaycast _weaponRaycast;
    private readonly float _maximumInaccuracy;

    public ShootingBehaviour(Transform thisTransform, AIInputWrapper inputWrapper, AIWeaponRaycast weaponRaycast, float shootWithinDegrees)
    {
        _thisTransform = thisTransform;
        _inputWrapper = inputWrapper;
        _weaponRaycast = weaponRaycast;
        // Stores the tangent of the angle, so distance times this value gives the lateral offset.
        // For example, 5 degrees gives about 0.0875, which is an offset of about 1.75 at a
        // distance of 20.
        _maximumInaccuracy = Mathf.Tan(shootWithinDegrees*Mathf.Deg2Rad);
    }

    public void Tick(float deltaTime)
    {
        _inputWrapper.fire1 = 0;
    }

    public void ShootAt(Vector3 targetPos)
    {
        _inputWrapper.fire1 = 1;
        float dist = Vector3.Distance(targetPos, _thisTransform.position);
        // Each axis is jittered independently within plus or minus the offset. The combined
        // deviation can therefore exceed the per-axis offset by up to a factor of the square root
        // of 3.
        float offset = dist * _maximumInaccuracy;
        // At zero distance the offset is zero anyway, so the jitter is skipped.
        if (dist > 0)
            targetPos += new Vector3(
                Random.Range(-offset, offset),
                Random.Range(-offset, offset),
                Random.Range(-offset, offset));
        _weaponRaycast.aimPoint = targetPos;
    }
}
