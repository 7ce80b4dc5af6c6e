/*
 * When the application regains focus while the cursor mode is absent or at mode 0, a coroutine
 * locks the cursor at the end of two consecutive frames rather than once.
 */
using Svelto.IoC;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public sealed class ForceCursorLock : MonoBehaviour
{
	private ICursorMode _cursorMode;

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

	private void OnApplicationFocus(bool focus)
	{
		// A null cursorMode counts the same as mode 0, so the lock also happens before injection.
		if (focus && (this.cursorMode == null || this.cursorMode.currentMode == 0))
		{
			base.StartCoroutine(this.CheckCursorState());
		}
	}

	private IEnumerator CheckCursorState()
	{
		for (int framesRemaining = 2; framesRemaining > 0; framesRemaining--)
		{
			Screen.lockCursor = true;
			yield return new WaitForEndOfFrame();
		}
	}
}
