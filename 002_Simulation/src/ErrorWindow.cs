/*
 * Lazily builds one shared error dialogue from a prefab, logs each error body to the server
 * client's error log, and opens the dialogue. Init must run before any show call. It resets the
 * cached dialogue, so the next show builds a new one.
 */
using System;
using Svelto.Context;
using Svelto.ServiceLayer;
using UnityEngine;

public static class ErrorWindow
{
	static GameObjectFactory _factory;

	static GenericErrorDialogue _errorDialogue;
	
	public static void Init(GameObjectFactory factory)
	{
		GenericErrorCatch.Refresh();
		
		_factory = factory;

		_errorDialogue = null;
	}

	static void InitErrorWindow()
	{
		if (_errorDialogue == null)
		{
			GameObject instance = _factory.Build(Prefabs.GenericError);
			_errorDialogue = instance.GetComponent<GenericErrorDialogue>();
		}
	}

	public static void ShowStandardErrorWindow(ServiceBehaviour behaviour)
	{
		// Retry is checked when clicked, not now, and a null Retry is skipped. Alternative is
		// passed on as given.
		ShowErrorWindow(new GenericErrorData(behaviour.errorTitle, behaviour.errorBody, behaviour.mainText, behaviour.alternativeText, () =>
		{
			if (behaviour.Retry != null)
				behaviour.Retry.Invoke();
		}, behaviour.Alternative));
	}

	public static void ShowErrorWindow(GenericErrorData error)
	{
		ServerConnector.GetInstance().GetClient().ErrorLog.WriteError(error.body, ServerConnector.GetInstance().GetClient().ConnectUserId);
		
		InitErrorWindow();

		Action OKClick = error.onOkClicked;
		// Both buttons are wrapped so the dialogue closes before the caller's handler runs. Those
		// handlers are called without a null check.
		error.onOkClicked = () =>
		{
			_errorDialogue.Close();
			OKClick();
		};

		Action cancelClick = error.onCancelClicked;
		error.onCancelClicked = () =>
		{
			_errorDialogue.Close();
			cancelClick();
		};

		_errorDialogue.Open(error);
	}
}
