/// <summary>
/// Service request that reports the player's lose reason as a single int in its message, then calls
/// the answer's succeed callback once the reply is parsed, if one was supplied. Inject must copy
/// the reason from the holder before the message is built. The callback reads _answer only when it
/// runs, so an answer given through SetAnswer before then is the one used; without an answer, or
/// without succeed, the callback does nothing.
/// </summary>
internal sealed class ReportGameResultRequest : Services.Web.BaseService, Svelto.ServiceLayer.IServiceRequest<LoseReasonHolder>, IServiceInjector, Svelto.ServiceLayer.IAnswerOnComplete, Svelto.ServiceLayer.IServiceRequest
{
    private LoseType loseType;
    public ReportGameResultRequest() : base(RequestKind.REPORT_WIN)
    {
    }

    public void Inject(LoseReasonHolder holder)
    {
        loseType = holder.LoseReason;
    }

    public Svelto.ServiceLayer.IServiceRequest SetAnswer(Svelto.ServiceLayer.IServiceAnswer answer)
    {
        _answer = answer;
        return this;
    }

    protected override PlayerIOClient.Message SetupMessage()
    {
        PlayerIOClient.Message message = PlayerIOClient.Message.Create(ResourceStrings.DecodeString(-1506118304));
        message.Add((int)loseType);
        return message;
    }

    protected override void ParseData(PlayerIOClient.Message message)
    {
        _onSuccessCallback = delegate
        {
            Svelto.ServiceLayer.IServiceAnswer serviceAnswer = _answer as Svelto.ServiceLayer.IServiceAnswer;
            if (serviceAnswer != null && serviceAnswer.succeed != null)
            {
                serviceAnswer.succeed();
            }
        };
    }
}
