/*
 * Pushes color to the required UIWidget each LateUpdate, also in edit mode; OnEnable caches the
 * widget and applies immediately.
 */
using UnityEngine;

[RequireComponent(typeof(UIWidget))]
[ExecuteInEditMode]
public class AnimatedColor : MonoBehaviour
{
    public Color color = Color.white;

    private UIWidget mWidget;

    private void OnEnable()
    {
        mWidget = GetComponent<UIWidget>();
        LateUpdate();
    }

    private void LateUpdate()
    {
        mWidget.color = color;
    }
}
