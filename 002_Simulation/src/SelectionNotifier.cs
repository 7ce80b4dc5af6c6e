/*
 * Broadcasts selection changes to subscribers. The handler list starts from a shared no-op
 * delegate, so raising never invokes a null delegate.
 */
using System;
using System.Runtime.CompilerServices;
using UnityEngine;

internal sealed class SelectionNotifier
{
	public GameObject selectedObject;

	private Action<GameObject, GameObject> selectionHandlers;

	private static Action<GameObject, GameObject> cachedNoOpHandler;

	public SelectionNotifier()
	{
		if (cachedNoOpHandler == null)
		{
			cachedNoOpHandler = IgnoreSelection;
		}
		selectionHandlers = cachedNoOpHandler;
	}

	[MethodImpl(MethodImplOptions.Synchronized)]
	public void AddSelectionHandler(Action<GameObject, GameObject> handler)
	{
		selectionHandlers += handler;
	}

	[MethodImpl(MethodImplOptions.Synchronized)]
	public void RemoveSelectionHandler(Action<GameObject, GameObject> handler)
	{
		selectionHandlers -= handler;
	}

	public void RaiseSelection(GameObject newSelection)
	{
		// Handlers get the new selection and the current selectedObject. This method does not
		// update selectedObject, so the caller must set it for the next raise to report the right
		// previous selection.
		selectionHandlers(newSelection, selectedObject);
	}

	private static void IgnoreSelection(GameObject newSelection, GameObject previousSelection)
	{
	}
}
