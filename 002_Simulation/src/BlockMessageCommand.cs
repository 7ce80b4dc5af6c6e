/*
 * Command that keeps the CompressedTransformState given to SetArgument and, on Execute, passes
 * that state's index to MessageBus.bmj.
 */
using UnityEngine;

internal sealed class BlockMessageCommand : CommandBase, ICommand
{
    private CompressedTransformState node;

    [Svelto.IoC.Inject]
    public IItemService MessageBus { private get; set; }

    public ICommand SetArgument<T>(T o)
    {
        node = (object)o as CompressedTransformState;
        return this;
    }

    public void Execute()
    {
        MessageBus.bmj(node.index);
    }
}
