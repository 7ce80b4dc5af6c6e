/*
 * Shows an on-screen frames-per-second label toggled by Shift+F8. Update stores each frame's
 * 1/deltaTime in a 15-slot ring. Every 15 frames, if the label is shown, the ring's average is
 * rounded into fps for OnGUI to draw.
 */
using UnityEngine;

public class FrameRateCounter : MonoBehaviour
{
	public Rect rect;

	public GUIStyle guiStyle;

	private float fps;

	private int _vsyncCount;

	private bool _isDisplayingFPS;

	private float[] _fpsBuffer;

	private int _fpsBufferIndex;

	private void Start()
	{
		this._fpsBuffer = new float[15];
		this._vsyncCount = QualitySettings.vSyncCount;
	}

	private void OnGUI()
	{
		if (this._isDisplayingFPS)
		{
			GUI.Label(this.rect, this.fps.ToString(), this.guiStyle);
		}
	}

	/// <summary>
	/// Vsync is turned off while the counter is shown so the reading is not held to the refresh
	/// rate. When the counter is hidden, the count saved in Start is restored.
	/// </summary>
	private void disableVSync()
	{
		if (this._isDisplayingFPS)
		{
			QualitySettings.vSyncCount = 0;
		}
		else
		{
			QualitySettings.vSyncCount = this._vsyncCount;
		}
	}

	private void updateFps()
	{
		float num = 0f;
		float[] fpsBuffer = this._fpsBuffer;
		for (int i = 0; i < fpsBuffer.Length; i++)
		{
			float num2 = (float)fpsBuffer[i];
			num += num2;
		}
		// Example: fifteen samples of 58 and 62 alternating average to about 59.7, shown as 60.
		// The ring is always full when this runs.
		this.fps = (float)Mathf.Round(num / 15f);
	}

	private void Update()
	{
		if (Input.GetKey(KeyCode.LeftShift) && Input.GetKeyDown(KeyCode.F8))
		{
			this._isDisplayingFPS = !this._isDisplayingFPS;
			this.disableVSync();
		}
		this._fpsBuffer[this._fpsBufferIndex] = 1f / Time.deltaTime;
		this._fpsBufferIndex++;
		if (this._fpsBufferIndex >= 15)
		{
			this._fpsBufferIndex = 0;
			if (this._isDisplayingFPS)
			{
				this.updateFps();
			}
		}
	}
}
