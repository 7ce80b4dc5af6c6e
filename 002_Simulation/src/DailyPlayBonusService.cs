using PlayerIOClient;
using Services.Web;
using Svelto.ServiceLayer;

internal sealed class DailyPlayBonusService : BaseService, IAnswerOnComplete<BalanceEntry>, IDailyPlayBonusRequest, IServiceRequest
{
  public DailyPlayBonusService()
    : base(RequestKind.DAILY_PLAY_BONUS)
  {
  }

  public IServiceRequest SetAnswer(IServiceAnswer<BalanceEntry> answer)
  {
    this._answer = answer;
    return this;
  }

  protected override Message SetupMessage()
  {
    return Message.Create(ResourceStrings.DecodeString(-1506120764), new object[0]);
  }

  protected override void ParseData(Message message)
  {
    // Reply layout is the claimed day, then soft currency, then hard currency, all as uint.
    uint claimedDay = message.GetUInt(0U);
    Balance balance = default(Balance);
    balance.softCurrency = message.GetUInt(1U);
    balance.hardCurrency = message.GetUInt(2U);
    // Replaces the shared cache with the two balance values, soft currency first.
    GameDataCache.sortedIds = new uint[] { balance.softCurrency, balance.hardCurrency };
    // The answer is read only when the success callback runs, not while the reply is parsed.
    this._onSuccessCallback = () =>
    {
      IServiceAnswer<BalanceEntry> answer = this._answer as IServiceAnswer<BalanceEntry>;
      if (answer != null && answer.succeed != null)
        answer.succeed(new BalanceEntry(claimedDay, balance));
    };
  }
}
