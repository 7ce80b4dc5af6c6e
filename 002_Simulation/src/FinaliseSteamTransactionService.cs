using System;
using PlayerIOClient;
using Services.Web;
using Svelto.ServiceLayer;

/// <summary>
/// Asks the server to complete a purchase transaction. Inject must be called before the request
/// runs.
/// </summary>
internal sealed class FinaliseSteamTransactionService : BaseService, IServiceRequest<ulong>, PurchaseConfirmation, IAnswerOnComplete, IServiceRequest
{
  private ulong _transactionId;

  public FinaliseSteamTransactionService()
  {
    this._serviceBehaviour = new ServiceBehaviour(RequestKind.FINALISE_STEAM_TRANSACTION, 1);
  }

  public IServiceRequest SetAnswer(IServiceAnswer answer)
  {
    this._answer = answer;
    return this;
  }

  public void Inject(ulong transactionId)
  {
    this._transactionId = transactionId;
  }

  protected override Message SetupMessage()
  {
    // Sends the transaction id as the only argument.
    return Message.Create(ResourceStrings.DecodeString(-1506120781), new object[] { this._transactionId });
  }

  protected override void ParseData(Message message)
  {
    // The reply carries no data, and success is reported only once the callback runs.
    this._onSuccessCallback = new Action(this.OnSuccess);
  }

  private void OnSuccess()
  {
    IServiceAnswer answer = this._answer as IServiceAnswer;
    if (answer != null && answer.succeed != null)
      answer.succeed();
  }
}
