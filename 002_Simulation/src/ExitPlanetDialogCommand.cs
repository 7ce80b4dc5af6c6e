/*
 * When executed, opens the exit-planet dialog by building its prefab through the injected
 * GameObjectFactory, which must be set before Execute.
 */
using Svelto.Context;
using Svelto.IoC;

internal sealed class ExitPlanetDialogCommand : ICommand
{
    private GameObjectFactory gameObjectFactory;

    [Inject]
    internal GameObjectFactory GameObjectFactory
    {
        private get { return this.gameObjectFactory; }
        set { this.gameObjectFactory = value; }
    }

    public void Execute()
    {
        this.OpenDialog();
    }

    private void OpenDialog()
    {
        this.GameObjectFactory.Build(Prefabs.ExitPlanetDialog);
    }
}
