/*
 * Copies alpha to a UIWidget and to a UIPanel on the same object each LateUpdate, in edit mode
 * too; OnEnable caches both and applies once at once.
 */
using UnityEngine;

[ExecuteInEditMode]
public class AnimatedAlpha : MonoBehaviour
{
    [Range(0f, 1f)]
    public float alpha = 1f;

    private UIWidget mWidget;
    private UIPanel mPanel;

    private void OnEnable()
    {
        mWidget = GetComponent<UIWidget>();
        mPanel = GetComponent<UIPanel>();
        LateUpdate();
    }

    private void LateUpdate()
    {
        if (mWidget != null)
        {
            mWidget.alpha = alpha;
        }
        if (mPanel != null)
        {
            mPanel.alpha = alpha;
        }
    }
}
