/*
 * Calls Application.OpenURL with the configured url when a Confirm button message reaches this
 * listener through the signal chain; other buttons and an empty url do nothing.
 */
using System;
using Svelto.Communication.SignalChain;
using UnityEngine;

public sealed class OpenURLOnButtonConfirm : MonoBehaviour, IChainListener
{
	public void Listen<T>(T message)
	{
		if (message is ButtonType)
		{
			ButtonType buttonType = (ButtonType)Convert.ToInt32(message);
			if (buttonType == ButtonType.Confirm && this.url != string.Empty)
			{
				Application.OpenURL(this.url);
			}
		}
	}

	public string url = string.Empty;
}
