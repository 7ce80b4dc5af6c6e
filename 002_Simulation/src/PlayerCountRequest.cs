/*
 * Service request that sends a message with no arguments and reports one uint from the reply to
 * the answer set through SetAnswer.
 */
using PlayerIOClient;

using Services.Web;

using Svelto.ServiceLayer;

internal sealed class PlayerCountRequest : BaseService, IAnswerOnComplete<uint>, lb, IServiceRequest
{
    public PlayerCountRequest() : base(RequestKind.GET_ONLINE_PLAYER_COUNTS_FAILED)
    {
    }
    public IServiceRequest SetAnswer(IServiceAnswer<uint> answer)
    {
        this._answer = answer;
        return this;
    }
    protected override Message SetupMessage()
    {
        Message message = Message.Create(ResourceStrings.DecodeString(-1506121659), new object[0]);
        return message;
    }
    protected override void ParseData(Message message)
    {
        Message response = message;
        // The response is read lazily: the uint at slot 0 is fetched only when the success
        // callback runs. It is dropped if no answer or succeed handler is set.
        this._onSuccessCallback = delegate()
        {
            uint count = response.GetUInt(0u);
            IServiceAnswer<uint> answer = this._answer as IServiceAnswer<uint>;
            if (answer != null && answer.succeed != null)
            {
                answer.succeed(count);
            }
        };
    }
}
