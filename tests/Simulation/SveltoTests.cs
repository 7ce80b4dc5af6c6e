using System.Collections;
using System.Collections.Generic;
using Svelto.IoC;
using Svelto.ServiceLayer;
using Svelto.Tasks;
using UnityEngine;
using Xunit;

// The engine stand-in's loop and the task runner are process-wide.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class SveltoTests
{
    sealed class NoRequests : ServiceRequestFactory { }

    [Fact]
    public void ContainerBuildsOneInjectedTimerWhoseTaskStopsWhenTheFrameworkGoes()
    {
        var container = new ContextContainer();
        container.Bind<IServiceRequestFactory>().AsSingle<NoRequests>();
        container.Bind<ElapsedSecondsTimer>().AsSingle();
        var timer = container.Build<ElapsedSecondsTimer>();
        Assert.Same(timer, container.Build<ElapsedSecondsTimer>());
        Assert.IsType<NoRequests>(typeof(ElapsedSecondsTimer).GetProperty("RequestFactory").GetValue(timer));

        var ticks = new List<int>();
        timer.AddTickListener(ticks.Add);
        timer.Start();
        EngineLoop.Run(3);
        // The first step runs at Start and ticks once; within the first second no more come.
        Assert.Equal(new[] { 0 }, ticks);

        // Stopping the timer reports zero once, and no step runs after it.
        container.NotifyFrameworkDeinitialized();
        EngineLoop.Run(3);
        Assert.Equal(new[] { 0, 0 }, ticks);
    }

    [Fact]
    public void SerialTaskCollectionRunsLevelLoadsInTurnAndWaitsBetween()
    {
        var tasks = new SerialTaskCollection();
        int completed = 0;
        tasks.Add(new LoadLevelTask("first"));
        tasks.Add(Pause());
        tasks.Add(new LoadLevelTask("second"));
        tasks.onComplete += () => completed++;
        TaskRunner.Instance.Run(tasks);

        EngineLoop.Run(3);
        Assert.Equal("first", Application.loadedLevelName);
        Assert.Equal(0, completed);

        EngineLoop.Run(60);
        Assert.Equal("second", Application.loadedLevelName);
        Assert.Equal(1, completed);
        Assert.Equal(1f, tasks.progress);
    }

    static IEnumerator Pause()
    {
        yield return new WaitForSeconds(0.5f);
    }
}
