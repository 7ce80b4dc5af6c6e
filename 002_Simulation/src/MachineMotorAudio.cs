/*
 * Drives engine sounds for a wheeled machine through the audio EventManager, using one
 * machine-wide event plus one event for each wheel level from 1 to 5. Start first has InitEvents
 * fill in the event names. It then collects the child CubeWheel components, starts the machine
 * event, starts each level's event for that level's first motorized wheel, and counts motorized
 * wheels into wheelLevelsCount. About every 0.25 seconds, Update averages wheel RPM, speed and
 * motor power, and sends a parameter only when it differs from the value held in the last* and
 * wheelLevels* fields. OnDestroy stops the sounds Start began.
 */
using UnityEngine;
using Fabric;

public sealed class MachineMotorAudio : MonoBehaviour
{
	CubeWheel[] wheels = new CubeWheel[0];
	CubeInstance[] cubes;
	WheelGraphics[] graphics;
	float lastTotalRPMPercent;
	float lastTotalTorquePercent;
	float nextUpdateCheckTime;

	/// <summary>
	/// In every per-level array, index 0 to 4 stands for wheel levels 1 to 5.
	/// </summary>
	int[] wheelLevelsCount = new int[5];

	string wheelsMachineEvent = string.Empty;
	string[] wheelLevelsEvents = new string[5];
	
	float[] wheelLevelsRPM = new float[5];
	float[] wheelLevelsTorques = new float[5];

	bool[] wheelLevelsWasMotorized = new bool[5];
	/// <summary>
	/// All parameters are clamped into this range. A level value sitting exactly at minParamValue
	/// is how Update detects a silent level.
	/// </summary>
	float minParamValue = 0.0001f;
	float maxParamValue = 0.9999f;

	bool hasStarted = false;

	void Start()
	{
		InitEvents();

		wheels = this.GetComponentsInChildren<CubeWheel>();

		int wheelsCount = wheels.Length;
		cubes = new CubeInstance[wheelsCount];
		graphics = new WheelGraphics[wheelsCount];

		if (wheels.Length > 0)
		{
			EventManager.Instance.PostEvent(wheelsMachineEvent, EventAction.PlaySound, null, this.gameObject);
			hasStarted = true;

			int wheelLevel = 0;
			int levelSum = 0;
			
			for (int wheelIndex = 0; wheelIndex < wheelsCount; ++wheelIndex)
			{
				if (wheels[wheelIndex] != null)
				{
					cubes[wheelIndex] = wheels[wheelIndex].GetComponent<CubeInstance>();

					graphics[wheelIndex] = wheels[wheelIndex].GetComponent<WheelGraphics>();

					wheelLevel = wheels[wheelIndex].Level;
					levelSum += wheelLevel;

					// Wheels whose level is outside 1 to 5 still add to levelSum but get no level
					// event.
					if (wheelLevel > 0 && wheelLevel <= 5)
					{
						if (wheels[wheelIndex].motorized == true)
						{
							//start the engine sound of the first wheel of this level
							if (wheelLevelsCount[wheelLevel - 1] == 0)
							{
								EventManager.Instance.PostEvent(wheelLevelsEvents[wheelLevel - 1], EventAction.PlaySound, null, this.gameObject);
								EventManager.Instance.SetParameter(wheelLevelsEvents[wheelLevel - 1], "EngineForce", wheels[wheelIndex].GetWheelSpeedPercent() * 2, this.gameObject);
							}

							//increment the number of wheels of this level
							wheelLevelsCount[wheelLevel - 1]++;
						}
					}
				}
			}

			// The divisor counts every found wheel, including null entries. For example, levels 1,
			// 1 and 3 give 5 / 3 ≈ 1.67.
			float averageLevel = (float)levelSum / wheels.Length;
			EventManager.Instance.SetParameter(wheelsMachineEvent, ResourceStrings.DecodeString(-1506143104), averageLevel, this.gameObject);
		}
	}
	
	void Update()
	{
		// nextUpdateCheckTime starts at 0, so the first check runs on the frame after its first
		// decrement. After that, a check runs each time the 0.25 seconds count down below zero.
		if (nextUpdateCheckTime < 0 && wheels.Length > 0)
		{
			nextUpdateCheckTime = 0.25f;

			float totalRPMPercent = 0;
			float totalTorquePercent = 0;

			float[] wheelLevelsRPMPercent = new float[5];
			float[] wheelLevelSpeedPercents = new float[5];

			//calculate the total rpm and torque of each type of wheel
			for (int index = 0; index < wheels.Length; ++index)
			{
				if (wheels[index] != null)
				{
					if (wheels[index].gameObject.activeSelf == false) continue;

					//calculate the wheel speed percent
					float wheelRPMPercent = (graphics[index].rpm) / (wheels[index].maxRPM * 2.5f);

					// Example: rpm 500 with maxRPM 1000 gives 500 / 2500 = 0.2, which is doubled
					// to 0.4.
					wheelRPMPercent = Mathf.Abs(wheelRPMPercent) * 2;

					//sum the wheel rpms
					totalRPMPercent += wheelRPMPercent;

					float wheelSpeedPercent = wheels[index].GetWheelSpeedPercent() * 2;

					//sum the wheel torque
					totalTorquePercent += wheels[index].GetWheelMotorPowerPercent();

					// As in Start, only levels 1 to 5 are summed per level.
					int wheelLevel = wheels[index].Level;
					if (wheelLevel <= 0 || wheelLevel > 5) continue;
					
					//sum the each wheel level rpm
					wheelLevelsRPMPercent[wheelLevel - 1] += wheelRPMPercent;
					wheelLevelSpeedPercents[wheelLevel - 1] += wheelSpeedPercent;
				}
			}
			
			//get average of the values
			totalRPMPercent = Mathf.Clamp(totalRPMPercent / wheels.Length, minParamValue, maxParamValue);

			totalTorquePercent = Mathf.Clamp(totalTorquePercent / wheels.Length, minParamValue, maxParamValue);

			bool m_isTargetRobotMotorized = false;

			// Walking from level 5 down, the flag stays false until the highest level with counted
			// motorized wheels has been handled. That level and those above it get EngineStop 0 if
			// they were flagged, and every lower level gets EngineStop 1 once. With motorized
			// wheels at levels 2 and 4, levels 5 and 4 take the first branch and levels 3, 2 and 1
			// take the second.
			for (int i = 4; i >= 0; i--)
			{
				if (m_isTargetRobotMotorized == false)
				{
					if (wheelLevelsWasMotorized[i] == true)
					{
						EventManager.Instance.SetParameter(wheelLevelsEvents[i], "EngineStop", 0f, this.gameObject);
						wheelLevelsWasMotorized[i] = false;
					}
				}
				else if (wheelLevelsWasMotorized[i] == false)
				{
					
					EventManager.Instance.SetParameter(wheelLevelsEvents[i], "EngineStop", 1f, this.gameObject);
					wheelLevelsWasMotorized[i] = true;
				}

				if (wheelLevelsCount[i] > 0)
				{
					//calculate the average rpm of each wheel level
					float wheelPercLevelRPM = Mathf.Clamp((wheelLevelsRPMPercent[i] * 2) / wheelLevelsCount[i], minParamValue, maxParamValue);

					//set the wheel level rpm
					if (wheelLevelsRPM[i] != wheelPercLevelRPM)
					{
						EventManager.Instance.SetParameter(wheelLevelsEvents[i], "EngineRPM", wheelPercLevelRPM, this.gameObject);

						// Reaching the clamp floor stops the level sound, and leaving the floor
						// starts it again.
						if (wheelPercLevelRPM == minParamValue)
						{
							EventManager.Instance.PostEvent(wheelLevelsEvents[i], EventAction.StopSound, null, this.gameObject);
						}
						else if (wheelLevelsRPM[i] == minParamValue)
						{
							EventManager.Instance.PostEvent(wheelLevelsEvents[i], EventAction.PlaySound, null, this.gameObject);
						}
						wheelLevelsRPM[i] = wheelPercLevelRPM;
					}

					//calculate the average speed of each wheel level
					float wheelPercLevelSpeeds = wheelLevelSpeedPercents[i] / wheelLevelsCount[i];
					wheelPercLevelSpeeds = Mathf.Clamp(wheelPercLevelSpeeds, minParamValue, maxParamValue);

					if (wheelLevelsTorques[i] != wheelPercLevelSpeeds)
					{
						EventManager.Instance.SetParameter(wheelLevelsEvents[i], "EngineForce", wheelPercLevelSpeeds, this.gameObject);
						wheelLevelsTorques[i] = wheelPercLevelSpeeds;
					}

					m_isTargetRobotMotorized = true;
				}
			}
			
			if (lastTotalRPMPercent != totalRPMPercent)
			{
				EventManager.Instance.SetParameter(wheelsMachineEvent, "EngineRPM", totalRPMPercent, this.gameObject);
				lastTotalRPMPercent = totalRPMPercent;
			}
			

			if (lastTotalTorquePercent != totalTorquePercent)
			{
				EventManager.Instance.SetParameter(wheelsMachineEvent, "EngineForce", totalTorquePercent, this.gameObject);
				lastTotalTorquePercent = totalTorquePercent;
			}
		}
		else nextUpdateCheckTime -= Time.deltaTime;
	}

	void OnDestroy()
	{
		// Nothing is posted when no EventManager instance exists.
		if (EventManager.Instance == null) return;
		if (hasStarted == true)
		{
			EventManager.Instance.PostEvent(wheelsMachineEvent, EventAction.StopSound, null, this.gameObject);
		}
		
		for (int level = 0; level < wheelLevelsEvents.Length; level++)
		{
			if (wheelLevelsCount[level] > 0)
			{
				EventManager.Instance.PostEvent(wheelLevelsEvents[level], EventAction.StopSound, null, this.gameObject);
			}
		}
	}

	void InitEvents()
	{
		wheelsMachineEvent = "WE_Rover_Engine";

		wheelLevelsEvents[0] = "WE_Rover_Engine_1";
		wheelLevelsEvents[1] = "WE_Rover_Engine_2";
		wheelLevelsEvents[2] = "WE_Rover_Engine_3";
		wheelLevelsEvents[3] = "WE_Rover_Engine_4";
		wheelLevelsEvents[4] = "WE_Rover_Engine_5";
	}
}
