/*
 * Mutable state record for one enemy, whose GetProgress returns elapsed divided by duration.
 */
using UnityEngine;

internal sealed class EnemyStatus
{
    public bool isVisible;

    public bool isHostile;

    public bool isEngaged;

    public bool isAlerted;

    public int shotCount;

    public Vector3 lastKnownPosition;

    public Vector3 predictedPosition;

    public float elapsed;

    /// <summary>
    /// Defaults to 1, so progress equals elapsed until set; a zero duration gives an infinite or
    /// NaN result.
    /// </summary>
    public float duration = 1f;

    public float GetProgress()
    {
        return this.elapsed / this.duration;
    }
}
