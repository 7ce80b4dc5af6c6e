/*
 * Shows a panel with a message for flashTime seconds and then hides it. Calling Flash again
 * restarts the timer. A flashTime of zero or less leaves the panel shown, because Update only
 * counts down a positive time.
 */
using Svelto.Tasks;
using UnityEngine;

public sealed class PanelFlasher : MonoBehaviour
{
	private void Update()
	{
		if (this._time > 0f)
		{
			this._time -= Time.deltaTime;
			if (this._time <= 0f)
			{
				this.Show(false);
			}
		}
	}

	public void Flash(string s)
	{
		if (this.label != null)
		{
			this.label.text = s;
		}
		this.Show(true);
		this._time = this.flashTime;
	}

	private void Show(bool show)
	{
		base.enabled = show;
		base.gameObject.SetActive(show);
	}

	public UILabel label;

	public float flashTime = 1f;

	private float _time;
}
