/*
 * Maintenance popup. Awake unlocks the cursor, SetBodyText fills the label, and SetQuitAction
 * stores the callback that Listen invokes when a ButtonType.QuitGame message arrives; all other
 * messages are ignored. The quit action must be set before that message comes.
 */
using Svelto.Communication.SignalChain;
using UnityEngine;
using System;

public sealed class MaintenanceDialog: MonoBehaviour, IChainListener
{
	//Interns
	public UILabel bodyText;
	Action onQuitButton;
	//Functions
	void Awake()
	{
		if (bodyText == null)
			Debug.LogException(new Exception("Invalid local variable."));
		Screen.lockCursor = false;
	}
	public void Listen<T>(T message)
	{
		HandleMessages(message);
	}
	void HandleMessages(object message)
	{
		if (message is ButtonType)
		{
			var messageComplete = (ButtonType) Convert.ToInt32(message);
			if (messageComplete == ButtonType.QuitGame)
			{
				onQuitButton();
			}
		}
	}
	internal void SetBodyText(string s)
	{
		bodyText.text = s;
	}
	internal void SetQuitAction(Action onLeaveToMainLobby)
	{
		onQuitButton = onLeaveToMainLobby;
	}
}
