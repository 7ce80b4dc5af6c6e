/*
 * Deactivates, through the injected item service, the item whose index arrives in the
 * CompressedTransformState argument.
 */
using Svelto.IoC;

internal sealed class DeactivateCommand : CommandBase, ICommand
{
    private CompressedTransformState _state;

    [Inject]
    public IItemService Service { private get; set; }

    public ICommand SetArgument<T>(T input)
    {
        _state = input as CompressedTransformState;

        return this;
    }

    public void Execute()
    {
        Service.Deactivate(_state.index);
    }
}
