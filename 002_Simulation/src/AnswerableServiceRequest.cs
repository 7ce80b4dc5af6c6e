/*
 * Service request that does no work: Inject ignores its dependency and Execute just calls the
 * stored answer's succeed callback, when both exist.
 */
using Svelto.ServiceLayer;

internal sealed class AnswerableServiceRequest : IServiceRequest<LoseReasonHolder>, IServiceInjector, IAnswerOnComplete, IServiceRequest
{
	private IServiceAnswer answer;

	public void Inject(LoseReasonHolder dependency)
	{
	}

	public IServiceRequest SetAnswer(IServiceAnswer serviceAnswer)
	{
		this.answer = serviceAnswer;
		return this;
	}

	public void Execute()
	{
		if (this.answer == null || this.answer.succeed == null)
		{
			return;
		}
		this.answer.succeed();
	}
}
