/*
 * Abstract request base that passes its success and error callbacks straight to PhotonRequestBase
 * and adds no behaviour of its own.
 */
using System;
using Svelto.ServiceLayer;
using Svelto.Tasks;
using UnityEngine;

internal abstract class ActionCallbackBase : PhotonRequestBase
{
	public ActionCallbackBase(Action onSuccess, Action<ErrorCode, string> onError) : base(onSuccess, onError)
	{
	}
}
