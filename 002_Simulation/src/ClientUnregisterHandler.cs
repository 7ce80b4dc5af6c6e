/*
 * On a true disconnect flag, this broadcasts ClientUnregistered with an empty payload and then
 * removes the component from the entity context; false does nothing.
 */
using Svelto.Context;
using Svelto.ES;
using Svelto.IoC;

sealed class ClientUnregisterHandler : ComponentBase, Framework.ES.IComponent, IInputComponent
{
    [Inject]
    public EventDispatcher2 Dispatcher { private get; set; }

    [Inject]
    public IEntitySystemContext Context { private get; set; }

    public void NotifyEvent(bool isDisconnected)
    {
        if (isDisconnected)
        {
            Dispatcher.NotifySubmitResult(NetworkEvents.NetworkEvent.ClientUnregistered, new SerializableData());

            Context.RemoveComponent(this);
        }
    }
}
