/// <summary>
/// Works out the mothership size as the largest size among unlocked special items. This happens
/// once the special item list and the unlocked items have both loaded. Listeners added before that
/// are collected in a multicast delegate and called once when the size becomes known. Listeners
/// added afterwards are called immediately.
/// </summary>
internal sealed class MothershipSizeTracker : InjectableBehaviour {
    System.Action<uint> onLevelChanged;
    uint mothershipSize;
    SpecialItems specialItemCatalog;
    IUnlockedItemsData unlockedItemsStore;

    /// <summary>
    /// Shared no-op delegates give onLevelChanged a non-null starting value, so it can always be
    /// invoked or extended.
    /// </summary>
    static System.Action<uint> initialListener;
    static System.Action<uint> settledListener;

    public MothershipSizeTracker() {
        if (initialListener == null) initialListener = IgnoreInitial;
        onLevelChanged = initialListener;
    }

    [Svelto.IoC.Inject]
    public SpecialItems SpecialItemCatalog {
        private get {
            return specialItemCatalog;
        }
        set {
            specialItemCatalog = value;
        }
    }

    [Svelto.IoC.Inject]
    public IUnlockedItemsData UnlockedItemsStore {
        private get {
            return unlockedItemsStore;
        }
        set {
            unlockedItemsStore = value;
        }
    }

    public void AddLevelListener(System.Action<uint> a) {
        // A size of 0 means not yet known. Once it is known, the listener is called at once and
        // never stored, so removing it later has no effect.
        if (mothershipSize > 0) {
            a(mothershipSize);
            return;
        }

        onLevelChanged += a;
    }

    public void RemoveLevelListener(System.Action<uint> a) {
        onLevelChanged -= a;
    }

    public void OnDependenciesInjected() {
        // The unlocked-items callback is assigned only after the special item list is ready, so
        // both sources are loaded before OnUnlockedItemsLoaded runs.
        SpecialItemCatalog.RunWhenSpecialItemListReady(() => {
            UnlockedItemsStore.RunWhenUnlockedItemsLoaded = OnUnlockedItemsLoaded;
        });
    }

    void OnUnlockedItemsLoaded() {
        // Keeps the maximum: unlocked items with sizes 2 and 5 give 5.
        uint a = 0;
        var b = SpecialItemCatalog.specialItemKeys;
        for (int e = 0; e < b.Count; ++e) {
            var c = b[e];
            if (UnlockedItemsStore.IsSpecialItemUnlocked(c)) {
                uint d = SpecialItemCatalog.GetMoterhshipSize(c);
                if (d > a) {
                    a = d;
                }
            }
        }
        // If no unlocked item reports a size above 0, listeners are not called and keep waiting.
        if (a > 0) {
            mothershipSize = a;
            onLevelChanged(mothershipSize);
            if (settledListener == null) settledListener = IgnoreSettled;
            // Swapping in the no-op releases the queued listeners, so they run exactly once.
            onLevelChanged = settledListener;
        }
    }

    static void IgnoreInitial(uint a) {
    }

    static void IgnoreSettled(uint a) {
    }
}
