/*
 * Plays one looping hover-blade sound per machine, chosen by the highest blade level. Four times a
 * second it sets two parameters on that sound: whether any active blade has directional input, and
 * a strength from the largest horizontal force. The strength decays slowly between runs.
 */
using Fabric;
using System.Security;
using UnityEngine;

public sealed class MachineHoverBladeAudio : MonoBehaviour
{
	private CubeHoverBlade[] hBladeControls = new CubeHoverBlade[0];

	private CubeInstance[] cubeInstances;

	/// <summary>
	/// Five event names indexed by blade level minus one, so levels must lie in 1 to 5.
	/// </summary>
	private string[] hoverBladeEventNames;

	/// <summary>
	/// Starts at 1, so the level-1 sound is used even if every blade reports a lower level.
	/// </summary>
	private int maxLevel = 1;

	private float intensity;

	private float updateTimer;

	private void Start()
	{
		this.hBladeControls = base.GetComponentsInChildren<CubeHoverBlade>();
		if (this.hBladeControls.Length > 0)
		{
			this.cubeInstances = new CubeInstance[this.hBladeControls.Length];
			for (int i = 0; i < this.hBladeControls.Length; i++)
			{
				this.cubeInstances[i] = this.hBladeControls[i].GetComponent<CubeInstance>();
			}
			this.hoverBladeEventNames = new string[]
			{
				ResourceStrings.DecodeString(-1506145927),
				ResourceStrings.DecodeString(-1506145977),
				ResourceStrings.DecodeString(-1506146011),
				ResourceStrings.DecodeString(-1506146045),
				ResourceStrings.DecodeString(-1506145823)
			};
			this.StartLoop();
		}
	}

	/// <summary>
	/// Finds the highest Level among the blades and plays only that level's event on this object.
	/// </summary>
	private void StartLoop()
	{
		CubeHoverBlade[] array = this.hBladeControls;
		for (int i = 0; i < array.Length; i++)
		{
			CubeHoverBlade cubeHoverBlade = array[i];
			int level = cubeHoverBlade.Level;
			if (level > this.maxLevel)
			{
				this.maxLevel = level;
			}
		}
		EventManager.Instance.PostEvent(this.hoverBladeEventNames[this.maxLevel - 1], EventAction.PlaySound, null, base.gameObject);
	}

	private void Update()
	{
		// Runs once per 0.25 s; the frames in between only count the timer down.
		if (this.updateTimer < 0f && this.hBladeControls.Length > 0)
		{
			this.updateTimer = 0.25f;
			float num = 0f;
			// Decay uses only this frame's deltaTime: at 60 fps, 0.0167 s lowers intensity by
			// about 0.0017 per run, and any blade's ratio above that replaces it.
			this.intensity = Mathf.Clamp01(this.intensity - Time.deltaTime * 0.1f);
			CubeHoverBlade[] array = this.hBladeControls;
			for (int i = 0; i < array.Length; i++)
			{
				CubeHoverBlade cubeHoverBlade = array[i];
				if (cubeHoverBlade != null && cubeHoverBlade.gameObject.activeSelf)
				{
					Vector3 compositeForce = cubeHoverBlade.GetCompositeForce();
					compositeForce.y = 0f;
					// Horizontal force divided by maxLateralForce. Example: force (3, 9, 4) drops
					// y, giving magnitude 5, and a maxLateralForce of 10 yields 0.5.
					float num2 = Mathf.Clamp01(1f / cubeHoverBlade.maxLateralForce * compositeForce.magnitude);
					float num3 = 0f;
					// Any directional input on any active blade sets the first parameter to 1.
					if (cubeHoverBlade.cubeInput.Forward || cubeHoverBlade.cubeInput.Back || cubeHoverBlade.cubeInput.Left || cubeHoverBlade.cubeInput.Right || cubeHoverBlade.cubeInput.Up || cubeHoverBlade.cubeInput.Down)
					{
						num3 = 1f;
					}
					if (num2 > this.intensity)
					{
						this.intensity = num2;
					}
					if (num3 > num)
					{
						num = num3;
					}
				}
			}
			this.intensity = Mathf.Clamp01(this.intensity);
			EventManager.Instance.SetParameter(this.hoverBladeEventNames[this.maxLevel - 1], ResourceStrings.DecodeString(-1506145841), num, base.gameObject);
			EventManager.Instance.SetParameter(this.hoverBladeEventNames[this.maxLevel - 1], ResourceStrings.DecodeString(-1506145872), this.intensity, base.gameObject);
		}
		else
		{
			this.updateTimer -= Time.deltaTime;
		}
	}
}
