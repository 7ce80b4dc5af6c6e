/*
 * Picks one lighting setup by quality level. At quality 2 or lower, the child Projector ignores no
 * layers and the child Light is destroyed; above that, the Projector is destroyed instead.
 */
using UnityEngine;

public sealed class LightSwitcher : MonoBehaviour
{
    public LightSwitcher()
    {
    }

    private void Start()
    {
        if (QualitySettings.GetQualityLevel() <= 2)
        {
            Projector componentInChildren  = this.GetComponentInChildren<Projector>();
            componentInChildren.ignoreLayers = Layers.NO_LAYERS_IGNORED;
            Light componenetInChildren2 = this.GetComponentInChildren<Light>();
            GameObject.Destroy(componenetInChildren2);
        }else
        {
            GameObject.Destroy(this.GetComponentInChildren<Projector>());
        }
    }
}
