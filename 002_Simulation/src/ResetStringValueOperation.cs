using System;
using System.Collections.Generic;
using ExitGames.Client.Photon;

/// <summary>
/// Photon operation 0: sends a string as parameter 1.
/// </summary>
internal sealed class ResetStringValueOperation : ActionCallbackBase
{
  private string _value;

  public ResetStringValueOperation(string value, Action onSuccess, Action<ErrorCode, string> onFailure)
    : base(onSuccess, onFailure)
  {
    this._value = value;
  }

  public override byte GetOperationCode()
  {
    return 0;
  }

  protected override OperationRequest CreateRequest()
  {
    OperationRequest request = new OperationRequest();
    request.OperationCode = this.GetOperationCode();
    Dictionary<byte, object> parameters = new Dictionary<byte, object>();
    parameters[1] = this._value;
    request.Parameters = parameters;
    return request;
  }

  protected override void HandleResponse(OperationResponse response)
  {
    // Only return code 0 reports success.
    if (response.ReturnCode == 0)
      this.RaiseSuccess();
  }
}
