/*
 * Feeds per-index stats into a TeamBaseStatsView. After injection it asks StatsRegistry, through
 * bmo, for each distinct index from MachineCatalog, and routes every result to UpdateStats,
 * flagging true only for the current index.
 */
using Svelto.DataStructures;
using System.Collections.Generic;
using Svelto.IoC;

internal sealed class TeamStatsPresenter : InjectableBehaviour {
    [Inject]
    public IItemService StatsRegistry { private get; set; }

    private TeamBaseStatsView statsView;

    public TeamStatsPresenter()
    {
    }

    /// <summary>
    /// The lambdas read statsView when each callback runs, not when it is registered, so whichever
    /// view is set at that moment receives the stats.
    /// </summary>
    public void SetStatsView(TeamBaseStatsView a)
    {
        this.statsView = a;
    }

    public void OnDependenciesInjected()
    {
        int yUID = MachineCatalog.GetCurrentIndex();
        HashSet<int> enumerable = MachineCatalog.GetDistinctIndices();
        using (HashSet<int>.Enumerator enumerator = enumerable.GetEnumerator() ) {
            while (enumerator.MoveNext()) {
                int num2 = enumerator.Current;
                if (num2 == yUID) {
                    this.StatsRegistry.bmo(num2, a => this.statsView.UpdateStats(true, a));
                } else {
                    this.StatsRegistry.bmo(num2, a => this.statsView.UpdateStats(false, a));
                }
            }
        }
    }
}
