/*
 * Builds a Photon OperationRequest with operation code 5 and the room name under parameter key 1.
 * A response with ReturnCode 0 raises success, and other return codes trigger no callback from
 * this class.
 */
using System.Collections.Generic;
using ExitGames.Client.Photon;

internal sealed class UserLoginOperation : ActionCallbackBase
{
    private string _room;

    public UserLoginOperation(string roomName, System.Action success, System.Action<ErrorCode, string> error)
        : base(success, error)
    {
        _room = roomName;
    }

    public override byte GetOperationCode()
    {
        return 5;
    }

    protected override OperationRequest CreateRequest()
    {
        var opr = new OperationRequest();
        opr.OperationCode = GetOperationCode();
        var parameters = new Dictionary<byte, object>();
        parameters[(byte)1] = _room;
        opr.Parameters = parameters;
        return opr;
    }

    protected override void HandleResponse(OperationResponse operationResponse)
    {
        if (operationResponse.ReturnCode == 0)
        {
            RaiseSuccess();
        }
    }
}
