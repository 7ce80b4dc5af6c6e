/*
 * Makes a newly built part appear in two phases. Start swaps every child material to a fading
 * shader, sets its float property to 1 and shrinks the outermost renderers to zero scale. Update
 * first scales those renderers back up over ScaleUpDuration, then lowers the float from 1 to 0
 * over FadeFromWhiteDuration. Finally it restores scales and original shaders and removes itself.
 * Awake zeroes both durations, so the setters must be called after AddComponent and before Start.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public sealed class FadeInMachinePart : MonoBehaviour
{
	/// <summary>
	/// Keyed by the per-renderer material instances from renderer.materials, so restoring puts each
	/// instance back on its own shader.
	/// </summary>
	private Dictionary<Material, Shader> originalShaders = new Dictionary<Material, Shader>();

	private Renderer[] childRenderers = new Renderer[0];

	private List<Renderer> childrenToScaleUp = new List<Renderer>();

	private List<Vector3> originalScales = new List<Vector3>();

	private float _progressFraction;

	private float _fadeStartTime;

	private Shader _fadingShader;

	private float _fadeFromWhiteDuration;

	private float _scaleUpDuration;

	private Shader ShaderToFadeTo()
	{
		return this._fadingShader;
	}

	public Shader FadingShader
	{
		set
		{
			this._fadingShader = value;
		}
	}

	public float FadeFromWhiteDuration
	{
		set
		{
			this._fadeFromWhiteDuration = value;
		}
	}

	public float ScaleUpDuration
	{
		set
		{
			this._scaleUpDuration = value;
		}
	}

	private void Awake()
	{
		this.FadeFromWhiteDuration = 0f;
		this.ScaleUpDuration = 0f;
	}

	private void Start()
	{
		// With no fading shader assigned, nothing is swapped or shrunk.
		if (this.ShaderToFadeTo() != null)
		{
			this.childrenToScaleUp = new List<Renderer>();
			this.originalScales = new List<Vector3>();
			this.childRenderers = base.GetComponentsInChildren<Renderer>();
			this.originalShaders = new Dictionary<Material, Shader>();
			Renderer[] array = this.childRenderers;
			for (int i = 0; i < array.Length; i++)
			{
				Renderer renderer = array[i];
				Material[] materials = renderer.materials;
				for (int j = 0; j < materials.Length; j++)
				{
					Material material = materials[j];
					this.originalShaders.Add(material, material.shader);
					material.shader = this.ShaderToFadeTo();
					material.SetFloat(ResourceStrings.DecodeString(-1506103328), 1f);
				}
				// Renderers nested under another mesh are skipped because they already grow with
				// their scaled parent; scaling them as well would compound the effect.
				if (!this.rendererParentNotMesh(renderer))
				{
					this.childrenToScaleUp.Add(renderer);
					this.originalScales.Add(renderer.transform.localScale);
					renderer.transform.localScale = Vector3.zero;
				}
			}
		}
	}

	/// <summary>
	/// Walks up from the renderer's parent until it reaches this object or a transform that has a
	/// MeshRenderer. It returns true only when a mesh ancestor stopped the walk.
	/// </summary>
	private bool rendererParentNotMesh(Renderer renderer)
	{
		Transform transform = (renderer.transform == base.transform) ? base.transform : renderer.transform.parent;
		while (!(transform == base.transform) && transform.GetComponent<MeshRenderer>() == null)
		{
			transform = transform.parent;
		}
		return !(transform == base.transform);
	}

	private void Update()
	{
		// Despite its name, this field holds the elapsed time since the effect began.
		this._fadeStartTime += Time.deltaTime;
		// Example with scale-up 0.5 s and fade 1 s: at 0.25 s parts are at half scale. At 1.0 s
		// the float is 1 - (1.0 - 0.5) / 1 = 0.5. From 1.5 s everything is restored.
		if (this._fadeStartTime < this._scaleUpDuration)
		{
			this._progressFraction = this._fadeStartTime / this._scaleUpDuration;
			for (int i = 0; i < this.childrenToScaleUp.Count; i++)
			{
				this.childrenToScaleUp[i].transform.localScale = this.originalScales[i] * this._progressFraction;
			}
		}
		else if (this._fadeStartTime < this._scaleUpDuration + this._fadeFromWhiteDuration)
		{
			this._progressFraction = (this._fadeStartTime - this._scaleUpDuration) / this._fadeFromWhiteDuration;
			Renderer[] array = this.childRenderers;
			for (int j = 0; j < array.Length; j++)
			{
				Renderer renderer = array[j];
				// A renderer destroyed during the effect is skipped.
				if (renderer != null)
				{
					Material[] materials = renderer.materials;
					for (int k = 0; k < materials.Length; k++)
					{
						Material material = materials[k];
						material.SetFloat(ResourceStrings.DecodeString(-1506103328), 1f - this._progressFraction);
					}
				}
			}
		}
		else
		{
			for (int l = 0; l < this.childrenToScaleUp.Count; l++)
			{
				this.childrenToScaleUp[l].transform.localScale = this.originalScales[l];
			}
			using (Dictionary<Material, Shader>.Enumerator enumerator = this.originalShaders.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					KeyValuePair<Material, Shader> keyValuePair = enumerator.Current;
					keyValuePair.Key.shader = keyValuePair.Value;
				}
			}
			// Only this component is destroyed; the part stays.
			UnityEngine.Object.Destroy(this);
		}
	}
}
