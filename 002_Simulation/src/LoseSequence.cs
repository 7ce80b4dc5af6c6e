/*
 * Runs a loss by building and executing three commands in order through the injected container: a
 * teleport-out game loss, loss of the current target id, then a task run.
 */
using Svelto.IoC;

sealed class LoseSequence : ICommand
{
    [Inject]
    public DependencyContainer Container { private get; set; }

    [Inject]
    public GameStateService GameData { private get; set; }

    public void Execute()
    {
        var loseGameCommand = Container.Build<LoseGameCommand>(new object[] { LoseType.TeleportOut });
        loseGameCommand.Execute();

        var loseTargetCommand = Container.Build<LoseTargetCommand>(new object[] { GameData.GetTargetId() });
        loseTargetCommand.Execute();

        var taskRunCommand = Container.Build<TaskRunCommand>();
        taskRunCommand.Execute();
    }
}
