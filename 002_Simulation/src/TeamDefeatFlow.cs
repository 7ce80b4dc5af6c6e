using Svelto.Context;
using Svelto.IoC;
using UnityEngine;
using Fabric;

internal sealed class TeamDefeatFlow : ICommand
{
    DependencyContainer _commandBuilder;
    GameObjectFactory _viewFactory;

    [Inject]
    public DependencyContainer CommandBuilder
    {
        private get { return _commandBuilder; }
        set { _commandBuilder = value; }
    }
    [Inject]
    public GameObjectFactory ViewFactory
    {
        private get { return _viewFactory; }
        set { _viewFactory = value; }
    }

    public TeamDefeatFlow()
    { }

    public void Execute()
    {
        // The defeat is recorded as a team defeat before the defeat screen is built.
        LoseGameCommand remove = CommandBuilder.Add<LoseGameCommand>(new object[] { LoseType.TeamDefeat });
        remove.Execute();

        GameObject victoryScreen = ViewFactory.Build(Prefabs.Teams.DefeatScreen);

        EventManager.Instance.PostEvent(ResourceStrings.DecodeString(-1506083889), EventAction.PlaySound);

        // Follow-up work waits for the screen's animation; this assumes the prefab has an
        // Animation component.
        TaskRunner.Instance.Run(DelayedAction(victoryScreen.animation));
    }

    System.Collections.IEnumerator DelayedAction(Animation animation)
    {
        while (animation.isPlaying)
        {
            yield return null;
        }

        // Once the animation stops there is a further one second pause before the next task runs.
        yield return new WaitForSeconds(1f);

        TaskRunCommand taskRunCommand = CommandBuilder.Get<TaskRunCommand>();
        taskRunCommand.Execute();
    }
}
