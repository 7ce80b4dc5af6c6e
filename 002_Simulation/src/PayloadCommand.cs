/*
 * Holds a CommandPayload so an injected ICommandExecutor can run it later through the ICommand
 * interface.
 */
using Svelto.IoC;

class PayloadCommand : CommandBase, ICommand
{
    CommandPayload m_payload;
    ICommandExecutor m_service;

    [Inject]
    public ICommandExecutor Service 
    {
        private get { return m_service; }
        set { m_service = value; }
    }

    public ICommand SetArgument<T>(T payload)
    {
        // An argument of another type leaves the payload null, since the as cast does not throw;
        // returning this allows chaining into Execute.
        m_payload = payload as CommandPayload;
        return this;
    }

    public void Execute()
    {
        Service.Execute(m_payload);
    }

}
