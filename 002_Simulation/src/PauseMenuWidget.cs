/*
 * Pause menu view driven by an injected controller. On Start it hands itself to the controller and
 * hides. Button messages from the signal chain go to the controller, which calls Show, Hide and
 * ShowConfirmQuitDialog back.
 */
using System;
using Svelto.Communication.SignalChain;
using Svelto.IoC;
using UnityEngine;

public sealed class PauseMenuWidget : MonoBehaviour, IChainListener
{
	[Inject]
	public IPauseMenuController pauseMenuController { private get; set; }

	public void Listen<T>(T message)
	{
		if (message is ButtonType)
		{
			ButtonType button = (ButtonType)Convert.ToInt32(message);
			this.pauseMenuController.Clicked(button);
		}
	}

	private void Start()
	{
		this.pauseMenuController.pauseMenu = this;
		this.Hide();
	}

	/// <summary>
	/// Activates only the panel for the menu type; every type other than SinglePlayer and Spectator
	/// uses pauseMenuObject. The quit dialog always starts closed.
	/// </summary>
	public void Show(MenuType state)
	{
		this._showing = true;
		if (state == MenuType.SinglePlayer)
		{
			this.singlePlayerPauseMenuObject.SetActive(true);
		}
		else if (state == MenuType.Spectator)
		{
			this.spectatorPauseMenuObject.SetActive(true);
		}
		else
		{
			this.pauseMenuObject.SetActive(true);
		}
		this.quitConfirmDialog.SetActive(false);
	}

	public void Hide()
	{
		this._showing = false;
		this.singlePlayerPauseMenuObject.SetActive(false);
		this.spectatorPauseMenuObject.SetActive(false);
		this.pauseMenuObject.SetActive(false);
		this.quitConfirmDialog.SetActive(false);
	}

	public bool IsActive()
	{
		return this._showing;
	}

	public void ShowConfirmQuitDialog(bool show)
	{
		this.quitConfirmDialog.SetActive(show);
	}

	public GameObject pauseMenuObject;

	public GameObject quitConfirmDialog;

	public GameObject singlePlayerPauseMenuObject;

	public GameObject spectatorPauseMenuObject;

	private bool _showing;
}
