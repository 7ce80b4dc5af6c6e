/*
 * Drives a paged friends leaderboard. It loads one page at a time through a service request, keeps
 * the latest result and pushes it to the attached view and to page-loaded listeners. The paging
 * methods keep page indices between 2 and 10, and a _loading flag blocks paging while a request is
 * in flight. Robot tier changes, listened for after connection, load or reset events, jump
 * straight to the page matching the tier. Once a page has loaded, friend-list events trigger a
 * reload or a refresh of the online markers.
 */
using System;
using System.Runtime.CompilerServices;
using Svelto.Context;
using Svelto.IoC;
using Svelto.ServiceLayer;

sealed class FriendsLeaderboardController : InjectableBehaviour, IWaitForFrameworkDestruction
{
    FriendsLeaderboardView _view;
    ClusterData _currentPage;
    /// <summary>
    /// True from sending a page request until its reply or failure; paging and tier jumps are
    /// ignored meanwhile.
    /// </summary>
    bool _loading;
    /// <summary>
    /// Makes sure the friend-list subscriptions are added once, after the first good page, and
    /// removed only if they were added.
    /// </summary>
    bool _registeredForModelUpdates;
    uint _pageIndex;

    //EVENTS
    System.Action<TierInfo> _onPageSelected = delegate { };
    System.Action<ClusterData> _onPageLoaded = delegate { };
    //MONITORED SERVICES
    [Inject] public ServiceRequestSender LeaderboardLoader { private get; set; }
    [Inject] public IServiceRequestFactory RequestFactory { private get; set; }
    [Inject] public IRobotTier RobotTierSource { private get; set; }
    [Inject] internal FrameworkEvents PagingState { private get; set; }
    [Inject] internal FriendInviteService StatusFeedSource { private get; set; }
    [Inject] internal ConnectionStatus ConnectionStatusProvider { private get; set; }

    [MethodImpl(MethodImplOptions.Synchronized)]
    public void AddPageSelectedListener(System.Action<TierInfo> value)
    {
        _onPageSelected += value;
    }

    [MethodImpl(MethodImplOptions.Synchronized)]
    public void RemovePageSelectedListener(System.Action<TierInfo> value)
    {
        _onPageSelected -= value;
    }

    [MethodImpl(MethodImplOptions.Synchronized)]
    public void AddPageLoadedListener(System.Action<ClusterData> value)
    {
        _onPageLoaded += value;
    }

    [MethodImpl(MethodImplOptions.Synchronized)]
    public void RemovePageLoadedListener(System.Action<ClusterData> value)
    {
        _onPageLoaded -= value;
    }

    /// <summary>
    /// Only connection and paging events are hooked here; their handlers add the tier listener
    /// later.
    /// </summary>
    public void OnDependenciesInjected()
    {
        ConnectionStatusProvider.RegisterOnConnected(OnConnected);
        PagingState.RegisterOnLoaded(OnLoaded);
        PagingState.RegisterOnReset(OnReset);
    }

    public void OnFrameworkDestroyed()
    {
        ConnectionStatusProvider.UnregisterOnConnected(OnConnected);
        PagingState.UnregisterOnLoaded(OnLoaded);
        PagingState.UnregisterOnReset(OnReset);
        RobotTierSource.UnregisterOnRobotTierChanged(OnRobotTierChanged);
        if (_registeredForModelUpdates)
        {
            StatusFeedSource.RemoveFriendsChangedListener(OnFriendsChanged);
            StatusFeedSource.RemoveListRefreshedListener(OnListRefreshed);
            _registeredForModelUpdates = false;
        }
    }

    public bool IsOnline(string userName)
    {
        return StatusFeedSource.HasAcceptedInvite(userName);
    }

    public void Attach(FriendsLeaderboardView view)
    {
        _view = view;
    }

    public void Detach(FriendsLeaderboardView view)
    {
        // Clears the view whichever view is passed.
        _view = null;
    }

    public ClusterData GetPage()
    {
        return _currentPage;
    }

    public void PreviousPage()
    {
        if (PagingState.IsLoaded() && !_loading)
        {
            uint previousIndex = _pageIndex;
            // The cast to int makes index 0 give -1 instead of wrapping. The floor is 2, so from
            // page 2 the target equals the current index and OnFirstPageLeft is called instead of
            // a load.
            uint targetIndex = (uint)Math.Max(2, (int)_pageIndex - 1);
            if (previousIndex != targetIndex)
            {
                _pageIndex = targetIndex;
                LoadPage(_pageIndex);
            }
            else
                _view.OnFirstPageLeft();
        }
    }

    public void NextPage()
    {
        if (PagingState.IsLoaded() && !_loading)
        {
            uint previousIndex = _pageIndex;
            // Capped at 10; from page 10 the index stays the same and OnLastPageRight is called
            // instead of a load.
            uint targetIndex = Math.Min(10u, _pageIndex + 1u);
            if (previousIndex != targetIndex)
            {
                _pageIndex = targetIndex;
                LoadPage(_pageIndex);
            }
            else
                _view.OnLastPageRight();
        }
    }

    void LoadPage(uint pageIndex)
    {
        // Without a view nothing is shown or requested, and _loading keeps its value.
        if (_view == null)
            return;
        // Indices 0 and 1 show the board as locked and send no request; such indices reach here
        // through tier changes, since the paging methods keep 2 to 10.
        bool locked = pageIndex < 2u;
        _view.SetLeaderboardLocked(locked);
        if (!locked)
        {
            _loading = true;
            _view.SetLeaderboardAsLoading();
            LeaderboardLoader.SendUintRequest(pageIndex, new System.Action<ClusterData>((ClusterData page) =>
            {
                _loading = false;
                // The wanted index may have moved while the request was out; a stale reply is
                // dropped and the current index is requested again.
                if (page.Id == _pageIndex)
                {
                    _currentPage = new ClusterData(page);
                    _onPageLoaded.Invoke(_currentPage);
                    if (!_registeredForModelUpdates)
                    {
                        StatusFeedSource.AddFriendsChangedListener(OnFriendsChanged);
                        StatusFeedSource.AddListRefreshedListener(OnListRefreshed);
                        _registeredForModelUpdates = true;
                    }
                    // Edge notices after a load: at index 2 or below the left edge is signalled,
                    // and at 10 or above the right edge.
                    if (_view != null && _pageIndex <= 2u)
                        _view.OnFirstPageLeft();
                    if (_view != null && _pageIndex >= 10u)
                        _view.OnLastPageRight();
                }
                else
                    LoadPage(_pageIndex);
            }), new System.Action<ServiceBehaviour>(OnLoadFailed));
        }
    }

    void OnConnected()
    {
        RobotTierSource.RegisterOnRobotTierChanged(OnRobotTierChanged);
    }

    void OnLoaded()
    {
        RobotTierSource.RegisterOnRobotTierChanged(OnRobotTierChanged);
    }

    void OnRobotTierChanged(uint tier)
    {
        // Handles one tier change per registration; connect, load and reset events register it
        // again.
        RobotTierSource.UnregisterOnRobotTierChanged(OnRobotTierChanged);
        // Jumps only when connected, not already on that index and with no request pending. For
        // example, tier 4 while on page 2 loads page 4.
        if (ConnectionStatusProvider.IsConnected() && _pageIndex != tier && !_loading)
        {
            _pageIndex = tier;
            LoadPage(_pageIndex);
        }
    }

    void OnListRefreshed()
    {
        // This listener is only added after a page has loaded, so _currentPage is already set
        // here.
        if (_view != null && !_view.IsLocked())
        {
            foreach (string name in _currentPage.Names)
                _view.UpdateOnLineStatus(name, StatusFeedSource.HasAcceptedInvite(name));
        }
    }

    void OnReset()
    {
        RobotTierSource.RegisterOnRobotTierChanged(OnRobotTierChanged);
    }

    void OnFriendsChanged()
    {
        // Reloads the current page even while a request is pending, because _loading is not
        // checked here.
        LoadPage(_pageIndex);
    }

    void OnLoadFailed(ServiceBehaviour behaviour)
    {
        // Clearing the flag lets paging try again after the error window.
        _loading = false;
        ErrorWindow.ShowStandardErrorWindow(behaviour);
    }
}
