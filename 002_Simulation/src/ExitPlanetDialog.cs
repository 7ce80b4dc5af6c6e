/*
 * Runs a confirm-or-cancel dialog for leaving. Once dependencies are injected it builds an
 * ExitPlanetModel and has the container inject it. Start pushes a free cursor mode. A Confirm or
 * Cancel button message pops that mode and destroys the dialog, and Confirm first calls the
 * model's Exit. Each dialog pushes once and pops once, which keeps the cursor-mode stack balanced.
 */
using Svelto.Communication.SignalChain;
using Svelto.IoC;
using System;
using UnityEngine;

public sealed class ExitPlanetDialog : MonoBehaviour, InjectableBehaviour, IChainListener
{
	private IContainer _container;

	private ICursorMode _cursorMode;

	private ExitPlanetModel _exitControl;

	[Inject]
	public ICursorMode cursorMode
	{
		private get
		{
			return this._cursorMode;
		}
		set
		{
			this._cursorMode = value;
		}
	}

	[Inject]
	public IContainer container
	{
		private get
		{
			return this._container;
		}
		set
		{
			this._container = value;
		}
	}

	public void OnDependenciesInjected()
	{
		this._exitControl = new ExitPlanetModel();
		this.container.Inject<ExitPlanetModel>(this._exitControl);
	}

	public void Listen<T>(T message)
	{
		// Only ButtonType messages count, and any other message is ignored. The value goes through
		// Convert.ToInt32 because the generic T cannot be cast straight to the enum.
		if (message is ButtonType)
		{
			ButtonType buttonType = (ButtonType)Convert.ToInt32(message);
			if (buttonType == ButtonType.Confirm)
			{
				this.ConfirmClickHandle();
			}
			if (buttonType == ButtonType.Cancel)
			{
				this.CancelClickHandle();
			}
		}
	}

	private void Start()
	{
		this.showCursor();
	}

	private void ConfirmClickHandle()
	{
		this._exitControl.Exit();
		this.showClose();
	}

	private void CancelClickHandle()
	{
		this.showClose();
	}

	private void showCursor()
	{
		this.cursorMode.PushFreeMode();
	}

	private void showClose()
	{
		this.cursorMode.PopFreeMode();
		base.gameObject.SetActive(false);
		UnityEngine.Object.Destroy(base.gameObject);
	}
}
