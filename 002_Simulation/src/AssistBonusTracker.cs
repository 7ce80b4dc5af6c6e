/*
 * Accumulates healing per registered player and, once a player's running total exceeds 5% of the
 * stored max health, stops tracking that player and sends a HeallingAssistBonusRequest through
 * Network. Both handlers are subscribed through Events when dependencies are injected and
 * unsubscribed when the framework is destroyed. A player is only tracked after OnPlayerRegistered
 * adds them with a zero total.
 */
using Svelto.Context;
using Svelto.IoC;
using Svelto.Utilities;
using System;
using System.Collections.Generic;

internal sealed class AssistBonusTracker : InjectableBehaviour, IWaitForFrameworkDestruction
{
    int localMaxHealth;

    Dictionary<int, int> healedAmounts = new Dictionary<int, int>();

    [Inject]
    internal GameStateService Units { get; private set; }

    [Inject]
    internal EventDispatcher2 Network { private get; set; }

    [Inject]
    internal DelayCalculator Events { private get; set; }

    public void OnDependenciesInjected()
    {
        this.Events.gdt(new Action<int, int>(this.OnPlayerRegistered));
        this.Events.gdr(new Action<int, int, int>(this.OnPlayerHealed));
    }

    public void OnFrameworkDestroyed()
    {
        this.Events.gdu(new Action<int, int>(this.OnPlayerRegistered));
        this.Events.gds(new Action<int, int, int>(this.OnPlayerHealed));
    }

    private void OnPlayerRegistered(int playerId, int maxHealth)
    {
        if (this.Units.epn(playerId))
        {
            this.localMaxHealth = maxHealth;
        }
        else
        {
            // Dictionary.Add throws if this id is registered again while still tracked. The zero
            // entry is what lets OnPlayerHealed accumulate for the id.
            this.healedAmounts.Add(playerId, 0);
        }
    }

    private void OnPlayerHealed(int healedPlayerId, int healerId, int amount)
    {
        int total;
        // A heal counts only if the amount is positive, epn is true for the healer, and the healed
        // id is still tracked. Ids that already earned a bonus were removed, so they are ignored.
        if (amount > 0 && this.Units.epn(healerId) && this.healedAmounts.TryGetValue(healedPlayerId, out total))
        {
            total += amount;
            // Example: with localMaxHealth 1000, a total of 51 gives 0.051, which exceeds 0.05 and
            // fires the request. A total of 50 keeps accumulating.
            if ((float)total / (float)this.localMaxHealth > 0.05f)
            {
                // Removing the entry limits each healed player to one request until they are
                // registered again.
                this.healedAmounts.Remove(healedPlayerId);
                this.Network.__n6f3c8c810ebc387d7486019a(NetworkEvents.NetworkEvent.HeallingAssistBonusRequest, new LevelData(healedPlayerId));
            }
            else
            {
                this.healedAmounts[healedPlayerId] = total;
            }
        }
    }
}
