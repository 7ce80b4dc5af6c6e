/*
 * Builds commands by parameterless constructor, by reflection with constructor arguments, or from
 * a caller's delegate. Each one is then passed through the injected container before it is
 * returned, so its [Inject] properties are set before use.
 */
using System;
using Svelto.IoC;

internal sealed class CommandFactory : DependencyContainer
{
    [Inject]
    public IContainer Container { private get; set; }

    public TCommand CreateCommand<TCommand>() where TCommand : ICommand, new()
    {
        TCommand command = new TCommand();
        Container.Inject<TCommand>(command);
        return command;
    }

    public TCommand CreateCommandWithArgs<TCommand>(params object[] args) where TCommand : ICommand
    {
        // Activator picks the constructor that matches the runtime types of args, and throws
        // MissingMethodException when none does.
        TCommand command = (TCommand)Activator.CreateInstance(typeof(TCommand), args);
        Container.Inject<TCommand>(command);
        return command;
    }

    public TCommand CreateCommandFrom<TCommand>(Func<ICommand> factory) where TCommand : ICommand
    {
        // Throws InvalidCastException if the delegate returns a command of a different type.
        TCommand command = (TCommand)factory();
        Container.Inject<TCommand>(command);
        return command;
    }
}
