/*
 * Switches the player's cameras between a normal view and a zoomed aim view. HandleCharacterInput
 * reads one input channel, in hold or toggle mode. It sets cameraMode, and only when the mode
 * changes it hides or shows the machine's renderers and widgets, sets every cached camera's field
 * of view, applies or restores cull distances and notifies listeners. The spawn listener
 * registered in OnDependenciesInjected must fire before input arrives, because it fills the
 * camera, renderer and widget caches and wires the fire timing callbacks. Those callbacks control
 * canZoom, and DisableZoom forces the view back to DEFAULT_CAMERA.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Framework.ES;
using Svelto.Context;
using Svelto.IoC;
using UnityEngine;

internal sealed class AimZoomController : InjectableBehaviour, CharacterInputComponent, IComponent, IInputComponent, IWaitForFrameworkDestruction
{
	/// <summary>
	/// Both fields of view start at 60, so the ratio stays 1 until CacheCameras reads the real
	/// default. The empty delegate lets onAimStateChanged be invoked without a null check.
	/// </summary>
	public AimZoomController()
	{
		this.defaultFieldOfView = 60f;
		this.zoomFieldOfView = 60f;
		this.canZoom = true;
		this.zoomRatio = 1f;
		this.cullDistanceOverride = new CullDistanceOverride();
		this.onAimStateChanged = delegate { };
	}

	/// <summary>
	/// Synchronized takes a lock on this instance, so two threads adding or removing listeners at
	/// once cannot overwrite each other's rebuilt delegate chain.
	/// </summary>
	[MethodImpl(MethodImplOptions.Synchronized)]
	public void AddAimStateListener(Action<ed, float> listener)
	{
		this.onAimStateChanged = (Action<ed, float>)Delegate.Combine(this.onAimStateChanged, listener);
	}

	[MethodImpl(MethodImplOptions.Synchronized)]
	public void RemoveAimStateListener(Action<ed, float> listener)
	{
		this.onAimStateChanged = (Action<ed, float>)Delegate.Remove(this.onAimStateChanged, listener);
	}

	[Inject]
	public BoundsCalculator BoundsCalculator
	{
		private get
		{
			return this.boundsCalculator;
		}
		set
		{
			this.boundsCalculator = value;
		}
	}

	[Inject]
	public MachineSpawner MachineSpawner
	{
		private get
		{
			return this.machineSpawner;
		}
		set
		{
			this.machineSpawner = value;
		}
	}

	[Inject]
	public ec UserSettings
	{
		private get
		{
			return this.userSettings;
		}
		set
		{
			this.userSettings = value;
		}
	}

	private void SetZoomFactor(float value)
	{
		this.zoomFactor = value;
	}

	/// <summary>
	/// Returns zoomFactor, which UpdateFieldOfView sets to the square of zoomRatio, not zoomRatio
	/// itself.
	/// </summary>
	public float GetZoomRatio()
	{
		return this.zoomFactor;
	}

	public bool IsAiming()
	{
		return this.cameraMode == ed.TOP_CAMERA;
	}

	/// <summary>
	/// Toggle or hold behaviour is read from UserSettings.cei() only here, so a later change to
	/// that setting does not reach this instance.
	/// </summary>
	public void OnDependenciesInjected()
	{
		this.MachineSpawner.AddSpawnListener(new Action<GameObject>(this.OnMachineSpawned));
		this.SetZoomFactor(1f);
		this.isToggleMode = this.UserSettings.cei();
	}

	/// <summary>
	/// A new delegate for the same method and target compares equal to the one added earlier, so it
	/// removes the original subscription.
	/// </summary>
	public void OnFrameworkDestroyed()
	{
		if (this.MachineSpawner != null)
		{
			this.MachineSpawner.RemoveSpawnListener(new Action<GameObject>(this.OnMachineSpawned));
		}
		if (this.fireTiming != null)
		{
			this.fireTiming.__nfd22f8c8a81f670efa4aaa6e(new Action(this.DisableZoom));
		}
	}

	/// <summary>
	/// Channel 7 drives zoom. A request enters TOP_CAMERA only while canZoom is true; otherwise the
	/// current mode is kept. No request always returns to DEFAULT_CAMERA, and the refresh steps and
	/// listeners run only on an actual change.
	/// </summary>
	public void HandleCharacterInput(InputCharacterData input)
	{
		bool zoomRequested = this.ReadZoomInput(input.data[7]);
		ed previousMode = this.cameraMode;
		if (zoomRequested)
		{
			if (this.canZoom)
			{
				this.cameraMode = ed.TOP_CAMERA;
			}
		}
		else
		{
			this.cameraMode = ed.DEFAULT_CAMERA;
		}
		if (previousMode != this.cameraMode)
		{
			this.UpdateVisibility();
			this.UpdateFieldOfView();
			this.UpdateCullDistances();
			this.onAimStateChanged(this.cameraMode, this.zoomRatio);
		}
	}

	/// <summary>
	/// In hold mode the result is value &gt; 0. In toggle mode only a fresh press flips the mode,
	/// and anything else repeats the current mode. Trace: in DEFAULT a press returns true (TOP).
	/// Holding returns cameraMode == TOP, which is true. Releasing also returns true. The next
	/// fresh press returns cameraMode == DEFAULT, which is false, so the view leaves aim.
	/// </summary>
	private bool ReadZoomInput(float value)
	{
		bool pressed = value > 0f;
		if (this.isToggleMode)
		{
			if (!this.wasZoomPressed && pressed)
			{
				pressed = (this.cameraMode == ed.DEFAULT_CAMERA);
			}
			else
			{
				pressed = (this.cameraMode == ed.TOP_CAMERA);
			}
		}
		// The raw state is stored after the toggle logic, so the next call can detect a fresh
		// press edge.
		this.wasZoomPressed = (value > 0f);
		return pressed;
	}

	/// <summary>
	/// Destroyed Unity objects compare equal to null. Such entries are swap-removed, and the index
	/// steps back so the element moved into slot i is still checked; list order is not kept.
	/// </summary>
	private void UpdateVisibility()
	{
		bool visible = !this.IsAiming();
		for (int i = 0; i < this.renderers.Count; i++)
		{
			if (this.renderers[i] != null)
			{
				this.renderers[i].enabled = visible;
			}
			else
			{
				GameObjectUtils.RemoveAtSwap<Renderer>(this.renderers, i--);
			}
		}
		for (int j = 0; j < this.widgets.Count; j++)
		{
			if (this.widgets[j] != null)
			{
				this.widgets[j].enabled = visible;
			}
			else
			{
				GameObjectUtils.RemoveAtSwap<UIWidget>(this.widgets, j--);
			}
		}
	}

	private void UpdateFieldOfView()
	{
		float fieldOfView = this.defaultFieldOfView;
		if (this.IsAiming())
		{
			fieldOfView = this.zoomFieldOfView;
		}
		for (int i = 0; i < this.cameras.Length; i++)
		{
			this.cameras[i].fieldOfView = fieldOfView;
		}
		this.zoomRatio = this.defaultFieldOfView / fieldOfView;
		this.SetZoomFactor(this.zoomRatio);
		this.SetZoomFactor(this.GetZoomRatio() * this.GetZoomRatio());
	}

	private void UpdateCullDistances()
	{
		// Any mode other than DEFAULT_CAMERA applies the override.
		if (this.cameraMode != ed.DEFAULT_CAMERA)
		{
			this.cullDistanceOverride.ApplyCullDistances();
		}
		else
		{
			this.cullDistanceOverride.RestoreCullDistances();
		}
	}

	/// <summary>
	/// Each spawn replaces the renderer and widget lists and includes inactive children. The
	/// cameras are cached only on the first spawn.
	/// </summary>
	private void OnMachineSpawned(GameObject machine)
	{
		this.CacheCameras();
		this.renderers = new List<Renderer>(machine.GetComponentsInChildren<Renderer>(true));
		this.widgets = new List<UIWidget>(machine.GetComponentsInChildren<UIWidget>(true));
		// Zoom stays blocked after every spawn until the fire timing callback sets canZoom. If the
		// rigidbody's object has no FireTimingMonoBehaviour, nothing here sets it back to true.
		this.canZoom = false;
		Rigidbody rigidbody = machine.GetComponentInChildren<Rigidbody>();
		FireTimingMonoBehaviour fireTimingBehaviour = rigidbody.GetComponent<FireTimingMonoBehaviour>();
		if (fireTimingBehaviour != null)
		{
			this.fireTiming = fireTimingBehaviour.rcx;
			this.SetZoomFieldOfView(this.fireTiming);
			this.fireTiming.__naca8a663e1a5ddfec9230997(new Action(this.DisableZoom));
			this.fireTiming.__n2c9625697dfaf377e28fdc3d(new Action(delegate
			{
				this.canZoom = this.fireTiming.__n0a9ce4913f52856f8f33b441();
			}));
		}
	}

	/// <summary>
	/// A null timing makes the zoom view equal the default view, so aiming changes no field of view
	/// and the ratio stays 1.
	/// </summary>
	private void SetZoomFieldOfView(FireTiming timing)
	{
		if (timing != null)
		{
			this.zoomFieldOfView = timing.__n1a9eb7fc5e633c0a99876639();
		}
		else
		{
			this.zoomFieldOfView = this.defaultFieldOfView;
		}
	}

	/// <summary>
	/// Runs the same refresh sequence as HandleCharacterInput, but only if currently aiming.
	/// canZoom is cleared in every case.
	/// </summary>
	private void DisableZoom()
	{
		Print.Log(ResourceStrings.DecodeString(-1506037928));
		this.canZoom = false;
		if (this.IsAiming())
		{
			this.cameraMode = ed.DEFAULT_CAMERA;
			this.UpdateVisibility();
			this.UpdateFieldOfView();
			this.UpdateCullDistances();
			this.onAimStateChanged(this.cameraMode, this.zoomRatio);
		}
	}

	/// <summary>
	/// Runs once. The default field of view comes from the first camera found under Camera.main,
	/// inactive cameras included.
	/// </summary>
	private void CacheCameras()
	{
		if (this.cameras == null)
		{
			this.cameras = Camera.main.gameObject.GetComponentsInChildren<Camera>(true);
			this.defaultFieldOfView = this.cameras[0].fieldOfView;
		}
	}

	private float defaultFieldOfView;

	private float zoomFieldOfView;

	private ed cameraMode;

	private bool canZoom;

	private float zoomRatio;

	private bool isToggleMode;

	private bool wasZoomPressed;

	private List<Renderer> renderers;

	private List<UIWidget> widgets;

	private Camera[] cameras;

	private CullDistanceOverride cullDistanceOverride;

	private FireTiming fireTiming;

	private Action<ed, float> onAimStateChanged;

	private BoundsCalculator boundsCalculator;

	private MachineSpawner machineSpawner;

	private ec userSettings;

	private float zoomFactor;
}
