/*
 * Service request that sends a list of names and reports one uint result to the answer set through
 * SetAnswer.
 */
using System.Collections.Generic;

using Services.Web;

using Svelto.ServiceLayer;

internal sealed class TierListRequest : BaseService, IAnswerOnComplete<uint>, IServiceRequest<List<string>>, amb, IServiceRequest
{
    private List<string> names;
    public TierListRequest() : base(RequestKind.BOSS_BATTLE_TIER_REQUEST_FAILED)
    {
    }
    public IServiceRequest SetAnswer(IServiceAnswer<uint> answer)
    {
        this._answer = answer;
        return this;
    }
    /// <summary>
    /// Must be called before the message is built, since SetupMessage reads names.Count.
    /// </summary>
    public void Inject(List<string> data)
    {
        this.names = data;
    }
    protected override PlayerIOClient.Message SetupMessage()
    {
        int count = this.names.Count;
        PlayerIOClient.Message message = PlayerIOClient.Message.Create(ResourceStrings.DecodeString(-1506120812), new object[0]);
        // The payload is the count followed by each name in order, so ["a", "b"] becomes 2, "a",
        // "b".
        message.Add(count);
        for (int index = 0; index < count; index = index + 1)
        {
            message.Add(this.names[index]);
        }
        return message;
    }
    protected override void ParseData(PlayerIOClient.Message message)
    {
        // The uint at slot 0 is read as soon as the data arrives, before the success callback
        // runs, and is captured for it.
        uint result = message.GetUInt(0u);
        this._onSuccessCallback = delegate()
        {
            IServiceAnswer<uint> answer = this._answer as IServiceAnswer<uint>;
            if (answer != null && answer.succeed != null)
            {
                answer.succeed(result);
            }
        };
    }
}
