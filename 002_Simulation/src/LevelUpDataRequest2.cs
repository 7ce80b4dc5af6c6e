/*
 * Loads the per-level table as a service request and caches it in GameDataCache.levelUps. Execute
 * answers at once from the cache, or else connects through ServerConnector and sends a message
 * carrying a fresh GUID. A handler is registered for that message's type. The reply is parsed into
 * the cache, and only then are the answer and OnComplete callbacks invoked. Every failure path
 * funnels into ReportFailure, which defers logging and serviceBehaviour.Failed to
 * MainThreadCaller. The three nested classes each carry the owner and the values one callback
 * needs.
 */
using System;
using System.Collections.Generic;
using PlayerIOClient;
using Svelto.ServiceLayer;
using Svelto.Tasks;
using UnityEngine;

internal sealed class LevelUpDataRequest2 : IAnswerOnComplete<List<LevelUpData>>, LevelUpDataRequest, IServiceRequest, IAbstractTask, ITask
{
	public LevelUpDataRequest2()
	{
		this.InitServiceBehaviour();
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
	/// Callbacks accumulate, and each one receives true on success. Returning this allows chaining.
	/// </summary>
	public IAbstractTask OnComplete(Action<bool> callback)
	{
		this.onComplete = (Action<bool>)Delegate.Combine(this.onComplete, callback);
		return this;
	}

	public IServiceRequest SetAnswer(IServiceAnswer<List<LevelUpData>> answer)
	{
		this.answer = answer;
		return this;
	}

	/// <summary>
	/// If the cache is already filled, no network request is made and success is reported at once.
	/// </summary>
	public void Execute()
	{
		if (GameDataCache.levelUps == null)
		{
			ServerConnector.GetInstance().RunWithClient(new Action<Client>(this.RequestWithClient));
		}
		else
		{
			this.NotifySuccess();
		}
	}

	/// <summary>
	/// Retry is set to the sender's Retry, which repeats this method with the same client. The
	/// isFatal flag from ConnectSession is not passed on, because OnDataError always reports a
	/// non-fatal failure.
	/// </summary>
	private void RequestWithClient(Client client)
	{
		LevelUpDataRequest2.LevelRequestSender sender = new LevelUpDataRequest2.LevelRequestSender();
		sender.client = client;
		sender.owner = this;
		this.serviceBehaviour.Retry = new Action(sender.Retry);
		ServerConnector.GetInstance().ConnectSession(new Action<RoomConnection2>(sender.SendRequest), delegate(Exception error, bool isFatal)
		{
			this.OnDataError(error);
		});
	}

	private void InitServiceBehaviour()
	{
		this.serviceBehaviour = new ServiceBehaviour(RequestKind.LOAD_PLAYERLEVELDATA);
	}

	/// <summary>
	/// ParseReply, NotifySuccess and OnParseFailed are passed to ServiceTryCatch.TryCatch together
	/// with this request.
	/// </summary>
	private void OnMessageReceived(Message message)
	{
		LevelUpDataRequest2.ReplyParser parser = new LevelUpDataRequest2.ReplyParser();
		parser.reply = message;
		parser.owner = this;
		ServiceTryCatch.TryCatch(this, new Action(parser.ParseReply), new Action(this.NotifySuccess), new Action<Exception>(parser.OnParseFailed));
	}

	/// <summary>
	/// The answer receives a new list built from the cache. Adding or removing entries on it leaves
	/// GameDataCache.levelUps unchanged, though the LevelUpData items are shared.
	/// </summary>
	private void NotifySuccess()
	{
		this.SetDone(true);
		this.SetProgress(1f);
		if (this.answer != null && this.answer.succeed != null)
		{
			this.answer.succeed(new List<LevelUpData>(GameDataCache.levelUps));
		}
		if (this.onComplete != null)
		{
			this.onComplete(true);
		}
	}

	private void OnDataError(Exception error)
	{
		this.ReportFailure(error, false);
	}

	/// <summary>
	/// The log and the Failed call are queued on MainThreadCaller rather than run on the calling
	/// thread.
	/// </summary>
	private void ReportFailure(Exception error, bool isFatal)
	{
		LevelUpDataRequest2.FailureReporter reporter = new LevelUpDataRequest2.FailureReporter();
		reporter.error = error;
		reporter.isFatal = isFatal;
		reporter.owner = this;
		MainThreadCaller.Instance.PushAction(new Action(reporter.LogAndFail));
	}

	/// <summary>
	/// Layout: index 0 holds the entry count as an int, then two uints per entry. A count of 2
	/// reads indices 1 to 4. The cache is assigned only after the loop, so an exception partway
	/// through leaves the previous cache in place.
	/// </summary>
	private void ParseLevelUpData(Message message)
	{
		uint index = 0U;
		List<LevelUpData> list = new List<LevelUpData>();
		int count = message.GetInt(index++);
		for (int i = 0; i < count; i++)
		{
			LevelUpData item = new LevelUpData();
			item.pointsRequiredToGetNextLevel = message.GetUInt(index++);
			item.cpuPower = message.GetUInt(index++);
			list.Add(item);
		}
		GameDataCache.levelUps = list;
	}

	private IServiceAnswer<List<LevelUpData>> answer;

	private Action<bool> onComplete;

	private ServiceBehaviour serviceBehaviour;

	private bool done;

	private float currentProgress;

	private sealed class LevelRequestSender
	{
		internal void Retry()
		{
			this.owner.RequestWithClient(this.client);
		}

		internal void SendRequest(RoomConnection2 connection)
		{
			try
			{
				Message message = Message.Create(ResourceStrings.DecodeString(-1506117975), new object[]
				{
					Guid.NewGuid().ToString()
				});
				connection.AddMessageHandler(new string[]
				{
					message.Type
				}, new Action<object, Message>(this.OnReplyReceived));
				connection.Send(message, delegate(Exception error)
				{
					this.owner.OnDataError(error);
				});
			}
			catch (Exception error)
			{
				this.owner.OnDataError(error);
			}
		}

		internal void OnReplyReceived(object sender, Message reply)
		{
			this.owner.OnMessageReceived(reply);
		}

		internal Client client;

		internal LevelUpDataRequest2 owner;
	}

	private sealed class ReplyParser
	{
		internal void ParseReply()
		{
			this.owner.ParseLevelUpData(this.reply);
		}

		internal void OnParseFailed(Exception error)
		{
			// The reason is set before reporting, so Failed sees DATA_CORRUPTED for any parse
			// exception.
			this.owner.serviceBehaviour.reasonID = FailureReason.DATA_CORRUPTED;
			this.owner.OnDataError(error);
		}

		internal Message reply;

		internal LevelUpDataRequest2 owner;
	}

	private sealed class FailureReporter
	{
		internal void LogAndFail()
		{
			Debug.LogError(ResourceStrings.DecodeString(-1506117941) + this.error.Message);
			Debug.LogError(ResourceStrings.DecodeString(-1506110516) + this.error.StackTrace);
			this.owner.serviceBehaviour.Failed(this.error, this.owner.answer, this.isFatal);
		}

		internal Exception error;

		internal bool isFatal;

		internal LevelUpDataRequest2 owner;
	}
}
