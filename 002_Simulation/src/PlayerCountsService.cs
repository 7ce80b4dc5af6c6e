/*
 * Sends a request message for the online player counts and, on reply, hands the counts to the
 * answer set through SetAnswer.
 */
using Services.Web;
using PlayerIOClient;
using Svelto.ServiceLayer;

/// <summary>
/// Requests the online player counts.
/// </summary>
sealed class PlayerCountsService : BaseService, IAnswerOnComplete<uint[]>, IGetOnlinePlayerCountsRequest, IServiceRequest
{
    public PlayerCountsService() : base(RequestKind.GET_ONLINE_PLAYER_COUNTS_FAILED)
    {
    }

    #region ServiceMethods
    public IServiceRequest SetAnswer(IServiceAnswer<uint[]> answer)
    {
        _answer = answer;

        return this;
    }

    override protected Message SetupMessage()
    {
        Message message = Message.Create(ResourceStrings.DecodeString(-1506121632));

        return message;
    }

    override protected void ParseData(Message message)
    {
        // Parsing is deferred into the success callback, which reads a count at index 0 followed
        // by that many uints; for example, values 3, 10, 20, 5 give {10, 20, 5}.
        _onSuccessCallback = () =>
        {
            int readItems = message.GetInt(0);
            uint[] playerCounts = new uint[readItems];

            for(uint i = 0; i < readItems; i++)
            {
                playerCounts[i] = message.GetUInt(i + 1);
            }

            IServiceAnswer< uint[] > specificAnswer = _answer as IServiceAnswer< uint[] >;
            // Without an answer or a succeed delegate, the parsed counts are dropped.
            if(specificAnswer != null && specificAnswer.succeed != null)
                specificAnswer.succeed(playerCounts);
        };
    }
    #endregion ServiceMethods
}
