/*
 * Service request that ignores its float input and, on Execute, reports success with true to the
 * answer given through SetAnswer, if that answer has a succeed callback.
 */
using Svelto.ServiceLayer;

internal sealed class AnswerCompleteRequest : IAnswerOnComplete<bool>, IServiceRequest<float>, IRequestHandler, IServiceRequest
{
    private IServiceAnswer<bool> _answer;

    public void Inject(float value)
    {
    }

    public IServiceRequest SetAnswer(IServiceAnswer<bool> answer)
    {
        _answer = answer;
        return this;
    }

    public void Execute()
    {
        if (_answer != null && _answer.succeed != null)
        {
            _answer.succeed(true);
        }
    }
}
