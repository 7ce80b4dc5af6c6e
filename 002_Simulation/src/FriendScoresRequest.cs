/// <summary>
/// Requests a leaderboard cluster for one map: Inject stores the map id, and SetupMessage builds a
/// PlayerIO message whose type comes from ResourceStrings and whose only value is that id.
/// ParseData reads the reply by position: an entry count, then Id and Parent, then count pairs of a
/// string and a uint, which fill Names and Ids in the same order. It does not deliver the result
/// itself; it stores a callback that later passes the parsed ClusterData to the answer's succeed
/// delegate when both the answer and that delegate are set.
/// </summary>
internal sealed class FriendScoresRequest : Services.Web.BaseService, Svelto.ServiceLayer.IServiceRequest<uint>, Svelto.ServiceLayer.IAnswerOnComplete<ClusterData>, IRequestMarker, Svelto.ServiceLayer.IServiceRequest
{
    private uint _mapId;

    public FriendScoresRequest()
        : base(RequestKind.LEADERBOARD_GET_FRIEND_SCORES)
    {
    }

    public void Inject(uint mapId)
    {
        _mapId = mapId;
    }

    public Svelto.ServiceLayer.IServiceRequest SetAnswer(Svelto.ServiceLayer.IServiceAnswer<ClusterData> answer)
    {
        _answer = answer;
        return this;
    }

    protected override PlayerIOClient.Message SetupMessage()
    {
        var message = PlayerIOClient.Message.Create(ResourceStrings.DecodeString(-1506121707), new object[0]);
        message.Add(_mapId);

        return message;
    }

    protected override void ParseData(PlayerIOClient.Message m)
    {
        uint idx = 0;

        var response = default(ClusterData);

        uint numEntries = m.GetUInt(idx++);

        response.Id = m.GetUInt(idx++);
        response.Parent = m.GetUInt(idx++);

        response.Names = new System.Collections.Generic.List<string>((int) numEntries);
        response.Ids = new System.Collections.Generic.List<uint>((int) numEntries);
        for (uint i = 0; i < numEntries; i++)
        {
            string name = m.GetString(idx++);
            response.Names.Add(name);

            uint score = m.GetUInt(idx++);
            response.Ids.Add(score);
        }

        _onSuccessCallback = delegate() {
            var answer = _answer as Svelto.ServiceLayer.IServiceAnswer<ClusterData>; 
            if (answer != null && answer.succeed != null)
                answer.succeed(response);

        };
    }
}
