/*
 * Darkens a machine part by driving the "_HP1" float of every material under it that has that
 * property. A value of 1 means undamaged, and lower values follow the health percent. One of the
 * Initialize overloads collects the materials. After that, InstantDamage, SetHealth and
 * InstantRepair set the value at once, while PlayDamageAnimation and PlayRepairAnimation run a
 * TaskRunner coroutine that eases it over desaturationDuration. The two animations share
 * repairTimeOffset and fadingHealthColorTask, and a finished repair removes this component, which
 * raises OnMachinePartDarkenerDestroyed.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Svelto.Tasks;

public class MachinePartDarkener : MonoBehaviour 
{
	public const float MAX_HEALTH_PERCENT = 0.2f;

	float desiredValue;

	List<Transform> disablingMeshes;
	List<Material> materialsToDarken;

	float currentHealth;
	float repairTimeOffset;

	float desaturationDuration;
	float scalingDuration;

	TaskRoutine fadingHealthColorTask;

	public System.Action OnMachinePartDarkenerDestroyed = delegate{};

	public MachinePartDarkener()
	{
		this.materialsToDarken = new List<Material>();
	}

	public void Initialize()
	{
		Renderer[] renderers = this.GetComponentsInChildren<Renderer>();

		foreach (Renderer renderer in renderers)
		{
			foreach (Material mat in renderer.materials)
			{
				if (mat.HasProperty("_HP1") == true)
				{
					materialsToDarken.Add(mat);

					mat.SetFloat("_HP1",1);
				}
			}
		}
	}

	/// <summary>
	/// Materials are appended on each call, so calling both overloads lists them twice. Particle
	/// systems found under the part are destroyed here.
	/// </summary>
	public void Initialize(float fadeColorDuration, float scaleUpDuration, float healthPercent)
	{
		this.desaturationDuration = fadeColorDuration;
		this.scalingDuration = scaleUpDuration;
		this.currentHealth = healthPercent;

		disablingMeshes = new List<Transform>();
		
		Renderer[] renderers = this.GetComponentsInChildren<Renderer>();

		foreach (Renderer renderer in renderers)
		{
			foreach (Material mat in renderer.materials)
			{
				if (mat.HasProperty("_HP1") == true)
				{
					materialsToDarken.Add(mat);
					
					mat.SetFloat("_HP1", healthPercent);
				}
			}

			if (SelfOrParentRendererIsMeshRenderer(renderer) == false)
				disablingMeshes.Add(renderer.transform);
		}
		
		{
			ParticleSystem[] particles = this.GetComponentsInChildren<ParticleSystem>();
			
			foreach (ParticleSystem particle in particles)
			{
				Destroy(particle);
			}
		}
	}
	
	/// <summary>
	/// Walks up from the renderer's parent until it meets a MeshRenderer, this transform or the top
	/// of the hierarchy, and returns false only when it reached this transform. A renderer sitting
	/// on this object itself never meets this transform on the way up, so it returns true.
	/// </summary>
	bool SelfOrParentRendererIsMeshRenderer(Renderer renderer)
	{
		Transform ptr = renderer.transform.parent;
			
		while (ptr != null && ptr != this.transform && ptr.GetComponent<MeshRenderer>() == null)
			ptr = ptr.transform.parent;
			
		return (ptr != this.transform);
	}

	public void InstantDamage()
	{
		if (fadingHealthColorTask != null)
		{
			fadingHealthColorTask.Stop();
			fadingHealthColorTask = null;
		}

		foreach (Material matToDarken in materialsToDarken)
		{
			matToDarken.SetFloat("_HP1", currentHealth);
		}
	}

	public void SetHealth(float healthPercent)
	{
		foreach (Material matToDarken in materialsToDarken)
		{
			matToDarken.SetFloat("_HP1", healthPercent);
		}
	}

	public void InstantRepair()
	{
		foreach (Material matToDarken in materialsToDarken)
		{
			matToDarken.SetFloat("_HP1", 1f);
		}

		// A running animation adds deltaTime to this value on its next step and so takes its final
		// branch at once.
		repairTimeOffset = desaturationDuration;
	}

	public void PlayDamageAnimation()
	{
		if (fadingHealthColorTask != null)
			fadingHealthColorTask.Stop();

		repairTimeOffset = 0f;
		
		fadingHealthColorTask = TaskRunner.Instance.CreateTask(PlayDamageAnimationCoroutine());
		fadingHealthColorTask.Start();
	}

	/// <summary>
	/// Example with desaturationDuration 1, scalingDuration 0.2 and health 0.4: at 0.6 seconds
	/// desiredValue is 0.4 × 0.6 = 0.24, so "_HP1" is 0.76. At the end it is set to the health
	/// value.
	/// </summary>
	IEnumerator PlayDamageAnimationCoroutine()
	{
		while (true)
		{
			repairTimeOffset += Time.deltaTime;
			
			if (repairTimeOffset < desaturationDuration)
			{
				desiredValue = (repairTimeOffset - scalingDuration) / desaturationDuration * (1 - this.currentHealth);
				
				foreach (Material matToDarken in materialsToDarken)
				{
					matToDarken.SetFloat("_HP1", 1 - desiredValue);
				}
				
				yield return null;
			}
			else
			{
				foreach (Material matToDarken in materialsToDarken)
				{
					matToDarken.SetFloat("_HP1", this.currentHealth);
				}

				break;
			}
		}
	}

	/// <summary>
	/// Stays true after an animation finishes, since only InstantDamage and OnDestroy clear the
	/// task.
	/// </summary>
	public bool HasAnimationStarted()
	{
		return (this.fadingHealthColorTask != null);
	}

	public void PlayRepairAnimation()
	{
		// InstantDamage stops the running task and applies the damaged value, so the repair starts
		// from currentHealth.
		if (fadingHealthColorTask != null)
			InstantDamage();

		repairTimeOffset = 0f;

		fadingHealthColorTask = TaskRunner.Instance.CreateTask(PlayRepairAnimationCoroutine());
		
		fadingHealthColorTask.Start();
	}
	
	IEnumerator PlayRepairAnimationCoroutine()
	{
		while (true)
		{
			repairTimeOffset += Time.deltaTime;

			if (repairTimeOffset < desaturationDuration)
			{
				desiredValue = repairTimeOffset / desaturationDuration * (1 - this.currentHealth);
				
				foreach (Material matToDarken in materialsToDarken)
				{
					matToDarken.SetFloat("_HP1", this.currentHealth + desiredValue);
				}

				yield return null;
			}	
			else
			{
				foreach (Material matToDarken in materialsToDarken)
				{
					desiredValue = 1 - this.currentHealth;
					matToDarken.SetFloat("_HP1", 1f);
				}
	
				// Destroying the component runs OnDestroy, which invokes the destroyed callback.
				Destroy(this);
				break;
			}
		}
	}

	void OnDestroy()
	{
		OnMachinePartDarkenerDestroyed();

		if (fadingHealthColorTask != null)
		{
			fadingHealthColorTask.Stop();
			fadingHealthColorTask = null;
		}
	}
}
