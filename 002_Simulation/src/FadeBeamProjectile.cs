/*
 * Draws a beam between two points and fades it over a set time. Fire places the object at the
 * start, aims it at the end, stretches it to the distance and activates it. Update keeps it aimed
 * and drives a child TextureScroller's scrollAmount from 0 toward 1, then hides the object.
 */
using UnityEngine;

public sealed class FadeBeamProjectile : MonoBehaviour
{
	private float fadeTime = 0.4f;

	private float _fireTime;

	private Vector3 _endPos;

	private TextureScroller _textureScroller;

	private Transform cameraTransform;

	private void Awake()
	{
		this.cameraTransform = Camera.main.transform;
		this._textureScroller = base.GetComponentInChildren<TextureScroller>();
	}

	private void Start()
	{
		this._fireTime = Time.timeSinceLevelLoad;
	}

	public void Fire(Vector3 startPos, Vector3 endPos, float time)
	{
		Transform transform = base.transform;
		this._endPos = endPos;
		transform.position = startPos;
		// Using the direction to the camera as the up vector rolls the beam so its face turns
		// toward the viewer while it points at the end position.
		Vector3 upwards = this.cameraTransform.position - transform.position;
		transform.LookAt(this._endPos, upwards);
		float num = Vector3.Distance(startPos, endPos);
		this.fadeTime = time;
		// Only the z scale changes: for points 12 units apart the z scale becomes 12, and x and y
		// stay as they were.
		transform.localScale = new Vector3(transform.localScale.x, transform.localScale.y, num);
		this._fireTime = Time.timeSinceLevelLoad;
		base.gameObject.SetActive(true);
	}

	private void Update()
	{
		Transform transform = base.transform;
		if (transform == null)
		{
			this._textureScroller.scrollAmount = 0f;
			this.Hide();
			return;
		}
		Vector3 upwards = this.cameraTransform.position - transform.position;
		transform.LookAt(this._endPos, upwards);
		float num = Time.timeSinceLevelLoad - this._fireTime;
		// Example with time 0.4: 0.1 s after firing, scrollAmount is 0.25. At 0.4 s or later it is
		// reset to 0 and the object is deactivated, so it can be fired again.
		if (num < this.fadeTime)
		{
			this._textureScroller.scrollAmount = num / this.fadeTime;
		}
		else
		{
			this._textureScroller.scrollAmount = 0f;
			this.Hide();
		}
	}

	private void Hide()
	{
		base.gameObject.SetActive(false);
	}
}
