/*
 * A request that does no work: Inject ignores its data, and Execute at once reports true to the
 * answer's succeed handler if one is set.
 */
using Svelto.ServiceLayer;

internal sealed class CompletionRequest : IServiceRequest<WebRequestData>, IServiceRequest, IAnswerOnComplete<bool>, IInjectableRequest
{
	private IServiceAnswer<bool> answer;

	public void Inject(WebRequestData data)
	{
	}

	public IServiceRequest SetAnswer(IServiceAnswer<bool> serviceAnswer)
	{
		answer = serviceAnswer;
		return this;
	}

	public void Execute()
	{
		if (answer != null && answer.succeed != null)
		{
			answer.succeed(true);
		}
	}
}
