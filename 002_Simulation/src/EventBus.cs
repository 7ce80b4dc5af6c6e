/*
 * Dispatches commands by key. Subscribe builds a list per key and Unsubscribe drops a key once its
 * list empties. Publish, PublishValues and ExecuteAll run the key's commands in subscription
 * order, handing over the arguments first.
 */
using System.Collections.Generic;

internal sealed class EventBus : EventBase
{
    private Dictionary<object, List<ICommand>> commands = new Dictionary<object, List<ICommand>>();

    public void Subscribe<T>(T key, ICommand command)
    {
        // Nothing stops the same command being added twice; it then runs twice per publish and
        // needs two Unsubscribe calls.
        if (!commands.ContainsKey(key))
            commands.Add(key, new List<ICommand>());

        commands[key].Add(command);
    }

    public void Unsubscribe<T>(T key, ICommand command)
    {
        if (commands.ContainsKey(key))
        {
            commands[key].Remove(command);

            if (commands[key].Count == 0)
                commands.Remove(key);
        }
    }

    public void Publish<T, U>(T key, U value)
    {
        List<ICommand> list;
        if (commands.TryGetValue(key, out list))
        {
            foreach (ICommand command in list)
            {
                // ParamsSetter commands get the value inside a one-element array, CommandBase
                // commands get it typed, and any other command runs without it.
                if (command is ParamsSetter)
                    (command as ParamsSetter).WithArguments(new object[] { value });
                else if (command is CommandBase)
                    (command as CommandBase).SetArgument<U>(value);

                command.Execute();
            }
        }
    }

    public void PublishValues<T>(T key, params object[] values)
    {
        List<ICommand> list;
        if (commands.TryGetValue(key, out list))
        {
            foreach (ICommand command in list)
            {
                if (command is ParamsSetter)
                    (command as ParamsSetter).WithArguments(values);
                else if (command is CommandBase)
                    (command as CommandBase).SetArgument<object>(values[0]);

                command.Execute();
            }
        }
    }

    public void ExecuteAll<T>(T key)
    {
        List<ICommand> list;
        if (commands.TryGetValue(key, out list))
            list.ForEach(ExecuteCommand);
    }

    private static void ExecuteCommand(ICommand command)
    {
        command.Execute();
    }
}
