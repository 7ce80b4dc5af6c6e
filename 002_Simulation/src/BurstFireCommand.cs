/*
 * Runs a burst for the item at the argument's index, using its angleX as the shot count.
 */
using Svelto.IoC;

internal sealed class BurstFireCommand : CommandBase, ICommand
{
    private CompressedTransformState _state;

    [Inject]
    public IItemService Shooter { private get; set; }

    public ICommand SetArgument<T>(T input)
    {
        _state = input as CompressedTransformState;

        return this;
    }

    public void Execute()
    {
        Shooter.BeginBurst(_state.index, _state.angleX);

        // With angleX 3, shots 1 and 2 call FireShot and shot 3 calls FinishBurst; with 0 or less,
        // only BeginBurst runs.
        for (int shots = (int)_state.angleX, shot = 1; shot <= shots; shot++)
        {
            if (shot == shots)
            {
                Shooter.FinishBurst(_state.index);
            }
            else
            {
                Shooter.FireShot(_state.index);
            }
        }
    }
}
