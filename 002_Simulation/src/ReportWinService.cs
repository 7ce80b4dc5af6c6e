/*
 * Sends a message with a decoded name and no arguments, then reads a uint at index 0 of the reply.
 * The success callback passes that value to succeed, but only when the answer is an IServiceAnswer
 * of uint and has succeed set.
 */
using Services.Web;

 internal sealed class ReportWinService : BaseService, Svelto.ServiceLayer.IAnswerOnComplete<uint>, ServerTimeRequest
    {
        public ReportWinService() : base(RequestKind.REPORT_WIN)
        {
        }

        public Svelto.ServiceLayer.IServiceRequest SetAnswer(Svelto.ServiceLayer.IServiceAnswer<uint> answer)
    {
        _answer = answer;
        return this;
    }

    protected override PlayerIOClient.Message SetupMessage()
    {
        return PlayerIOClient.Message.Create(ResourceStrings.DecodeString(-1506118305), new object[0]);
    }

    protected override void ParseData(PlayerIOClient.Message data)
    {
        uint coins = data.GetUInt(0);

        // The value is captured now and delivered later, when the stored callback runs.
        _onSuccessCallback = () => {
            Svelto.ServiceLayer.IServiceAnswer<uint> answer = _answer as Svelto.ServiceLayer.IServiceAnswer<uint>;

            if (answer != null)
            {
                if (answer.succeed != null)
                {
                    answer.succeed(coins);
                }
            }
        };
    }
}
