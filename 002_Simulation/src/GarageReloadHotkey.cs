/// <summary>
/// Reloads the garage when Left Shift, Left Control and J are pressed together and then released.
/// Tick checks the keys each frame; on release a loading icon is shown and a ReloadGarageRequest is
/// sent. On success the cached garage data in GameDataCache is reset and the level-load task chain
/// is started again. On failure the icon is removed and a standard error window is shown.
/// </summary>
internal sealed class GarageReloadHotkey : Framework.Tick.ITickable {
    /// <summary>
    /// True while all three keys are down; the reload fires on the first tick after any of them is
    /// released, so holding the combo triggers it only once.
    /// </summary>
    bool comboHeld;
    GenericLoadingScreen loadingScreen;
    Svelto.ServiceLayer.IServiceRequestFactory serviceRequests;
    Svelto.Context.GameObjectFactory gameObjects;
    FrameworkEvents slotRepository;
    Mothership.IWallet wallet;
    CubeDepotStorage profile;
    IUnlockedItemsData unlockedItems;

    /// <summary>
    /// Built lazily and kept static so every reload passes the same delegate instance to
    /// BuildLevelLoad.
    /// </summary>
    static System.Action<Svelto.ServiceLayer.ServiceBehaviour> onLoadFailed;

    public GarageReloadHotkey() {
    }

    [Svelto.IoC.Inject]
    public Svelto.ServiceLayer.IServiceRequestFactory ServiceRequests {
        private get {
            return serviceRequests;
        }
        set {
            serviceRequests = value;
        }
    }

    [Svelto.IoC.Inject]
    public Svelto.Context.GameObjectFactory GameObjects {
        private get {
            return gameObjects;
        }
        set {
            gameObjects = value;
        }
    }

    [Svelto.IoC.Inject]
    public FrameworkEvents SlotRepository {
        private get {
            return slotRepository;
        }
        set {
            slotRepository = value;
        }
    }

    [Svelto.IoC.Inject]
    public Mothership.IWallet Wallet {
        private get {
            return wallet;
        }
        set {
            wallet = value;
        }
    }

    [Svelto.IoC.Inject]
    public CubeDepotStorage Profile {
        private get {
            return profile;
        }
        set {
            profile = value;
        }
    }

    [Svelto.IoC.Inject]
    public IUnlockedItemsData UnlockedItems {
        private get {
            return unlockedItems;
        }
        set {
            unlockedItems = value;
        }
    }

    public void Tick(float a) {
        CheckHotkey();
    }

    /// <summary>
    /// For example: tick 1 has all keys down and sets comboHeld; tick 2 is still held and does
    /// nothing; on tick 3 J is up, so the else branch clears the flag and reloads.
    /// </summary>
    void CheckHotkey() {
        if (UnityEngine.Input.GetKey(UnityEngine.KeyCode.LeftShift) && UnityEngine.Input.GetKey(UnityEngine.KeyCode.LeftControl) && UnityEngine.Input.GetKey(UnityEngine.KeyCode.J)) {
            comboHeld = true;
        } else if (comboHeld) {
            comboHeld = false;
            ReloadGarage();
        }
    }

    /// <summary>
    /// The icon is shown before the request, so it stays up until the failure handler removes it;
    /// the success path does not hide it here.
    /// </summary>
    void ReloadGarage() {
        ShowLoadingScreen();

        ReloadGarageRequest request = ServiceRequests.Create<ReloadGarageRequest>();
        request.SetAnswer(new Svelto.ServiceLayer.ServiceAnswer(OnReloadSucceeded, OnReloadFailed));
        request.Execute();
    }

    void OnReloadSucceeded() {
        Print.Log(ResourceStrings.DecodeString(-1506108748));

        // garageSlots becomes an empty dictionary rather than null, because LoadMachineRequest
        // calls ContainsKey on it. Nulling slotIds makes LoadMachineRequest go to the server
        // instead of answering from cache.
        GameDataCache.garageSlots = new System.Collections.Generic.Dictionary<uint, GarageSlotData>();
        GameDataCache.slotIds = null;
        GameDataCache.sortedIds = null;
        GameDataCache.upgradeMap = null;
        GameDataCache.pendingIds = null;
        GameDataCache.idRemap = null;

        if (onLoadFailed == null) onLoadFailed = LogLoadFailure;

        // The failure callback is the only handler supplied; the second argument is passed as
        // null.
        var loadTasks = StartupLoader.BuildLevelLoad(onLoadFailed, null);
        var routine = TaskRunner.Instance.CreateTask(loadTasks);
        routine.Start();
    }

    void OnReloadFailed(Svelto.ServiceLayer.ServiceBehaviour behaviour) {
        HideLoadingScreen();
        ErrorWindow.ShowStandardErrorWindow(behaviour);
    }

    void ShowLoadingScreen() {
        // Any existing icon is destroyed first, so repeated reloads never stack icons.
        HideLoadingScreen();

        var obj = GameObjects.Build(Prefabs.ServiceLoadingIcon);
        obj.name = ResourceStrings.DecodeString(-1506108757);
        obj.SetActive(true);

        loadingScreen = obj.GetComponent<GenericLoadingScreen>();
        loadingScreen.text = ResourceStrings.DecodeString(-1506108799);
    }

    void HideLoadingScreen() {
        // Does nothing when no icon is shown, so calling it twice is harmless.
        if (loadingScreen != null) {
            UnityEngine.Object.Destroy(loadingScreen.gameObject);
            loadingScreen = null;
        }
    }

    static void LogLoadFailure(Svelto.ServiceLayer.ServiceBehaviour behaviour) {
        UnityEngine.Debug.LogError(ResourceStrings.DecodeString(-1506108548));

        // When no exception was recorded, only the general message is logged.
        if (behaviour.exceptionThrown != null) {
            UnityEngine.Debug.LogError(behaviour.exceptionThrown.Message);
            UnityEngine.Debug.LogError(behaviour.exceptionThrown.StackTrace);
        }
    }
}
