using System;
using System.Collections.Generic;
using ExitGames.Client.Photon;

/// <summary>
/// Photon operation 1: sends a string as parameter 1.
/// </summary>
internal sealed class SetStringValueOperation : ActionCallbackBase
{
  private string _value;

  public SetStringValueOperation(string value, Action onSuccess, Action<ErrorCode, string> onFailure)
    : base(onSuccess, onFailure)
  {
    this._value = value;
  }

  public override byte GetOperationCode()
  {
    return 1;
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
    // A return code of 0 means success. Any other code calls no callback from this method.
    if (response.ReturnCode == 0)
      this.RaiseSuccess();
  }
}
