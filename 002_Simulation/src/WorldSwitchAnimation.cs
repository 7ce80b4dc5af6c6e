/*
 * Plays the assigned clip on the object's Animation component when a world switch runs, and
 * reports its fade flag, priority and clip length as its duration.
 */
using UnityEngine;
using Framework.ES;

public sealed class WorldSwitchAnimation : MonoBehaviour, IComponent, IRunOnWorldSwitching
{
    public bool fadeIn;
    public AnimationClip clip;
    public int priority = 2;

    public bool FadeIn
    {
        get { return this.fadeIn; }
    }

    public int Priority
    {
        get { return this.priority; }
    }

    public float Duration
    {
        // Duration is 0 when there is no clip, which matches Execute playing nothing in that case.
        get { return this.clip != null ? this.clip.length : 0f; }
    }

    public void Execute(bool isWorkshop)
    {
        // this != null uses Unity's overloaded comparison, which is false for a destroyed object.
        // isWorkshop is ignored, so the same clip plays in both directions.
        if (this != null && this.animation != null && this.clip != null)
        {
           this.animation.Play(this.clip.name);
        }
    }
}
