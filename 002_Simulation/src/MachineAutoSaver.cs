/*
 * Saves the machine model from cubeEventHub when it has unsaved cube changes. Each cube disconnect
 * or removal bumps a pending-change counter. Opening certain GUI screens, a SaveThen call, or a
 * world switch (silently, when auto-save is enabled) turns those changes into a save request.
 * _isSaving marks a save in flight, and every answer path clears it.
 */
using System;
using System.Collections;
using Svelto.Context;
using Svelto.IoC;
using Svelto.ServiceLayer;
using Svelto.Tasks;

internal sealed class MachineAutoSaver : InjectableBehaviour, IWaitForFrameworkDestruction
{
	private bool _isSaving;
	private int _pendingChanges;

	public event Action MachineSaved = delegate { };
	/// <summary>
	/// Collects SaveThen callbacks while a save runs; they run only on Success and are reset after
	/// every non-silent result.
	/// </summary>
	private event Action SaveFinished = delegate { };

	[Inject]
	public CubeDisconnector cubeDisconnector { private get; set; }

	[Inject]
	public IServiceRequestFactory serviceFactory { private get; set; }

	[Inject]
	public CubeEventHub cubeEventHub { private get; set; }

	[Inject]
	public IDispatchWorldSwitching worldSwitching { private get; set; }

	[Inject]
	public FrameworkEvents frameworkEvents { private get; set; }

	[Inject]
	public GuiScreenManager guiScreenManager { private get; set; }

	public void OnDependenciesInjected()
	{
		if (cubeDisconnector != null)
		{
			cubeDisconnector.AddCubeDisconnectedListener(OnCubeChanged);
			cubeDisconnector.AddCubeRemovedListener(OnCubeChanged);
		}
		// SaveBeforeWorldSwitch() only creates the iterator here; its body, including the
		// pending-change check, runs when the switch iterates it.
		worldSwitching.OnWorldIsSwitching.Add(SaveBeforeWorldSwitch());
		if (guiScreenManager != null)
		{
			guiScreenManager.AddStateListener(OnGuiStateChanged);
		}
	}

	public void OnFrameworkDestroyed()
	{
		if (guiScreenManager != null)
		{
			guiScreenManager.RemoveStateListener(OnGuiStateChanged);
		}
		if (cubeDisconnector != null)
		{
			cubeDisconnector.RemoveCubeDisconnectedListener(OnCubeChanged);
			cubeDisconnector.RemoveCubeRemovedListener(OnCubeChanged);
		}
	}

	public void SaveThen(Action onComplete)
	{
		TaskRunner.Instance.Run(SaveWhenIdle(onComplete));
	}

	private void OnGuiStateChanged()
	{
		// Screen changes with nothing pending never start a save.
		if (_pendingChanges <= 0)
		{
			return;
		}
		switch (guiScreenManager.GetOpenScreen())
		{
			case GuiScreens.Garage:
			case GuiScreens.RobotShop:
			case GuiScreens.PauseMenu:
			case GuiScreens.EnterPlanetDialogue:
			case GuiScreens.CubeDepot:
				SaveMachine(false);
				break;
		}
	}

	private IEnumerator SaveWhenIdle(Action onComplete)
	{
		// Waits one yield at a time until the current save's answer clears _isSaving, so this path
		// does not start a save on top of one in flight.
		while (_isSaving)
		{
			yield return null;
		}
		// An unknown robot class forces a save even with no pending changes; otherwise, with
		// nothing to save, onComplete runs at once.
		if (_pendingChanges > 0 || frameworkEvents.GetRobotClass() == RobotClass.unknown)
		{
			SaveFinished += onComplete;
			SaveMachine(false);
		}
		else
		{
			onComplete();
		}
	}

	private ITask SaveMachine(bool silent)
	{
		// The counter is cleared before the request, so cube changes that arrive during the save
		// count toward the next one.
		_pendingChanges = 0;
		_isSaving = true;
		SaveMachineService service = serviceFactory.Create<SaveMachineService, SaveMachineDependency>(new SaveMachineDependency(cubeEventHub.GetMachineModel()));
		if (!silent)
		{
			service.SetAnswer(new ServiceAnswer<int>(delegate(int result)
			{
				Print.Log(ResourceStrings.DecodeString(-1506112064));
				_isSaving = false;
				switch ((MachineSaveResult)result)
				{
					case MachineSaveResult.Success:
						MachineSaved();
						SaveFinished();
						break;
					case MachineSaveResult.InsufficientCubes:
						ShowSaveError(RequestKind.SAVE_ERROR_INSUFFICIENT_CUBES);
						break;
					case MachineSaveResult.InsufficientCpu:
						ShowSaveError(RequestKind.SAVE_ERROR_INSUFFICIENT_CPU);
						break;
					case MachineSaveResult.TooManyWeaponTypes:
						ShowSaveError(RequestKind.SAVE_ERROR_TOO_MANY_WEAPON_TYPES);
						break;
					case MachineSaveResult.InvalidCubePosition:
						ShowSaveError(RequestKind.SAVE_ERROR_INVALID_CUBE_POSITION);
						break;
					default:
						ShowSaveError(RequestKind.SAVE_ERROR_GENERIC);
						break;
				}
				// Runs after every result, so queued SaveThen callbacks are dropped unless the
				// result was Success, where they already ran.
				SaveFinished = delegate { };
			}, OnSaveFailed));
		}
		else
		{
			// Silent saves ignore the result code: no MachineSaved and no error window, only
			// _isSaving cleared.
			service.SetAnswer(new ServiceAnswer<int>(OnSilentSaveCompleted, OnSilentSaveFailed));
		}
		service.Execute();
		return service as ITask;
	}

	private static void ShowSaveError(RequestKind errorKind)
	{
		string title = StringTable.Instance.GetTitle(errorKind);
		string body = StringTable.Instance.GetBody(errorKind);
		string button = ResourceStrings.DecodeString(-1506112068);
		ErrorWindow.ShowErrorWindow(new GenericErrorData(title, body, button, delegate { }));
	}

	private void OnCubeChanged(Cube cube)
	{
		_pendingChanges++;
	}

	private IEnumerator SaveBeforeWorldSwitch()
	{
		if (ConfigFlags.AutoSaveEnabled && _pendingChanges > 0)
		{
			// Wraps the returned save task in an AsyncTask and yields it to the world-switch
			// sequence.
			yield return new AsyncTask(SaveMachine(true));
		}
		else
		{
			yield return null;
		}
	}

	private void OnSaveFailed(ServiceBehaviour behaviour)
	{
		_isSaving = false;
		ErrorWindow.ShowStandardErrorWindow(behaviour);
	}

	private void OnSilentSaveCompleted(int result)
	{
		_isSaving = false;
	}

	private void OnSilentSaveFailed(ServiceBehaviour behaviour)
	{
		_isSaving = false;
	}
}
