/*
 * At start, copies the fog colour from the first SceneFog found in the scene onto this object's
 * GlobalFog. It does nothing if either is missing.
 */
using Excellence.Build.VisualEffectsBuild;
using UnityEngine;

public sealed class SetFogFromSceneFog : MonoBehaviour
{
    void Start()
    {
        SceneFog sceneFog = FindObjectOfType(typeof(SceneFog)) as SceneFog;
        GlobalFog globalFog = GetComponent<GlobalFog>();

        if (sceneFog != null && globalFog != null)
        {
            globalFog.globalFogColor = sceneFog.globalFogColor;
        }
    }
}
