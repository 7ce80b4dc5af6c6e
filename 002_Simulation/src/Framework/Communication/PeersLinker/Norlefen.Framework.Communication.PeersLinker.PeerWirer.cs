/*
 * Gives one peer an event bus and reads its class attributes. CanListen types on a command factory
 * map to commands from GetCommandFor, and CanDispatch types on a dispatcher peer go into willCast.
 * Notifies subscribes another wirer's commands to this bus for each type both sides share. When
 * the peer raises notify, a notification of a declared type is executed on the bus.
 */
namespace Framework.Communication.PeersLinker
{
	using Framework.Communication.Dispatcher;
	using System;
	using System.Collections.Generic;
	using System.Reflection;

	public class PeerWirer
	{
		private EventBus dispatcher;

		private Dictionary<Type, ICommand> listens;

		private List<Type> willCast;

		private IPeer reference;

		public PeerWirer(IPeer peer)
		{
			this.dispatcher = new EventBus();
			this.listens = new Dictionary<Type, ICommand>();
			this.willCast = new List<Type>();
			// reference must be set before Introduce, whose log lines read it.
			this.reference = peer;
			if (peer is IDispatcherPeer)
			{
				(peer as IDispatcherPeer).notify += new onDispatch(this.DispatcherPeerNotify);
			}
			// Dictionary.Add throws if a class declares the same CanListen type twice.
			this.Introduce(peer);
		}

		public void Notifies(PeerWirer subscriber)
		{
			foreach (Type current in this.willCast)
			{
				// A type this peer casts but the subscriber does not listen to is only logged.
				// PeersLinker calls Notifies in both directions, so each side gets the other's
				// matching types.
				if (subscriber.SubscribesTo(current))
				{
					this.dispatcher.Subscribe<Type>(current, subscriber.listens[current]);
				}
				else
				{
					UnityEngine.Debug.Log(global::ResourceStrings.DecodeString(-1506103368) + subscriber.reference.ToString() + global::ResourceStrings.DecodeString(-1506103402) + current.ToString());
				}
			}
		}

		private void Introduce(IPeer colleague)
		{
			Attribute[] customAttributes = Attribute.GetCustomAttributes(colleague.GetType());
			Attribute[] array = customAttributes;
			for (int i = 0; i < array.Length; i++)
			{
				Attribute attribute = array[i];
				if (colleague is IPeerCommandFactory && attribute is CanListenAttribute)
				{
					Type notificationType = (attribute as CanListenAttribute).notificationType;
					// Types not assignable to INotification are logged and left out of listens.
					if (typeof(INotification).IsAssignableFrom(notificationType))
					{
						UnityEngine.Debug.Log(global::ResourceStrings.DecodeString(-1506103368) + this.reference.ToString() + global::ResourceStrings.DecodeString(-1506103411) + notificationType.ToString());
						this.listens.Add(notificationType, (colleague as IPeerCommandFactory).GetCommandFor(notificationType));
					}
					else
					{
						UnityEngine.Debug.Log(global::ResourceStrings.DecodeString(-1506103368) + this.reference.ToString() + global::ResourceStrings.DecodeString(-1506104218) + notificationType.ToString());
					}
				}
				else if (colleague is IDispatcherPeer && attribute is CanDispatchAttribute)
				{
					this.willCast.Add((attribute as CanDispatchAttribute).notificationType);
				}
			}
		}

		private bool CanCastType(Type p)
		{
			// List.Contains compares exact Type objects, so a subclass of a declared notification
			// type does not match.
			return this.willCast.Contains(p);
		}

		private bool SubscribesTo(Type p)
		{
			return this.listens.ContainsKey(p);
		}

		private void DispatcherPeerNotify(INotification command)
		{
			if (this.CanCastType(command.GetType()))
			{
				UnityEngine.Debug.Log(global::ResourceStrings.DecodeString(-1506104271) + this.reference.ToString() + global::ResourceStrings.DecodeString(-1506104273) + command.ToString());
				this.dispatcher.ExecuteAll<INotification>(command);
			}
			else
			{
				UnityEngine.Debug.Log(global::ResourceStrings.DecodeString(-1506104271) + this.reference.ToString() + global::ResourceStrings.DecodeString(-1506104310) + command.ToString());
			}
		}
	}
}
