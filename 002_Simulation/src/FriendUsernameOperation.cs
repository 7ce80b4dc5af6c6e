/*
 * Wraps one username in an operation request with code 2, with the name stored under parameter key
 * 1. It reports success through the base class only when the server answers with return code 0.
 */
using System;
using System.Collections.Generic;
using ExitGames.Client.Photon;

internal sealed class FriendUsernameOperation : ActionCallbackBase
{
	private string _username;

	public FriendUsernameOperation(string username, Action onSuccess, Action<ErrorCode, string> onError) : base(onSuccess, onError)
	{
		_username = username;
	}

	public override byte GetOperationCode()
	{
		return 2;
	}

	protected override OperationRequest CreateRequest()
	{
		OperationRequest request = new OperationRequest();
		request.OperationCode = GetOperationCode();
		Dictionary<byte, object> parameters = new Dictionary<byte, object>();
		parameters[1] = _username;
		request.Parameters = parameters;
		return request;
	}

	protected override void HandleResponse(OperationResponse response)
	{
		if (response.ReturnCode == 0)
		{
			RaiseSuccess();
		}
	}
}
