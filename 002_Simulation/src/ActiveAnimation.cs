/*
 * Plays a legacy Animation or an Animator clip forward or backward, stepping it by hand from
 * RealTime.deltaTime, then fires finish callbacks. The static Play overloads find or add the
 * component, optionally activate the object first, store the disable direction, clear onFinished
 * and call the private Play. That private Play fixes the direction, arms mNotify and enables the
 * component. Update then advances the clip each frame; once nothing is playing it disables itself
 * and, if armed, runs onFinished and the SendMessage receiver, then may deactivate the object.
 */
using System.Collections.Generic;
using UnityEngine;

[AddComponentMenu("NGUI/Internal/Active Animation")]
public class ActiveAnimation : MonoBehaviour
{
    /// <summary>
    /// Refers to the component whose finish callbacks are running and is null otherwise; while it
    /// is set, another component reaching its end skips its callbacks but still clears mNotify.
    /// </summary>
    public static ActiveAnimation current;
    
    /// <summary>
    /// Optional SendMessage target; Start clears it and callWhenFinished when onFinished already
    /// holds valid delegates, so only one notification path is used.
    /// </summary>
    [HideInInspector]
    public GameObject eventReceiver;
    
    [HideInInspector]
    public string callWhenFinished;
    
    /// <summary>
    /// Members branch on whichever of this and mAnimator is non-null; each static Play overload
    /// assigns one of them.
    /// </summary>
    private Animation mLegacyAnimation;
    /// <summary>
    /// Compared with the direction in force when playback ends; a value equal to Toggle never
    /// deactivates the object.
    /// </summary>
    private AnimationOrTween.Direction mDisableDirection;
    private string mClip = string.Empty;
    /// <summary>
    /// Also cast to int and used as a speed multiplier in Play, so the sign of a legacy state's
    /// speed follows this value.
    /// </summary>
    private AnimationOrTween.Direction mDirection;
    /// <summary>
    /// Armed by Play and consumed by Update when playback ends, so callbacks fire at most once per
    /// arming.
    /// </summary>
    private bool mNotify;
    private Animator mAnimator;

    /// <summary>
    /// Cleared by every static Play call, so listeners must be added after Play returns.
    /// </summary>
    public List<EventDelegate> onFinished = new List<EventDelegate>();

    /// <summary>
    /// Layer 0 normalized time clamped to 0..1, so a value past the end such as 1.3 reads as 1 and
    /// counts as finished.
    /// </summary>
    private float Progress()
    {
        return Mathf.Clamp01(mAnimator.GetCurrentAnimatorStateInfo(0).normalizedTime);
    }

    /// <summary>
    /// For an Animator, Reverse is over at progress 0 and every other direction at 1. For a legacy
    /// Animation, true when any playing state has not yet reached its end for the current
    /// direction; under Toggle any playing state counts. False when neither is set.
    /// </summary>
    public bool isPlaying
    {
        get
        {
            if (mLegacyAnimation == null)
            {
                if (mAnimator != null)
                {
                    if (mDirection == AnimationOrTween.Direction.Reverse)
                    {
                        if (Progress() == 0f)
                        {
                            return false;
                        }
                    }
                    else if (Progress() == 1f)
                    {
                        return false;
                    }

                    return true;
                }
            }
            else
            {
                foreach (AnimationState state in mLegacyAnimation)
                {
                    if (!mLegacyAnimation.IsPlaying(state.name))
                    {
                        continue;
                    }

                    if (mDirection == AnimationOrTween.Direction.Forward)
                    {
                        if (state.time < state.length)
                        {
                            return true;
                        }
                    }
                    else if (mDirection == AnimationOrTween.Direction.Reverse)
                    {
                        if (state.time > 0f)
                        {
                            return true;
                        }
                    }
                    else
                    {
                        return true;
                    }
                }
            }

            return false;
        }
    }

    /// <summary>
    /// Jumps to the end of the current direction; legacy states under Toggle stay put, and an
    /// Animator goes to 1 only for Forward, 0 otherwise. No callbacks are run here.
    /// </summary>
    public void Finish()
    {
        if (mLegacyAnimation != null)
        {
            foreach (AnimationState state in mLegacyAnimation)
            {
                if (mDirection == AnimationOrTween.Direction.Forward)
                {
                    state.time = state.length;
                }
                else if (mDirection == AnimationOrTween.Direction.Reverse)
                {
                    state.time = 0f;
                }
            }
        }
        else if (mAnimator != null)
        {
            mAnimator.Play(mClip, 0, (mDirection != AnimationOrTween.Direction.Forward) ? 0f : 1f);
        }
    }

    /// <summary>
    /// Mirror of Finish: moves to the start of the current direction, so Reverse sets legacy states
    /// to their length and an Animator to 1.
    /// </summary>
    public void Reset()
    {
        if (mLegacyAnimation != null)
        {
            foreach (AnimationState state in mLegacyAnimation)
            {
                if (mDirection == AnimationOrTween.Direction.Reverse)
                {
                    state.time = state.length;
                }
                else if (mDirection == AnimationOrTween.Direction.Forward)
                {
                    state.time = 0f;
                }
            }
        }
        else if (mAnimator != null)
        {
            mAnimator.Play(mClip, 0, (mDirection != AnimationOrTween.Direction.Reverse) ? 0f : 1f);
        }
    }

    private void Start()
    {
        if (eventReceiver != null && EventDelegate.IsValid(onFinished))
        {
            eventReceiver = null;
            callWhenFinished = null;
        }
    }

    private void Update()
    {
        // A zero step returns at once, so nothing advances and no finish is checked on that frame.
        float deltaTime = RealTime.deltaTime;
        if (deltaTime == 0f) return;

        if (mAnimator != null)
        {
            // The Animator is stepped by hand with a negative delta for Reverse; once isPlaying is
            // false it and this component are disabled and control falls through to the notify
            // block.
            mAnimator.Update((mDirection != AnimationOrTween.Direction.Reverse) ? deltaTime : (-deltaTime));
            if (isPlaying) return;
            mAnimator.enabled = false;
            enabled = false;
        }
        else if (mLegacyAnimation != null)
        {
            bool isPlaying = false;
            foreach (AnimationState state in mLegacyAnimation)
            {
                if (!mLegacyAnimation.IsPlaying(state.name))
                {
                    continue;
                }

                // Advances each playing state by its speed, whose sign Play chose, and clamps at
                // the bounds. Example: speed -1, step 0.02, time 0.01 gives -0.01, clamped to 0,
                // so that state no longer counts as playing.
                float delta = state.speed * deltaTime;
                state.time += delta;

                if (delta < 0f)
                {
                    if (state.time > 0f)
                    {
                        isPlaying = true;
                    }
                    else
                    {
                        state.time = 0f;
                    }
                }
                else
                {
                    if (state.time < state.length)
                    {
                        isPlaying = true;
                        continue;
                    }
                    state.time = state.length;
                }
            }

            // Play disabled the Animation component, so the hand-set times only reach the pose
            // through Sample.
            mLegacyAnimation.Sample();

            if (isPlaying)
            {
                return;
            }
            enabled = false;
        }
        else
        {
            // No animation -- no need to continue doing Update on this script.
            enabled = false;
            return;
        }

        if (mNotify)
        {
            mNotify = false;
            // Callbacks run with current set to this component, so they can read it to find the
            // animation that finished.
            if (current == null)
            {
                current = this;

                EventDelegate.Execute(onFinished);
                if (eventReceiver != null && !string.IsNullOrEmpty(callWhenFinished))
                {
                    eventReceiver.SendMessage(callWhenFinished, SendMessageOptions.DontRequireReceiver);
                }

                current = null;
            }

            // Deactivates the object only when playback ended in the direction named by the
            // disable condition.
            if (mDisableDirection != AnimationOrTween.Direction.Toggle && mDirection == mDisableDirection)
            {
                NGUITools.SetActive(base.gameObject, false);
            }
        }
    }

    private void Play(string clipName, AnimationOrTween.Direction playDirection)
    {
        // Toggle resolves against the last direction: Forward becomes Reverse and anything else
        // becomes Forward.
        if (playDirection == AnimationOrTween.Direction.Toggle)
        {
            playDirection = ((mDirection == AnimationOrTween.Direction.Forward)
                ? AnimationOrTween.Direction.Reverse
                : AnimationOrTween.Direction.Forward);
        }
    
        if (mLegacyAnimation != null)
        {
            enabled = true;
            // Unity's own Animation updating is turned off so Update steps the states by hand.
            mLegacyAnimation.enabled = false;

            // A null or empty clip name plays the default clip if nothing is playing and targets
            // every state below; otherwise the named clip is started unless it already plays.
            bool state = string.IsNullOrEmpty(clipName);
            if (state)
            {
                if (!mLegacyAnimation.isPlaying)
                {
                    mLegacyAnimation.Play();
                }
            }
            else if (!mLegacyAnimation.IsPlaying(clipName))
            {
                mLegacyAnimation.Play(clipName);
            }

            foreach (AnimationState animState in mLegacyAnimation)
            {
                if (string.IsNullOrEmpty(clipName) || animState.name == clipName)
                {
                    // Keeps the speed's magnitude and takes its sign from the direction. A state
                    // at its start when reversing jumps to its end (length 2 gives time 2), and
                    // one at its end going forward restarts at 0, so a finished clip can replay.
                    float speed = Mathf.Abs(animState.speed);
                    animState.speed = speed * (int)playDirection;

                    if (playDirection == AnimationOrTween.Direction.Reverse && animState.time == 0f)
                    {
                        animState.time = animState.length;
                    }
                    else if (playDirection == AnimationOrTween.Direction.Forward && animState.time == animState.length)
                    {
                        animState.time = 0f;
                    }
                }
            }
            mDirection = playDirection;

            // Notify the event listener after the animation finishes playing.
            mNotify = true;
            // Applies the new times to the pose immediately.
            mLegacyAnimation.Sample();
        }
        else if (mAnimator != null)
        {
            // If the same clip is already running, only the direction changes; position and
            // mNotify stay as they are.
            if (enabled && isPlaying && mClip == clipName)
            {
                // Explicitly specified which direction to play
                mDirection = playDirection;
                return;
            }

            enabled = true;
            mNotify = true;
            mDirection = playDirection;
            mClip = clipName;
            // Forward starts at normalized time 0, every other direction at 1.
            mAnimator.Play(mClip, 0, (playDirection != AnimationOrTween.Direction.Forward) ? 1f : 0f);
        }
    }

    public static ActiveAnimation Play(
        Animation anim,
        string clipName,
        AnimationOrTween.Direction playDirection,
        AnimationOrTween.EnableCondition enableBeforePlay,
        AnimationOrTween.DisableCondition disableCondition)
    {
        // Returns null, doing nothing, when the object is inactive unless enableBeforePlay is
        // EnableThenPlay; in that case it activates the object and refreshes its child UIPanels.
        if (!NGUITools.GetActive(anim.gameObject))
        {
            if (enableBeforePlay != AnimationOrTween.EnableCondition.EnableThenPlay)
            {
                return null;
            }
            
            NGUITools.SetActive(anim.gameObject, true);
            UIPanel[] panels = anim.gameObject.GetComponentsInChildren<UIPanel>();
            for (int i = 0, imax = panels.Length; i < imax; ++i)
            {
                panels[i].Refresh();
            }
        }
        
        // Reuses an existing component, so a new Play replaces the previous direction, disable
        // condition and listeners.
        ActiveAnimation component = anim.GetComponent<ActiveAnimation>();
        if (component == null)
        {
            component = anim.gameObject.AddComponent<ActiveAnimation>();
        }

        component.mLegacyAnimation = anim;
        component.mDisableDirection = (AnimationOrTween.Direction)disableCondition;
        component.onFinished.Clear();
        component.Play(clipName, playDirection);

        // Samples, or steps the Animator by zero, so the first frame is posed before this call
        // returns.
        if (component.mLegacyAnimation != null)
        {
            component.mLegacyAnimation.Sample();
        }
        else if (component.mAnimator != null)
        {
            component.mAnimator.Update(0f);
        }

        return component;
    }

    /// <summary>
    /// Never activates the object first and never deactivates it at the end.
    /// </summary>
    public static ActiveAnimation Play(Animation anim, string clipName, AnimationOrTween.Direction playDirection)
    {
        return Play(
            anim,
            clipName,
            playDirection,
            AnimationOrTween.EnableCondition.DoNothing,
            AnimationOrTween.DisableCondition.DoNotDisable);
    }

    /// <summary>
    /// A null clip name acts on every state of the Animation.
    /// </summary>
    public static ActiveAnimation Play(Animation anim, AnimationOrTween.Direction playDirection)
    {
        return Play(
            anim,
            null,
            playDirection,
            AnimationOrTween.EnableCondition.DoNothing,
            AnimationOrTween.DisableCondition.DoNotDisable);
    }

    /// <summary>
    /// Animator counterpart of the Animation overload; the clip name is used as the Animator state
    /// name on layer 0.
    /// </summary>
    public static ActiveAnimation Play(
        Animator anim,
        string clipName,
        AnimationOrTween.Direction playDirection,
        AnimationOrTween.EnableCondition enableBeforePlay,
        AnimationOrTween.DisableCondition disableCondition)
    {
        if (!NGUITools.GetActive(anim.gameObject))
        {
            if (enableBeforePlay != AnimationOrTween.EnableCondition.EnableThenPlay)
            {
                return null;
            }

            NGUITools.SetActive(anim.gameObject, true);
            UIPanel[] panels = anim.gameObject.GetComponentsInChildren<UIPanel>();

            for (int i = 0, imax = panels.Length; i < imax; ++i)
            {
                panels[i].Refresh();
            }
        }

        var component = anim.GetComponent<ActiveAnimation>();
        
        if (component == null)
        {
            component = anim.gameObject.AddComponent<ActiveAnimation>();
        }

        component.mAnimator = anim;
        component.mDisableDirection = (AnimationOrTween.Direction)disableCondition;
        component.onFinished.Clear();
        component.Play(clipName, playDirection);

        if (component.mLegacyAnimation != null)
        {
            component.mLegacyAnimation.Sample();
        }
        else if (component.mAnimator != null)
        {
            component.mAnimator.Update(0f);
        }

        return component;
    }
}
