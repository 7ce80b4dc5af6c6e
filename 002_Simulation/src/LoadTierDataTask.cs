/*
 * Loads tier data from the server unless it is already cached. Execute either completes at once
 * from GameDataCache or runs a client, opens a session and sends a request whose reply is parsed
 * into the four cache lists. Complete then reports success through the answer and the completion
 * listeners. Every failure goes through Fail, which queues logging and the hand-off to the service
 * behaviour on the main thread. The service behaviour's Retry is pointed at a reconnect with the
 * same client.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using PlayerIOClient;
using Svelto.ServiceLayer;
using Svelto.Tasks;
using UnityEngine;

internal sealed class LoadTierDataTask : ServiceRequestBase, IAnswerOnComplete<TierData>, IServiceRequest, IAbstractTask, ITask
{
	private IServiceAnswer<TierData> answer;

	private ServiceBehaviour serviceBehaviour;

	private Action<bool> onComplete;

	private bool done;

	private float currentProgress;

	public LoadTierDataTask()
	{
		this.CreateServiceBehaviour();
	}

	/// <summary>
	/// Synchronized serializes adds and removes on this instance, so no listener is lost in the
	/// read-modify-write of the delegate field.
	/// </summary>
	[MethodImpl(MethodImplOptions.Synchronized)]
	public void AddCompleteListener(Action<bool> listener)
	{
		this.onComplete = (Action<bool>)Delegate.Combine(this.onComplete, listener);
	}

	[MethodImpl(MethodImplOptions.Synchronized)]
	public void RemoveCompleteListener(Action<bool> listener)
	{
		this.onComplete = (Action<bool>)Delegate.Remove(this.onComplete, listener);
	}

	public bool isDone
	{
		get
		{
			return this.done;
		}
	}

	private void SetDone(bool value)
	{
		this.done = value;
	}

	public float progress
	{
		get
		{
			return this.currentProgress;
		}
	}

	private void SetProgress(float value)
	{
		this.currentProgress = value;
	}

	/// <summary>
	/// Same as AddCompleteListener but without the lock, and it returns the task so that calls can
	/// be chained.
	/// </summary>
	public IAbstractTask OnComplete(Action<bool> action)
	{
		this.onComplete = (Action<bool>)Delegate.Combine(this.onComplete, action);
		return this;
	}

	public IServiceRequest SetAnswer(IServiceAnswer<TierData> serviceAnswer)
	{
		this.answer = serviceAnswer;
		return this;
	}

	public void Execute()
	{
		// A non-null multiplier list is taken as cached data, so Complete runs without any network
		// request.
		if (GameDataCache.multipliers != null)
		{
			this.Complete();
			return;
		}
		ServerConnector.GetInstance().RunWithClient(new Action<Client>(this.ConnectWithClient));
	}

	private void ConnectWithClient(Client client)
	{
		LoadTierDataTask.ConnectContext context = new LoadTierDataTask.ConnectContext();
		context.client = client;
		context.owner = this;
		// Retry captures the same client, so a retry repeats the session connect and the request
		// from the start.
		this.serviceBehaviour.Retry = new Action(context.Reconnect);
		ServerConnector connector = ServerConnector.GetInstance();
		Action<RoomConnection2> sendRequest = new Action<RoomConnection2>(context.SendJoinRequest);
		// Connect failures are reported through this instance's failure path.
		connector.ConnectSession(sendRequest, (exception, flag) => this.OnDataError(exception));
	}

	private void CreateServiceBehaviour()
	{
		this.serviceBehaviour = new ServiceBehaviour(RequestKind.LOAD_TIER_DATA);
	}

	private void OnTierDataReceived(Message message)
	{
		LoadTierDataTask.DataReadContext context = new LoadTierDataTask.DataReadContext();
		context.message = message;
		context.owner = this;
		ServiceTryCatch.TryCatch(this, new Action(context.ReadData), new Action(this.Complete), new Action<Exception>(context.OnReadFailed));
	}

	private void Complete()
	{
		this.SetDone(true);
		this.SetProgress(1f);
		// The answer and its succeed callback are both optional; the TierData is built from the
		// cache, so it holds whatever the latest parse stored.
		if (this.answer != null && this.answer.succeed != null)
		{
			this.answer.succeed(new TierData(GameDataCache.multipliers, GameDataCache.unlockedIds, GameDataCache.ownedIds, GameDataCache.names));
		}
		if (this.onComplete != null)
		{
			this.onComplete(true);
		}
	}

	private void OnServerError(PlayerIOError error)
	{
		this.serviceBehaviour.reasonID = FailureReason.SERVER_WAS_UNABLE_TO_REPLY;
		this.Fail(error, true);
	}

	private void OnDataError(Exception exception)
	{
		this.Fail(exception, false);
	}

	private void Fail(Exception exception, bool isServerError)
	{
		// Logging and serviceBehaviour.Failed are pushed to MainThreadCaller instead of running on
		// the calling thread.
		MainThreadCaller.Instance.PushAction(delegate
		{
			Debug.LogError(ResourceStrings.DecodeString(-1506118630) + exception.Message);
			Debug.LogError(ResourceStrings.DecodeString(-1506110516) + exception.StackTrace);
			this.serviceBehaviour.Failed(exception, this.answer, isServerError);
		});
	}

	/// <summary>
	/// The message holds a count followed by that many groups of float, uint, uint and string; with
	/// a count of 2 the values sit at indices 1 to 8. The cache lists are replaced only after the
	/// whole loop, so a read that throws leaves the previous cache untouched.
	/// </summary>
	private void ParseTierData(Message message)
	{
		List<float> multipliers = new List<float>();
		List<uint> unlockedIds = new List<uint>();
		List<uint> ownedIds = new List<uint>();
		List<string> names = new List<string>();
		uint index = 0U;
		int count = message.GetInt(index++);
		for (int i = 0; i < count; i++)
		{
			multipliers.Add(message.GetFloat(index++));
			unlockedIds.Add(message.GetUInt(index++));
			ownedIds.Add(message.GetUInt(index++));
			names.Add(message.GetString(index++));
		}
		GameDataCache.multipliers = multipliers;
		GameDataCache.unlockedIds = unlockedIds;
		GameDataCache.ownedIds = ownedIds;
		GameDataCache.names = names;
	}

	private sealed class DataReadContext
	{
		internal Message message;

		internal LoadTierDataTask owner;

		public DataReadContext()
		{
		}

		internal void ReadData()
		{
			this.owner.ParseTierData(this.message);
		}

		internal void OnReadFailed(Exception exception)
		{
			// Setting DATA_CORRUPTED first means parse failures reach Fail with that reason and
			// with isServerError false.
			this.owner.serviceBehaviour.reasonID = FailureReason.DATA_CORRUPTED;
			this.owner.OnDataError(exception);
		}
	}

	private sealed class ConnectContext
	{
		internal Client client;

		internal LoadTierDataTask owner;

		public ConnectContext()
		{
		}

		internal void Reconnect()
		{
			this.owner.ConnectWithClient(this.client);
		}

		/// <summary>
		/// Each request carries a fresh Guid. Exceptions while sending are reported as failures.
		/// </summary>
		internal void SendJoinRequest(RoomConnection2 connection)
		{
			try
			{
				Message message = Message.Create(ResourceStrings.DecodeString(-1506118401), new object[]
				{
					Guid.NewGuid().ToString()
				});
				// The handler is keyed by the request's own message type and registered before
				// Send, so a reply of that type has a handler when it arrives.
				connection.AddMessageHandler(new string[]
				{
					message.Type
				}, new Action<object, Message>(this.OnJoinReply));
				connection.Send(message, new Action<Exception>(this.owner.OnDataError));
			}
			catch (Exception exception)
			{
				this.owner.OnDataError(exception);
			}
		}

		internal void OnJoinReply(object sender, Message reply)
		{
			this.owner.OnTierDataReceived(reply);
		}
	}

	private sealed class FailureState
	{
		internal Exception error;

		internal bool succeeded;

		internal LoadTierDataTask owner;
	}
}
