/*
 * Drives the local player's health bar from health events: once injection finishes it subscribes
 * to initialization and change callbacks, filters them to the local player through
 * GameStateService, and forwards the values to the view. UnsubscribeHealth detaches the same
 * handlers.
 */
using Svelto.IoC;

class PlayerHealthBarPresenter : InjectableBehaviour
{
    Simulation.PlayerHealthBarView view;
    GameStateService m_functions;
    DelayCalculator m_playerInfo;

    public PlayerHealthBarPresenter()
    {
    }

    [Inject]
    internal GameStateService PlayerLookup
    {
        private get { return m_functions; }
        set { m_functions = value; }
    }

    [Inject]
    internal DelayCalculator HealthEvents
    {
        private get { return m_playerInfo; }
        set { m_playerInfo = value; }
    }

    public void SetHealthBarView(Simulation.PlayerHealthBarView healthbarview)
    {
        view = healthbarview;
    }

    public void OnDependenciesInjected()
    {
        // SetHealthBarView must be called before the first event, since both handlers use the view
        // without a null check.
        m_playerInfo.OnHealthInitialized(HealthInitialized);
        m_playerInfo.OnHealthModified(HealthModified);
    }

    void HealthModified(int sourceID, int playerID, int health)
    {
        if (m_functions.isLocalPlayer(playerID))
            view.UpdateBar(health);
    }

    void HealthInitialized(int playerID, int maxHealth)
    {
        // The bar starts full, with current and maximum health both set to maxHealth.
        if (m_functions.isLocalPlayer(playerID))
            view.InitHealth(maxHealth, maxHealth);
    }

    public void UnsubscribeHealth()
    {
        // Passing the same method groups lets these removals match the delegates added at
        // injection.
        m_playerInfo.RemoveOnHealthInitialized(HealthInitialized);
        m_playerInfo.RemoveOnHealthModified(HealthModified);
    }
}
