/*
 * Builds and runs the startup task graph: asset bundle setup and the login data requests run in
 * parallel, then the level bundles load. When both stages finish, telemetry records the tutorial
 * end and the network connection opens. A second branch runs alongside and drives the
 * loading-screen slider from the asset setup's progress. A request failure stops the whole routine
 * and hands the error to the caller's callback.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Utils;
using UnityEngine;
using Svelto.ServiceLayer;
using Svelto.Tasks;

internal sealed class StartupLoader
{
    /// <summary>
    /// Level whose bundles BuildLevelLoad loads and whose scene MainMenuTransition loads.
    /// </summary>
    public static string levelName = "Level_TheHollow";

    /// <summary>
    /// Returns two parallel request groups that run one after the other; each request passes
    /// failures to exceptionCallback and has no success handler.
    /// </summary>
    public static SerialTaskCollection BuildLoginSteps(Action<ServiceBehaviour> exceptionCallback, bool poolInstances, GenericLoadingScreen loadingScreen)
    {
        IServiceRequestFactory serviceFactory = new ServiceRelationRegistry();
        var serialTasks = new SerialTaskCollection();

        if (loadingScreen != null)
        {
            // The loading screen text moves through steps 1 to 3 as each group starts and
            // finishes; a null screen is allowed here.
            loadingScreen.text = StringTable.Instance.GetBody(RequestKind.LOGIN_STEP_TEXT_1);
        }

        // Load Connection Data
        var parallelTaskCollection = new ParallelTaskCollection();
        parallelTaskCollection.Add(serviceFactory.Create<IBalanceRequest>()
                .SetAnswer(new ServiceAnswer<CatalogResult>(null, exceptionCallback)) as ITask);
        parallelTaskCollection.Add(serviceFactory.Create<CubeTypeRequest>()
                .SetAnswer(new ServiceAnswer<Dictionary<CubeTypeID, WeaponStats>>(null, exceptionCallback)) as ITask);
        parallelTaskCollection.Add(serviceFactory.Create<ItemCatalogRequest>()
                .SetAnswer(new ServiceAnswer<Dictionary<uint, ServerEndpoint>>(null, exceptionCallback)) as ITask);
        parallelTaskCollection.Add(serviceFactory.Create<CubeColorRequest>()
                .SetAnswer(new ServiceAnswer<Dictionary<CubeTypeID, CubeColorInfo>>(null, exceptionCallback)) as ITask);
        parallelTaskCollection.Add(serviceFactory.Create<IServiceCommand, int>(6)
                .SetAnswer(new ServiceAnswer<ResultBuffer>(null, exceptionCallback)) as ITask);
        serialTasks.Add(parallelTaskCollection);

        // The step 2 text is set once every connection-data request has finished, just before the
        // game data group starts.
        parallelTaskCollection.onComplete += () =>
        {
            if (loadingScreen != null)
            {
                loadingScreen.text = StringTable.Instance.GetBody(RequestKind.LOGIN_STEP_TEXT_2);
            }
        };
        
        var gameDataTasks = new ParallelTaskCollection();
        gameDataTasks.Add(serviceFactory.Create<LevelUpDataRequest>()
                .SetAnswer(new ServiceAnswer<List<LevelUpData>>(null, exceptionCallback)) as ITask);
        gameDataTasks.Add(serviceFactory.Create<RPTotalRequest>()
                .SetAnswer(new ServiceAnswer<uint[]>(null, exceptionCallback)) as ITask);
        gameDataTasks.Add(serviceFactory.Create<RewardRequest>()
                .SetAnswer(new ServiceAnswer<CountTable>(null, exceptionCallback)) as ITask);
        gameDataTasks.Add(serviceFactory.Create<TimeSpanRequest>()
                .SetAnswer(new ServiceAnswer<TimeSpan>(null, exceptionCallback)) as ITask);
        gameDataTasks.Add(serviceFactory.Create<RewardListRequest>()
                .SetAnswer(new ServiceAnswer<List<uint>>(null, exceptionCallback)) as ITask);

        serialTasks.Add(gameDataTasks);

        gameDataTasks.onComplete += () =>
        {
            if (loadingScreen != null)
            {
                loadingScreen.text = StringTable.Instance.GetBody(RequestKind.LOGIN_STEP_TEXT_3);
            }
        };

        return serialTasks;
    }

    public static void LoadStartup(Action<ServiceBehaviour> exceptionCallback,
        bool poolInstances, GenericLoadingScreen loadingScreen)
    {
        Print.Log("LoadStartup");

        try
        {
            TaskRoutine startupTasks = null;
            // startupTasks is assigned below before any task runs, so this closure can stop the
            // whole routine on the first failure.
            Action<ServiceBehaviour> exceptionEvent = 
                (v) =>
            {
                Debug.LogError("failure within the sync setup");
                startupTasks.Stop();
                exceptionCallback(v);
            };
            
            // Unlike BuildLoginSteps, this path needs a non-null loading screen and slider.
            loadingScreen.slider.gameObject.SetActive(true);

            var parallelTasks = new ParallelTaskCollection();
            var loadTasks = new ParallelTaskCollection();
            var serialTasks = new SerialTaskCollection();

            // Asset setup and the login steps run in parallel inside loadTasks, and the level load
            // waits for both.
            var assetTasks = AssetBundleManager.Instance.SetupAssetToLoad(exceptionEvent);
            loadTasks.Add(assetTasks);
            var loadSerialTasks = BuildLoginSteps(exceptionEvent, poolInstances, loadingScreen);
            loadTasks.Add(loadSerialTasks);

            serialTasks.Add(loadTasks);
            serialTasks.Add(BuildLevelLoad(exceptionEvent, loadingScreen));
            // Both handlers run only after the level load finishes, in the order added: telemetry
            // first, then the connection opens.
            serialTasks.onComplete += StartGame;
            serialTasks.onComplete += OpenConnection;

            parallelTasks.Add(serialTasks);
            // The slider loop runs beside the main chain, so loading does not wait on it.
            parallelTasks.Add(SyncHelperMethod(loadingScreen, assetTasks));

            startupTasks = TaskRunner.Instance.CreateTask(parallelTasks);
            startupTasks.Start();
        }
        catch (Exception exception)
        {
            exceptionCallback(new ServiceBehaviour(RequestKind.STARTUP_PHASE)
            {
                exceptionThrown = exception
            });
        }
    }

    static IEnumerator SyncHelperMethod(GenericLoadingScreen loadingScreen, TaskCollection taskCollection)
    {
        // The loop stops updating once asset setup reports full progress, and it does not itself
        // set the slider to 1.
        while (taskCollection.progress < 1)
        {
            SetSyncSliderProgress(loadingScreen, taskCollection.progress);
            yield return null;
        }
    }

    static void SetSyncSliderProgress(GenericLoadingScreen loadingScreen, float value)
    {
        loadingScreen.slider.value = value;
        loadingScreen.slider.ForceUpdate();
    }

    public static SerialTaskCollection BuildLevelLoad(Action<ServiceBehaviour> exceptionCallback, GenericLoadingScreen loadingScreen)
    {
        // The connection is closed when the level load is built, which is before any startup task
        // runs; OpenConnection reopens it at the end.
        NetworkConnectionManager.GetInstance().Close();

        // The callback sets the step 4 text, and the final false is passed on to the asset
        // manager.
        SerialTaskCollection levelToLoadTasks =
                AssetBundleManager.Instance.SetupLevelToLoad(levelName, exceptionCallback,
                                                                () =>
                                                                {
                                                                    if (loadingScreen != null)
                                                                    {
                                                                        loadingScreen.text = StringTable.Instance.GetBody(RequestKind.LOGIN_STEP_TEXT_4);
                                                                    }
                                                                },
                                                                false);

        return levelToLoadTasks;
    }

    static IEnumerator MainMenuTransition()
    {
        // Loads the level scene asynchronously and finishes once loading is done.
        yield return Application.LoadLevelAsync(levelName);
    }

    static void StartGame()
    {
        Telemetry.ShowTutorialEnd();
    }

    static void OpenConnection()
    {
        NetworkConnectionManager.GetInstance().Open();
    }
}
