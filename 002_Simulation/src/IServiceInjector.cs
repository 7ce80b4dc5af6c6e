using Svelto.ServiceLayer;

/// <summary>
/// A request that takes the reason a match was lost, runs, and answers when it completes
/// (ReportGameResultRequest, AnswerableServiceRequest; LoseGameCommand creates it).
/// </summary>
internal interface IServiceInjector : IServiceRequest<LoseReasonHolder>, IAnswerOnComplete
{
}
