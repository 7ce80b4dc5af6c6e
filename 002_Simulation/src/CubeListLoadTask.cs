/*
 * Loads per-cube-type weapon stats once into GameDataCache.cubeTypeInfos and answers later
 * requests from that cache. On a cache miss, control runs through LoadFromServer, OnClientReady
 * and OnConnected. OnConnected sends a request tagged with a fresh GUID and listens for replies of
 * the same message type. OnMessageReceived then parses the reply inside ServiceTryCatch, calling
 * Complete on success or marking the failure as DATA_CORRUPTED. Failures are logged and reported
 * through ServiceBehaviour on the main thread, and the Retry hook reruns the server load.
 */
using System;
using System.Collections.Generic;
using PlayerIOClient;
using Svelto.ServiceLayer;
using Svelto.Tasks;
using UnityEngine;

internal sealed class CubeListLoadTask : IAnswerOnComplete<Dictionary<CubeTypeID, WeaponStats>>, CubeTypeRequest, IServiceRequest, IAbstractTask, ITask
{
	private IServiceAnswer<Dictionary<CubeTypeID, WeaponStats>> answer;

	private Action<bool> onComplete;

	private readonly ServiceBehaviour serviceBehaviour;

	private bool done;

	private float currentProgress;

	public bool isDone => done;

	public float progress => currentProgress;

	public CubeListLoadTask()
	{
		serviceBehaviour = new ServiceBehaviour(RequestKind.LOAD_CUBE_LIST);
	}

	private void SetDone(bool value)
	{
		done = value;
	}

	private void SetProgress(float value)
	{
		currentProgress = value;
	}

	public IAbstractTask OnComplete(Action<bool> callback)
	{
		onComplete += callback;
		return this;
	}

	public IServiceRequest SetAnswer(IServiceAnswer<Dictionary<CubeTypeID, WeaponStats>> serviceAnswer)
	{
		answer = serviceAnswer;
		return this;
	}

	/// <summary>
	/// A non-null cache skips the network and completes synchronously within Execute.
	/// </summary>
	public void Execute()
	{
		if (GameDataCache.cubeTypeInfos == null)
		{
			LoadFromServer();
		}
		else
		{
			Complete();
		}
	}

	private void LoadFromServer()
	{
		// Retry is assigned before connecting and points back to this method through RetryLoad.
		serviceBehaviour.Retry = RetryLoad;
		ServerConnector.GetInstance().RunWithClient(OnClientReady);
	}

	private void OnClientReady(Client client)
	{
		ServerConnector connector = ServerConnector.GetInstance();
		Action<RoomConnection2> onConnected = OnConnected;
		connector.ConnectSession(onConnected, (e, serverError) => Fail(e, false));
	}

	private void OnMessageReceived(Message message)
	{
		MessageContext context = new MessageContext();
		context.message = message;
		context.owner = this;
		ServiceTryCatch.TryCatch(this, context.RunParse, Complete, context.RunFailure);
	}

	private void Complete()
	{
		// The done flag and progress are set before any callback runs, so a callback polling
		// isDone already sees true. The answer receives a copy of the cached dictionary, so
		// changes it makes do not reach the cache.
		SetDone(true);
		SetProgress(1f);
		if (onComplete != null)
		{
			onComplete(true);
		}
		if (answer != null && answer.succeed != null)
		{
			answer.succeed(new Dictionary<CubeTypeID, WeaponStats>(GameDataCache.cubeTypeInfos));
		}
	}

	private void OnServerError(PlayerIOError error)
	{
		serviceBehaviour.reasonID = FailureReason.SERVER_WAS_UNABLE_TO_REPLY;
		Fail(error, true);
	}

	private void OnParseFailed(Exception e)
	{
		Fail(e, false);
	}

	private void Fail(Exception e, bool serverError)
	{
		// Logging and the failure report are queued through MainThreadCaller rather than run on
		// the calling thread.
		MainThreadCaller.Instance.PushAction(delegate
		{
			Debug.LogError(ResourceStrings.DecodeString(-1506121428) + e.Message);
			Debug.LogError(ResourceStrings.DecodeString(-1506110516) + e.StackTrace);
			serviceBehaviour.Failed(e, answer, serverError);
		});
	}

	private void ParseCubeList(Message message)
	{
		// Reply layout is an int count, then fourteen fields per entry in fixed order; WeaponStats
		// takes statD before statC, unlike the read order. The cache is replaced only after every
		// entry parses. A repeated type ID throws from Dictionary.Add, leaving the old cache in
		// place.
		Dictionary<CubeTypeID, WeaponStats> dictionary = new Dictionary<CubeTypeID, WeaponStats>();
		uint index = 0u;
		int count = message.GetInt(index++);
		for (int i = 0; i < count; i++)
		{
			uint typeId = message.GetUInt(index++);
			float statA = message.GetFloat(index++);
			uint statB = message.GetUInt(index++);
			float statC = message.GetFloat(index++);
			int intA = message.GetInt(index++);
			bool flagA = message.GetBoolean(index++);
			int intB = message.GetInt(index++);
			float statD = message.GetFloat(index++);
			bool flagB = message.GetBoolean(index++);
			bool flagC = message.GetBoolean(index++);
			bool flagD = message.GetBoolean(index++);
			bool flagE = message.GetBoolean(index++);
			WeaponCategory category = (WeaponCategory)(int)message.GetUInt(index++);
			uint cost = message.GetUInt(index++);
			dictionary.Add((CubeTypeID)typeId, new WeaponStats(statA, statB, statD, statC, intA, intB, category, cost, flagA, flagB, flagC, flagD, flagE));
		}
		GameDataCache.cubeTypeInfos = dictionary;
	}

	private void RetryLoad()
	{
		LoadFromServer();
	}

	private void OnConnected(RoomConnection2 connection)
	{
		try
		{
			Message request = Message.Create(ResourceStrings.DecodeString(-1506121460), new object[1] { Guid.NewGuid().ToString() });
			connection.AddMessageHandler(new string[1] { request.Type }, delegate(object sender, Message reply)
			{
				OnMessageReceived(reply);
			});
			connection.Send(request, e => Fail(e, false));
		}
		catch (Exception e)
		{
			Fail(e, false);
		}
	}

	private sealed class MessageContext
	{
		internal Message message;

		internal CubeListLoadTask owner;

		internal void RunParse()
		{
			owner.ParseCubeList(message);
		}

		internal void RunFailure(Exception e)
		{
			owner.serviceBehaviour.reasonID = FailureReason.DATA_CORRUPTED;
			owner.OnParseFailed(e);
		}
	}
}
