/*
 * Tells the server a robot is entering the game, sending the float given to Inject as the only
 * payload after the message type. The content of the reply is not read; any reply reports true to
 * the answer.
 */
using PlayerIOClient;
using Services.Web;
using Svelto.ServiceLayer;

sealed class SetRobotInGameRequest : BaseService, IAnswerOnComplete<bool>, IServiceRequest<float>, IRequestHandler
{
    float _robotScrambleTime;
    
    public SetRobotInGameRequest() : base(RequestKind.SET_ROBOT_IN_GAME) {}

    public void Inject(float data)
    {
        _robotScrambleTime = data;
    }

    public IServiceRequest SetAnswer(IServiceAnswer<bool> a)
    {
        _answer = a;

        return this;
    }

    protected override Message SetupMessage()
    {
        Message message = Message.Create(ResourceStrings.DecodeString(-1506118166)); 
        message.Add(_robotScrambleTime);
        return message;
    }

    protected override void ParseData(Message data)
    {
        _onSuccessCallback = () =>
        {
            var answer = _answer as IServiceAnswer<bool>;
            if (answer != null && answer.succeed != null)
                answer.succeed.Invoke(true);
        };
    }
}
