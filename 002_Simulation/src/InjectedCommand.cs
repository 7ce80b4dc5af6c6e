/*
 * Command that receives three injected services through its setters. SetArgument ignores its
 * argument and returns the same instance so calls can be chained, and Execute performs no work.
 */
using Svelto.IoC;

internal sealed class InjectedCommand : CommandBase, ICommand
{
    private CubeRemovalService firstDependency;

    private GameStateService secondDependency;

    private DependencyContainer thirdDependency;

    [Inject]
    public CubeRemovalService FirstDependency
    {
        private get
        {
            return this.firstDependency;
        }
        set
        {
            this.firstDependency = value;
        }
    }

    [Inject]
    public GameStateService SecondDependency
    {
        private get
        {
            return this.secondDependency;
        }
        set
        {
            this.secondDependency = value;
        }
    }

    [Inject]
    public DependencyContainer ThirdDependency
    {
        private get
        {
            return this.thirdDependency;
        }
        set
        {
            this.thirdDependency = value;
        }
    }

    /// <summary>
    /// Any T is accepted, including null, since the parameter is never read.
    /// </summary>
    public ICommand SetArgument<T>(T parameter)
    {
        return this;
    }

    public void Execute()
    {
    }
}
