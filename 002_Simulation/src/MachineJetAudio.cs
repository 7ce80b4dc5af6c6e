/*
 * Drives jet engine sound for a machine whose jets have levels 1 to 5, each level owning a propel,
 * a propel-start and a low-propel event. Four times a second, Update marks which levels have an
 * active jet with input and starts or stops their events on changes. It also sets a shared
 * parameter on each level's three events according to level order. UpdatePower then ramps a second
 * parameter on the start event, and OnDestroy stops whatever is still playing.
 */
using Fabric;
using System.Security;
using UnityEngine;

public sealed class MachineJetAudio : MonoBehaviour
{
	private CubeInstance[] cubeInstances;

	private float updateTimer;

	/// <summary>
	/// Seconds for an activated level's ramp from 0 to 1.
	/// </summary>
	private float fallOffTimer = 1f;

	/// <summary>
	/// Seconds for a released level's ramp from 1 to 0.
	/// </summary>
	private float intensityTimer = 0.5f;

	private CubeJet[] jetControls = new CubeJet[0];

	/// <summary>
	/// Which levels were active at the last run, compared with the new set to detect changes.
	/// </summary>
	private bool[] levels = new bool[5];

	/// <summary>
	/// Time.time of each level's last switch on or off, read by UpdatePower.
	/// </summary>
	private float[] levelIntensityTimers = new float[5];

	private string[] levelPropelEventName = new string[5];

	private string[] levelLowPropelEventName = new string[5];

	private string[] levelPropelStartEventName = new string[5];

	/// <summary>
	/// True when 1 was last sent for the shared parameter, so the parameter is sent only on change.
	/// </summary>
	private bool[] levelUsed = new bool[5];

	/// <summary>
	/// Last ramp value sent; starts at 0, so an idle level sends nothing.
	/// </summary>
	private float[] oldIntensity = new float[5];

	private void Start()
	{
		this.jetControls = base.GetComponentsInChildren<CubeJet>();
		int num = this.jetControls.Length;
		this.cubeInstances = new CubeInstance[num];
		for (int i = 0; i < num; i++)
		{
			this.cubeInstances[i] = this.jetControls[i].GetComponent<CubeInstance>();
		}
		this.InitializeEventNames();
	}

	private void Update()
	{
		if (this.updateTimer < 0f && this.jetControls.Length > 0)
		{
			this.updateTimer = 0.25f;
			bool[] array = new bool[5];
			for (int i = 0; i < this.jetControls.Length; i++)
			{
				if (this.jetControls[i] != null && this.jetControls[i].gameObject.activeSelf && this.jetControls[i].input)
				{
					int level = this.jetControls[i].Level;
					// Levels index the arrays as level minus 1, so each jet level must lie in 1 to
					// 5.
					array[level - 1] = true;
				}
			}
			bool flag = false;
			// Walks from level 5 down. The flag turns true only after the highest active level's
			// gain step, so that level and all above it get 0 and every level below gets 1. With
			// levels 2 and 4 active, levels 5 and 4 get 0, and levels 3, 2 and 1 get 1.
			for (int j = this.levelPropelEventName.Length - 1; j >= 0; j--)
			{
				if (!flag)
				{
					if (this.levelUsed[j])
					{
						EventManager.Instance.SetParameter(this.levelPropelEventName[j], ResourceStrings.DecodeString(-1506145884), 0f, base.gameObject);
						EventManager.Instance.SetParameter(this.levelPropelStartEventName[j], ResourceStrings.DecodeString(-1506145884), 0f, base.gameObject);
						EventManager.Instance.SetParameter(this.levelLowPropelEventName[j], ResourceStrings.DecodeString(-1506145884), 0f, base.gameObject);
						this.levelUsed[j] = false;
					}
				}
				else if (!this.levelUsed[j])
				{
					EventManager.Instance.SetParameter(this.levelPropelEventName[j], ResourceStrings.DecodeString(-1506145884), 1f, base.gameObject);
					EventManager.Instance.SetParameter(this.levelPropelStartEventName[j], ResourceStrings.DecodeString(-1506145884), 1f, base.gameObject);
					EventManager.Instance.SetParameter(this.levelLowPropelEventName[j], ResourceStrings.DecodeString(-1506145884), 1f, base.gameObject);
					this.levelUsed[j] = true;
				}
				if (array[j])
				{
					// Newly active: restart the ramp timer, play propel and start, and stop low
					// propel.
					if (!this.levels[j])
					{
						this.levelIntensityTimers[j] = Time.time;
						this.levels[j] = true;
						EventManager.Instance.PostEvent(this.levelPropelEventName[j], EventAction.PlaySound, null, base.gameObject);
						EventManager.Instance.PostEvent(this.levelPropelStartEventName[j], EventAction.PlaySound, null, base.gameObject);
						EventManager.Instance.PostEvent(this.levelLowPropelEventName[j], EventAction.StopSound, null, base.gameObject);
					}
					flag = true;
				}
				else if (this.levels[j])
				{
					this.levelIntensityTimers[j] = Time.time;
					this.levels[j] = false;
					EventManager.Instance.PostEvent(this.levelPropelEventName[j], EventAction.StopSound, null, base.gameObject);
					EventManager.Instance.PostEvent(this.levelLowPropelEventName[j], EventAction.PlaySound, null, base.gameObject);
				}
			}
			this.UpdatePower();
		}
		else
		{
			this.updateTimer -= Time.deltaTime;
		}
	}

	/// <summary>
	/// Sets the shared parameter on one level's three events to gain; level is the array index, 0
	/// to 4.
	/// </summary>
	private void MuteAllLevels(int level, float gain)
	{
		EventManager.Instance.SetParameter(this.levelPropelEventName[level], ResourceStrings.DecodeString(-1506145884), gain, base.gameObject);
		EventManager.Instance.SetParameter(this.levelPropelStartEventName[level], ResourceStrings.DecodeString(-1506145884), gain, base.gameObject);
		EventManager.Instance.SetParameter(this.levelLowPropelEventName[level], ResourceStrings.DecodeString(-1506145884), gain, base.gameObject);
	}

	/// <summary>
	/// Returns early when EventManager.Instance is null. Otherwise it stops propel and start for
	/// levels still active, and low propel for all five, since any released level may be playing
	/// it.
	/// </summary>
	private void OnDestroy()
	{
		if (EventManager.Instance == null)
		{
			return;
		}
		for (int i = 0; i < 5; i++)
		{
			if (this.levels[i])
			{
				this.levels[i] = false;
				EventManager.Instance.PostEvent(this.levelPropelEventName[i], EventAction.StopSound, null, base.gameObject);
				EventManager.Instance.PostEvent(this.levelPropelStartEventName[i], EventAction.StopSound, null, base.gameObject);
			}
			EventManager.Instance.PostEvent(this.levelLowPropelEventName[i], EventAction.StopSound, null, base.gameObject);
		}
	}

	/// <summary>
	/// An active level ramps up over fallOffTimer: 0.25 s after activation gives 0.25. An inactive
	/// level ramps down over intensityTimer: 0.25 s after release gives (0.5 - 0.25) / 0.5 = 0.5. A
	/// level never switched has time 0, so it reads 0 once Time.time passes 0.5.
	/// </summary>
	public void UpdatePower()
	{
		for (int i = 0; i < this.levelPropelEventName.Length; i++)
		{
			float num = 0f;
			if (this.levels[i])
			{
				num = Mathf.Clamp01((Time.time - this.levelIntensityTimers[i]) / this.fallOffTimer);
			}
			else
			{
				num = Mathf.Clamp01((this.intensityTimer - (Time.time - this.levelIntensityTimers[i])) / this.intensityTimer);
			}
			num = Mathf.Clamp01(num);
			// Only changed values are sent.
			if (num != this.oldIntensity[i])
			{
				EventManager.Instance.SetParameter(this.levelPropelStartEventName[i], ResourceStrings.DecodeString(-1506145880), num, base.gameObject);
				this.oldIntensity[i] = num;
			}
		}
	}

	/// <summary>
	/// Fills the three name arrays; index i holds level i + 1.
	/// </summary>
	private void InitializeEventNames()
	{
		this.levelPropelEventName[0] = ResourceStrings.DecodeString(-1506145896);
		this.levelPropelStartEventName[0] = ResourceStrings.DecodeString(-1506142622);
		this.levelLowPropelEventName[0] = ResourceStrings.DecodeString(-1506142643);
		this.levelPropelEventName[1] = ResourceStrings.DecodeString(-1506142679);
		this.levelPropelStartEventName[1] = ResourceStrings.DecodeString(-1506142477);
		this.levelLowPropelEventName[1] = ResourceStrings.DecodeString(-1506142498);
		this.levelPropelEventName[2] = ResourceStrings.DecodeString(-1506142534);
		this.levelPropelStartEventName[2] = ResourceStrings.DecodeString(-1506142588);
		this.levelLowPropelEventName[2] = ResourceStrings.DecodeString(-1506142353);
		this.levelPropelEventName[3] = ResourceStrings.DecodeString(-1506142389);
		this.levelPropelStartEventName[3] = ResourceStrings.DecodeString(-1506142443);
		this.levelLowPropelEventName[3] = ResourceStrings.DecodeString(-1506142224);
		this.levelPropelEventName[4] = ResourceStrings.DecodeString(-1506142244);
		this.levelPropelStartEventName[4] = ResourceStrings.DecodeString(-1506142298);
		this.levelLowPropelEventName[4] = ResourceStrings.DecodeString(-1506142335);
	}
}
