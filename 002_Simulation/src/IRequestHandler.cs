using Svelto.ServiceLayer;

/// <summary>
/// A request that takes a float, runs, and answers true or false when it completes
/// (AnswerCompleteRequest, SetRobotInGameRequest; ServiceRelationRegistry binds it).
/// </summary>
public interface IRequestHandler : IServiceRequest<float>, IAnswerOnComplete<bool>
{
}
