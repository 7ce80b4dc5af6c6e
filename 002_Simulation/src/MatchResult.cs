/*
 * Holds one match's outcome, combat counts and rewards. Every field has a public getter and a
 * private setter, so values are set only through the two constructors. The default constructor
 * zeroes the numeric totals and creates empty collections, and the full constructor stores what it
 * is given. Collections are returned by reference, so changing a returned list or dictionary
 * changes the stored result.
 */
using System.Collections.Generic;

internal sealed class MatchResult {
    private ResultType outcome;
    private uint id;
    private bool isFinished;
    private bool isRanked;
    private uint points;
    private uint kills;
    private uint deaths;
    private uint assists;
    private uint duration;
    private uint rounds;
    private uint wins;
    private uint losses;
    private uint draws;
    private uint credits;
    private float accuracy;
    private uint streak;
    private uint experience;
    private uint bonus;
    private uint penalty;
    private Dictionary<uint, uint> counters;
    private List<string> messages;
    private List<BonusItem> items;
    private uint gold;
    private uint gems;

    /// <summary>
    /// Fields not set here (outcome, id, isFinished, gold, gems) keep their C# defaults, so outcome
    /// is the ResultType with value 0 and the others are zero or false. Collections start empty,
    /// not null.
    /// </summary>
    public MatchResult()
    {
        this.SetPoints(0);
        this.SetKills(0);
        this.SetDeaths(0);
        this.SetAssists(0);
        this.SetRounds(0);
        this.SetWins(0);
        this.SetLosses(0);
        this.SetDraws(0);
        this.SetCredits(0);
        this.SetExperience(0);
        this.SetAccuracy(0f);
        this.SetDuration(0);
        this.SetCounters(new Dictionary<uint, uint>());
        this.SetBonus(0);
        this.SetPenalty(0);
        this.SetStreak(0);
        this.SetIsRanked(false);
        this.SetMessages(new List<string>());
        this.SetItems(new List<BonusItem>());
    }

    /// <summary>
    /// The argument order differs from the field order: assists, draws and deaths come in that
    /// order, and gems come before gold, so positional calls must follow this signature. Rounds,
    /// wins, losses, bonus and penalty have no parameter and stay at 0. A null collection argument
    /// leaves its getter returning null.
    /// </summary>
    public MatchResult(ResultType outcome, uint id, bool isFinished, uint points, uint kills, uint assists, uint draws, uint deaths, uint experience, uint credits, float accuracy, uint duration, uint streak, bool isRanked, Dictionary<uint, uint> counters, List<string> messages, List<BonusItem> items, uint gems, uint gold)
    {
        this.SetOutcome(outcome);
        this.SetId(id);
        this.SetIsFinished(isFinished);
        this.SetIsRanked(isRanked);
        this.SetPoints(points);
        this.SetKills(kills);
        this.SetAssists(assists);
        this.SetDraws(draws);
        this.SetDeaths(deaths);
        this.SetExperience(experience);
        this.SetCredits(credits);
        this.SetAccuracy(accuracy);
        this.SetDuration(duration);
        this.SetCounters(counters);
        this.SetStreak(streak);
        this.SetMessages(messages);
        this.SetItems(items);
        this.SetGems(gems);
        this.SetGold(gold);
    }

    public ResultType GetOutcome()
    {
        return this.outcome;
    }

    private void SetOutcome(ResultType a)
    {
        this.outcome = a;
    }

    public uint GetId()
    {
        return this.id;
    }

    private void SetId(uint a)
    {
        this.id = a;
    }

    public bool GetIsFinished()
    {
        return this.isFinished;
    }

    private void SetIsFinished(bool a)
    {
        this.isFinished = a;
    }

    public bool GetIsRanked()
    {
        return this.isRanked;
    }

    private void SetIsRanked(bool a)
    {
        this.isRanked = a;
    }

    public uint GetPoints()
    {
        return this.points;
    }

    private void SetPoints(uint a)
    {
        this.points = a;
    }

    public uint GetKills()
    {
        return this.kills;
    }

    private void SetKills(uint a)
    {
        this.kills = a;
    }

    public uint GetDeaths()
    {
        return this.deaths;
    }

    private void SetDeaths(uint a)
    {
        this.deaths = a;
    }

    public uint GetAssists()
    {
        return this.assists;
    }

    private void SetAssists(uint a)
    {
        this.assists = a;
    }

    public uint GetDuration()
    {
        return this.duration;
    }

    private void SetDuration(uint a)
    {
        this.duration = a;
    }

    public uint GetRounds()
    {
        return this.rounds;
    }

    private void SetRounds(uint a)
    {
        this.rounds = a;
    }

    public uint GetWins()
    {
        return this.wins;
    }

    private void SetWins(uint a)
    {
        this.wins = a;
    }

    public uint GetLosses()
    {
        return this.losses;
    }

    private void SetLosses(uint a)
    {
        this.losses = a;
    }

    public uint GetDraws()
    {
        return this.draws;
    }

    private void SetDraws(uint a)
    {
        this.draws = a;
    }

    public uint GetCredits()
    {
        return this.credits;
    }

    private void SetCredits(uint a)
    {
        this.credits = a;
    }

    public float GetAccuracy()
    {
        return this.accuracy;
    }

    private void SetAccuracy(float a)
    {
        this.accuracy = a;
    }

    public uint GetStreak()
    {
        return this.streak;
    }

    private void SetStreak(uint a)
    {
        this.streak = a;
    }

    public uint GetExperience()
    {
        return this.experience;
    }

    private void SetExperience(uint a)
    {
        this.experience = a;
    }

    public uint GetBonus()
    {
        return this.bonus;
    }

    private void SetBonus(uint a)
    {
        this.bonus = a;
    }

    public uint GetPenalty()
    {
        return this.penalty;
    }

    private void SetPenalty(uint a)
    {
        this.penalty = a;
    }

    public Dictionary<uint, uint> GetCounters()
    {
        return this.counters;
    }

    private void SetCounters(Dictionary<uint, uint> a)
    {
        this.counters = a;
    }

    public List<string> GetMessages()
    {
        return this.messages;
    }

    /// <summary>
    /// The setters only assign, with no copy or validation, so a caller that keeps the list it
    /// passed in shares it with this result.
    /// </summary>
    private void SetMessages(List<string> a)
    {
        this.messages = a;
    }

    public List<BonusItem> GetItems()
    {
        return this.items;
    }

    private void SetItems(List<BonusItem> a)
    {
        this.items = a;
    }

    public uint GetGold()
    {
        return this.gold;
    }

    private void SetGold(uint a)
    {
        this.gold = a;
    }

    public uint GetGems()
    {
        return this.gems;
    }

    private void SetGems(uint a)
    {
        this.gems = a;
    }

    /// <summary>
    /// Sums bdh() over all items in uint arithmetic; items worth 3 and 5 give 8, and a null or
    /// empty item list gives 0.
    /// </summary>
    public uint GetItemsTotal()
    {
        uint num = 0;
        if (this.GetItems() != null) {
            for (int i = 0; i < this.GetItems().Count; i++) {
                // bdh() is called again for each item on every call, because the total is not
                // cached.
                num += this.GetItems()[i].bdh();
            }
        }
        return num;
    }

    /// <summary>
    /// Returns the same value as GetId, which is 0 for a default-constructed result.
    /// </summary>
    public uint GetResultId()
    {
        return this.GetId();
    }
}
