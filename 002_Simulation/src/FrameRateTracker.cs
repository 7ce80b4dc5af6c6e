/*
 * Reports a smoothed frame rate to telemetry. It is kept only when
 * ConfigFlags.UsingDedicatedServerOnly() is true; otherwise Awake removes it. Frame rates are
 * averaged over 30-frame blocks and blended with the previous value. The first report goes out
 * after 10 s and later ones every 60 s.
 */
using System;
using UnityEngine;

public sealed class FrameRateTracker : MonoBehaviour
{
	private float _fps;

	private float[] _fpsBuffer;

	private int _fpsBufferIndex;

	private float _timeToSendFrameRate;

	private void Awake()
	{
		if (!ConfigFlags.UsingDedicatedServerOnly())
		{
			UnityEngine.Object.Destroy(this);
		}
	}

	private void Start()
	{
		this._fpsBuffer = new float[30];
		this._timeToSendFrameRate = 10f;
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
		// Each block average is blended half-and-half with the previous value. Starting from 0,
		// blocks of 60 give 30, then 45, then 52.5, so early values read low.
		this._fps = (this._fps + (float)Mathf.Round(num / 30f)) * 0.5f;
	}

	private void Update()
	{
		this._fpsBuffer[this._fpsBufferIndex] = 1f / Time.deltaTime;
		this._timeToSendFrameRate -= Time.deltaTime;
		this._fpsBufferIndex++;
		if (this._fpsBufferIndex >= 30)
		{
			this._fpsBufferIndex = 0;
			this.updateFps();
			// The timer is checked only at block ends, so a report goes out at the first 30-frame
			// boundary after the timer runs out.
			if (this._timeToSendFrameRate <= 0f)
			{
				Telemetry.ShowPriceRange(this._fps);
				this._timeToSendFrameRate = 60f;
			}
		}
	}
}
