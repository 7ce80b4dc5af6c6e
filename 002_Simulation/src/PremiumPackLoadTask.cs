using Svelto.ServiceLayer;
using Svelto.Tasks;
using PlayerIOClient;
using System;
using System.Collections.Generic;
using UnityEngine;

internal sealed class PremiumPackLoadTask : IAnswerOnComplete<ResultBuffer>, IServiceRequest<int>, IServiceCommand
{
	private event Action<bool> _action;

	private ResultBuffer _proxyLoadedData = new ResultBuffer();
	private IServiceAnswer<ResultBuffer> _serviceAnswer;
	private ServiceBehaviour _serviceBehaviour;

	public PremiumPackLoadTask()
	{
		_serviceBehaviour = new ServiceBehaviour(RequestKind.LOAD_PREMIUM_PACK);
	}

	private bool _done;

	public bool isDone { get { return _done; } }

	void _setIsDone(bool value)
	{
		_done = value;
	}

	private float _progress;

	public float progress { get { return _progress; } }

	void _setProgress(float value)
	{
		_progress = value;
	}

	public IAbstractTask OnComplete(Action<bool> action)
	{
		_action += action;

		return this;
	}

	public IServiceRequest SetAnswer(IServiceAnswer<ResultBuffer> data)
	{
		_serviceAnswer = data;

		return this;
	}

	private int _amount;

	public void Inject(int amountOfProxysToGrab)
	{
		_amount = amountOfProxysToGrab;
	}

	/// <summary>
	/// Uses cached entries when present and completes at once; otherwise fetches from the server,
	/// which fills the cache on completion.
	/// </summary>
	public void Execute()
	{
		if (GameDataCache.rewardTable == null)
			GameDataCache.rewardTable = new RoundTimingData();

		if (GameDataCache.rewardTable.Entries == null)
		{
			ServerConnector.GetInstance().RunWithClient(_onConnectionAccepted);
		}
		else
		{
			_setIsDone(true);
			_setProgress(1);

			_proxyLoadedData.items = GameDataCache.rewardTable.Entries;
			_proxyLoadedData.index = GameDataCache.rewardTable.StartIndex;
			_proxyLoadedData.capacity = GameDataCache.rewardTable.EndIndex;
			_proxyLoadedData.version = GameDataCache.rewardTable.Capacity;

			if (_serviceAnswer != null && _serviceAnswer.succeed != null)
				_serviceAnswer.succeed(_proxyLoadedData);

			if (_action != null)
				_action(true);
		}
	}

	void _onConnectionAccepted(Client client)
	{
		// Retry reruns the whole fetch with the same client.
		_serviceBehaviour.Retry = delegate { _onConnectionAccepted(client); };

		_proxyLoadedData.items = new List<RoundEntry>(_amount);

		//make new connections
		for (int i = 1; i <= _amount; i++)
		{
			ServerConnector.GetInstance().ConnectSession(delegate (RoomConnection2 connection)
			{
				try
				{
					//use a message to exchange some information, to make sure the connection is connected, etcetera
					Message message = Message.Create("ACCEPT_CONNECTION", "message_" + i, Guid.NewGuid().ToString());
					connection.AddMessageHandler(new string[] { message.Type },
					delegate (object sender, Message e)
					{
						onReceiveProxy(e);
					});

					connection.Send(message, delegate (Exception e)
					{
					});
				}
				catch
				{ }
			}, delegate (Exception e, bool deferred)
			{
			});
		}

		ServerConnector.GetInstance().ConnectSession(delegate(RoomConnection2 panel)
			{
				try
				{
					string callType = Guid.NewGuid().ToString(); //make each message unique

					Message configMessage = Message.Create("GET_LOAD_CONFIG", callType);

					panel.AddMessageHandler(new string[] { configMessage.Type }, delegate (object sender, Message e)
					{
						onPackLoaded(e);
					});

					panel.Send(configMessage, delegate (Exception e)
					{
					});
				}
				catch (Exception)
				{ }
			}, delegate (Exception e, bool deferred)
			{
			});
	}

	void onPackLoaded(Message e)
	{
		if (e.Type == "GET_LOAD_CONFIG")
		{
			Print.Log(e.ToString());
			_proxyLoadedData.index = e.GetInt(0);
			_proxyLoadedData.capacity = e.GetInt(1);
			_proxyLoadedData.version = e.GetInt(2);

			tryCountProgress();
		}
	}

	void onReceiveProxy(Message e)
	{
		ServiceTryCatch.TryCatch(this, delegate
		{
			_readProxyEntry(e);
		}
									  ,
									   tryCountProgress, delegate (Exception ex)
									   {

										   _serviceBehaviour.reasonID = FailureReason.DATA_CORRUPTED;

										   onDataCorrupted(ex);
									   }
									  );
	}

	void _readProxyEntry(Message e)
	{
		RoundEntry proxyData = new RoundEntry();
		proxyData.azp = e.GetUInt(0);

		proxyData.azo = e.GetUInt(1);
		proxyData.azn = e.GetString(2);
		proxyData.azq = e.GetUInt(3);
		_proxyLoadedData.items.Add(proxyData);
	}

	/// <summary>
	/// Completes once all _amount+1 replies have arrived; the 0.001 slack absorbs float rounding of
	/// the summed fractions.
	/// </summary>
	void tryCountProgress()
	{
		_setProgress(progress + 1f / (_amount + 1));

		if (progress + 0.001f > 1f)
		{
			_setIsDone(true);
			_setProgress(1);

			// Writes the loaded values into the shared cache so the next Execute can answer
			// without the server.
			GameDataCache.rewardTable.Entries = _proxyLoadedData.items;
			GameDataCache.rewardTable.StartIndex = _proxyLoadedData.index;
			GameDataCache.rewardTable.EndIndex = _proxyLoadedData.capacity;
			GameDataCache.rewardTable.Capacity = _proxyLoadedData.version;

			if (_serviceAnswer != null && _serviceAnswer.succeed != null)
				_serviceAnswer.succeed(_proxyLoadedData);

			if (_action != null)
				_action(true);
		}
	}

	private void onServerException(PlayerIOError error)
	{
		_serviceBehaviour.reasonID = FailureReason.SERVER_WAS_UNABLE_TO_REPLY;

		onLoadFail(error, true);
	}

	void onDataCorrupted(Exception e)
	{
		onLoadFail(e, false);
	}

	void onLoadFail(Exception e, bool needDeferredCalling)
	{
		MainThreadCaller.Instance.PushAction(delegate
		{
			Debug.LogError("Loadig failed should be handled appropriately " + e.Message);
			Debug.LogError("Stacktrace " + e.StackTrace);

			_serviceBehaviour.Failed(e, _serviceAnswer, needDeferredCalling);
		});
	}
}
