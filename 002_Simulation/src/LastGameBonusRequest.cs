/*
 * Requests the result of the player's last match and turns the reply into a MatchResult for the
 * caller. SetAnswer stores the answer object, SetupMessage creates the outgoing message, and
 * ParseData reads the reply field by field. The success call is stored in _onSuccessCallback
 * rather than made directly.
 */
using System.Collections.Generic;
using PlayerIOClient;
using Services.Web;
using Svelto.ServiceLayer;

sealed class LastGameBonusRequest : BaseService, IAnswerOnComplete<MatchResult>, IBonusRequest
{
    public LastGameBonusRequest() : base(RequestKind.LOAD_LAST_GAME_BONUS_REQUEST) {}

    public IServiceRequest SetAnswer(IServiceAnswer<MatchResult> a)
    {
        _answer = a;

        return this;
    }

    protected override Message SetupMessage()
    {
        return Message.Create(ResourceStrings.DecodeString(-1506118107));
    }

    protected override void ParseData(Message data)
    {
        // Fields are read strictly in sequence through one running index, so this order must match
        // the sender's. The fixed fields take indices 0 to 13, and the achievements dictionary
        // starts at 14.
        uint idx = 0;

        var resultStatusId          = (ResultType)data.GetInt(idx++);
        var levelState              = data.GetUInt(idx++);
        var didDie                  = data.GetBoolean(idx++);
        var levelTime               = data.GetUInt(idx++);
        var maxCombo                = data.GetUInt(idx++);
        var fusionCubesDestroyed    = data.GetUInt(idx++);
        var promotionsCollected     = data.GetUInt(idx++);
        var promotionsSkimmed       = data.GetUInt(idx++);
        var xp                      = data.GetUInt(idx++);
        var bonusXp                 = data.GetUInt(idx++);
        var xpMultiplier            = data.GetFloat(idx++);
        var tiers                   = data.GetUInt(idx++);
        var podCollected            = data.GetBoolean(idx++);
        var weaponsDestroyed        = data.GetUInt(idx++);

        Dictionary<uint, uint> achievements;
        // The reader returns the index after the dictionary, and the later reads continue from it.
        idx = MessageReader.ReadUIntDictionary(data, idx, out achievements);

        var fusedCubes = new List<string>();
        // Each list is a count followed by that many entries; a count of 0 reads nothing.
        var nObjects = data.GetInt(idx++);
        for (var i = 0; i < nObjects; i++)
            fusedCubes.Add(data.GetString(idx++));

        var fusionTypes = new List<BonusItem>();
        var nFusions = data.GetInt(idx++);
        for (var i = 0; i < nFusions; i++)
        {
            // Each fusion entry is a cube id, a fused count and an XP bonus, then a friend count
            // and that many friend ids.
            var cubeID = data.GetUInt(idx++);
            var fusedCubeCount = data.GetUInt(idx++);
            var xpBonus = data.GetUInt(idx++);
            var friendIDs = new List<string>();
            var nFriendsFused = data.GetUInt(idx++);
            for (var j = 0; j < nFriendsFused; ++j)
                friendIDs.Add(data.GetString(idx++));
                                            
            BonusItem fusion = new BonusItem(cubeID, friendIDs, fusedCubeCount, xpBonus);
            fusionTypes.Add(fusion);
        }

        var distance = data.GetUInt(idx++);
        var remodIndex = data.GetUInt(idx++);

        // The constructor argument order differs from the read order: weaponsDestroyed comes
        // before podCollected here.
        var result = new MatchResult(resultStatusId, levelState, didDie, levelTime, maxCombo, fusionCubesDestroyed,
            promotionsCollected, promotionsSkimmed, xp, bonusXp, xpMultiplier, tiers, weaponsDestroyed, podCollected, achievements,
            fusedCubes, fusionTypes, distance, remodIndex);

        _onSuccessCallback = () =>
        {
            // With no answer or no success handler, the result is dropped.
            var answer = _answer as IServiceAnswer<MatchResult>;
            if (answer != null && answer.succeed != null)
                answer.succeed.Invoke(result);
        };
    }
}
