/// <summary>
/// Reads one kind of input each frame in Execute and passes it to the registered components whose
/// hook it serves; other components are ignored.
/// </summary>
internal interface IInputPlugin
{
    void RegisterComponent(IInputComponent component);
    void UnregisterComponent(IInputComponent component);
    void Execute();
}
