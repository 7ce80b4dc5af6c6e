/*
 * Every frame copies AnimColor onto a UIWidget, so any change to AnimColor shows on that widget
 * from the next frame on.
 */
using UnityEngine;

public sealed class NGWidgetColorAnimator : MonoBehaviour
{
	private void Awake()
	{
		if (null == this.TargetWidget)
		{
			this.TargetWidget = base.GetComponent<UIWidget>();
		}
	}

	private void Update()
	{
		if (null != this.TargetWidget)
		{
			this.TargetWidget.color = this.AnimColor;
		}
	}

	public UIWidget TargetWidget;

	public Color AnimColor = Color.white;
}
