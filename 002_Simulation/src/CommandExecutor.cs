/*
 * Stores a BytePair argument; Execute passes its second value, then its first, to the injected
 * IMatchListener's DispatchIntPair.
 */
using System.Runtime.CompilerServices;
using Svelto.IoC;
internal sealed class CommandExecutor : CommandBase, ICommand
{
    BytePair _cec;
    [Inject] internal IMatchListener MessageSender { private get; set; }

    public ICommand SetArgument<T>(T data)
    {
        _cec = data as BytePair;
        return this;
    }

    public void Execute()
    {
        MessageSender.DispatchIntPair(_cec.GetSecondValue(), _cec.GetFirstValue());
    }
}
