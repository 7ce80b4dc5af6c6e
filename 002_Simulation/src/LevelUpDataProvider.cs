/*
 * Loads the player level list through an injected service request and hands it to callers whether
 * they ask before or after it arrives. Early callers are chained onto a delegate that the success
 * callback invokes; later callers get the stored list at once. A failed request shows the standard
 * error window instead.
 */
using System.Collections.Generic;
using Svelto.IoC;
using Svelto.ServiceLayer;
using System;

class LevelUpDataProvider : InjectableBehaviour, IPlayerLevelData
{
    List<LevelUpData> m_PlayerLevelData = null;
    IServiceRequestFactory _serviceRequestFactory;

    [Inject]
    public IServiceRequestFactory RequestFactory
    {
        private get { return _serviceRequestFactory; }
        set { _serviceRequestFactory = value; }
    }

    public void OnDependenciesInjected()
    {
        // Clearing the list first makes OnLevelDataLoaded queue callers until this request
        // answers.
        m_PlayerLevelData = null;

        IServiceRequest serviceRequest = RequestFactory.Create<LevelUpDataRequest>().
            SetAnswer(new ServiceAnswer<List<LevelUpData>>((items) => {
                m_PlayerLevelData = items;
                UpdateComputedFields();

                m_PlayerLevelDataLoaded(m_PlayerLevelData);

            }, (ServiceBehaviour status) => {
                ErrorWindow.ShowStandardErrorWindow(status);
            }));

        serviceRequest.Execute();

    }

    void UpdateComputedFields()
    {
        for (int i = 1; i < m_PlayerLevelData.Count; i++)
        {
        }
    }

    /// <summary>
    /// Starts as a no-op so the success callback can invoke it with no subscribers.
    /// </summary>
    Action<List<LevelUpData>> m_PlayerLevelDataLoaded = (data)=> {

    };

    public void OnLevelDataLoaded(Action<List<LevelUpData>> onReady)
    {
        if (m_PlayerLevelData != null)
        {
            onReady(m_PlayerLevelData);
        }
        else
        {
            m_PlayerLevelDataLoaded += onReady;
        }
    }
}
