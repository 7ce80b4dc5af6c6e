/*
 * Passes the index of a stored compressed transform state to the item service's bmm call.
 */
using Svelto.IoC;

internal sealed class ItemUseCommand : CommandBase, ICommand
{
    [Inject]
    public IItemService ItemService { private get; set; }

    public ICommand SetArgument<T>(T data)
    {
        _state = data as CompressedTransformState;
        return this;
    }

    public void Execute()
    {
        // Throws NullReferenceException unless SetArgument was first given a
        // CompressedTransformState.
        ItemService.bmm(_state.index);
    }

    private CompressedTransformState _state;
}
