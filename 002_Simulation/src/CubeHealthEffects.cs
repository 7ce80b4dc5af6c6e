using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Picks which decorative parts to hide as a cube loses health.
/// </summary>
public sealed class CubeHealthEffects : MonoBehaviour
{
    /* Broken parts are hidden until cube health is reduced */
    public Transform[] breakableParts = new Transform[] {};

    /* Keep track of how much health we started with */
    private int _initialHealth;

    public int initialHealth {
        set
        {
            _initialHealth = value;
        }
    }

    /// <summary>
    /// Hidden parts are nulled out of the array, so each is returned at most once over repeated
    /// calls.
    /// </summary>
    public List<Transform> GetBrokenParts(int health)
    {
        // If nothing changed, return empty list
        if (health == _initialHealth)
        {
            return new List<Transform>();
        }

        // initialHealth must be set and nonzero first; zero makes the factor infinite or NaN.
        float currentHealthFactor = (float)health / (float)_initialHealth;
        float damageFactor = 1.0f - currentHealthFactor;

        List<Transform> partsToHide = new List<Transform>();

        if (breakableParts.Length > 0)
        {
            // How many parts should be broken
            int limit = Mathf.Min((int)((float)breakableParts.Length * damageFactor), breakableParts.Length - 1);

            for (int i = 0; i <= limit; ++i)
            {
                // Add pieces that need to be hidden
                if (breakableParts[i] != null)
                {
                    partsToHide.Add(breakableParts[i]);
                    breakableParts[i] = null;
                }
            }
        }

        return partsToHide;
    }
}
