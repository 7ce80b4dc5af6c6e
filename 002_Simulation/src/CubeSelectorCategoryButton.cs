/*
 * On hover, slides a shared category indicator to this button's height over .3 s with a sine
 * ease-out.
 */
using UnityEngine;

public sealed class CubeSelectorCategoryButton : MonoBehaviour
{
	public CubeCategory categoryType;
	public CubeSelectorLayout cubeSelectorLayout;
	public GameObject categoryIndicator;
    /// <summary>
    /// Static, so all buttons share one tween: a new hover completes the previous move first, so
    /// two tweens never drive the indicator at once.
    /// </summary>
    static Holoville.HOTween.Tweener categoryTweener;
    
    void OnHover(bool isOver)
    {
        if (isOver)
        {
            if (categoryTweener != null && !categoryTweener.isComplete)
            {
                categoryTweener.Complete();
            }
            
            Vector3 newPos;
            newPos = new Vector3();
            newPos = categoryIndicator.transform.position;
            // Keeps the indicator's x and z and takes only the button's y.
            newPos.y = transform.position.y;

            categoryTweener = Holoville.HOTween.HOTween.To(categoryIndicator.transform, .3f,
                        new Holoville.HOTween.TweenParms().Prop(ResourceStrings.DecodeString(-1506107974), newPos).Ease(Holoville.HOTween.EaseType.EaseOutSine));
        }
    }
}
