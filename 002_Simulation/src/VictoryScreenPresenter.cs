/*
 * Runs a request command unless a block edit mode is active, then shows the victory screen with
 * its sound. After its animation ends and one more second passes, it runs the next command.
 */
using Fabric;
using Svelto.Context;
using Svelto.IoC;
using Svelto.Tasks;
using System.Collections;
using UnityEngine;

sealed class VictoryScreenPresenter : ICommand
{
    public void Execute()
    {
        if (!GameStateService.IsAnyBlockEditMode())
        {
            RequestCommand request = Services.Get<RequestCommand>();
            request.Execute();
        }

        _CreateVictoryScreen();
    }

    [Inject]
    public DependencyContainer Services { private get; set; }

    [Inject]
    public GameStateService GameStateService { private get; set; }

    [Inject]
    public GameObjectFactory ViewFactory { private get; set; }

    private void _CreateVictoryScreen()
    {
        GameObject obj = ViewFactory.Build(Prefabs.Teams.VictoryScreen);

        EventManager.Instance.PostEvent(ResourceStrings.DecodeString(-1506083946), EventAction.PlaySound);

        TaskRunner.Instance.Run(PlayVictoryAnimation(obj.animation));
    }

    private IEnumerator PlayVictoryAnimation(Animation animation)
    {
        // Polled once per task step until the animation on the built prefab stops playing.
        while (animation.isPlaying)
            yield return null;

        yield return new WaitForSeconds(1f);

        // TaskRunCommand runs only after this wait, never during Execute itself.
        TaskRunCommand nextCommand = Services.Get<TaskRunCommand>();
        nextCommand.Execute();
    }
}
