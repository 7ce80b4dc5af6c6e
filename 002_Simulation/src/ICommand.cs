/// <summary>An action to run later, such as a handler subscribed on the EventBus.</summary>
public interface ICommand
{
    void Execute();
}
