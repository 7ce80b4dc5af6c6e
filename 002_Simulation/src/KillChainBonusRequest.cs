using Services.Web;
using Svelto.ServiceLayer;
using PlayerIOClient;

internal sealed class KillChainBonusRequest : BaseService, IServiceRequest<float>, IBonusRequest2
{
    float _amount;
    public KillChainBonusRequest() : base(RequestKind.KILL_CHAIN_BONUS)
    {
    }

    public void Inject(float amount)
    {
        _amount = amount;
    }

    public IServiceRequest SetAnswer(IServiceAnswer answer)
    {
        _answer = answer;
        return this;
    }

    /// <summary>
    /// The message carries exactly one field, the chain bonus amount set through Inject.
    /// </summary>
    protected override Message SetupMessage()
    {
        Message m = Message.Create(ResourceStrings.DecodeString(-1506118495), new object[] { });
        m.Add(_amount);

        return m;
    }

    protected override void ParseData(Message m)
    {
        // Parsing reads nothing from the reply; success just calls the answer with no data.
        _onSuccessCallback = () =>
        {
            IServiceAnswer answer = _answer as IServiceAnswer;

            if (answer != null)
            {
                if (answer.succeed != null)
                {
                    answer.succeed();
                }
            }
        };
    }

}
