/*
 * Asks the server for its time and returns it together with a time scale. The reply holds two
 * floats at indices 0 and 1, which are delivered to the answer as a two-element array with the
 * time first.
 */
using PlayerIOClient;
using Services.Web;
using Svelto.ServiceLayer;

sealed class RetrieveServerTimeRequest : BaseService, IAnswerOnComplete<float[]>, IServerTimeRequest
{
    public RetrieveServerTimeRequest() : base(RequestKind.RETRIEVE_SERVER_TIME_FAILED) {}

    public IServiceRequest SetAnswer(IServiceAnswer<float[]> a)
    {
        _answer = a;

        return this;
    }

    protected override Message SetupMessage()
        { return Message.Create(ResourceStrings.DecodeString(-1506121671)); }

    protected override void ParseData(Message data)
    {
        var timeValueInSeconds = data.GetFloat(0u);
        var timeScale = data.GetFloat(1u);

        _onSuccessCallback = () =>
        {
            var answer = _answer as IServiceAnswer<float[]>;
            if (answer != null && answer.succeed != null) answer.succeed(new[] { timeValueInSeconds, timeScale });
        };
    }
}
