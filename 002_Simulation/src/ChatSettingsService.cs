/*
 * Fetches chat settings through BaseService once and caches them in GameDataCache.settingsStore.
 * The class also serves as a task whose listeners are told when the settings are available.
 * Execute skips the request when the cache is already filled; otherwise base.Execute sends the
 * message built by SetupMessage, and ParseData fills the store. Both paths end in NotifyCompleted,
 * which marks the task done at progress 1 and then calls the OnComplete listeners before the
 * answer.
 */
using System;
using System.Runtime.CompilerServices;
using PlayerIOClient;
using Services.Web;
using Svelto.ServiceLayer;
using Svelto.Tasks;
using UnityEngine;
internal sealed class ChatSettingsService : BaseService, IAnswerOnComplete<ChatSettings>, iv, IServiceRequest, IAbstractTask, ITask
{
	private IServiceAnswer<ChatSettings> answer;

	private Action<bool> onComplete;

	private bool done;

	private float currentProgress;

	public ChatSettingsService() : base(RequestKind.LOAD_CHAT_SETTINGS)
	{
	}

	public bool isDone
	{
		get
		{
			return done;
		}
	}

	private void SetDone(bool value)
	{
		done = value;
	}

	public float progress
	{
		get
		{
			return currentProgress;
		}
	}

	private void SetProgress(float value)
	{
		currentProgress = value;
	}

	public IAbstractTask OnComplete(Action<bool> callback)
	{
		// Delegate.Combine appends, so each call adds another listener instead of replacing the
		// earlier ones.
		onComplete = (Action<bool>)Delegate.Combine(onComplete, callback);
		return this;
	}

	protected override Message SetupMessage()
	{
		Message message;
		// The request carries only its type and no arguments.
		message = Message.Create(ResourceStrings.DecodeString(-1506121561), new object[0]);
		return message;
	}

	public IServiceRequest SetAnswer(IServiceAnswer<ChatSettings> serviceAnswer)
	{
		answer = serviceAnswer;
		return this;
	}

	public void Execute()
	{
		if (GameDataCache.settingsStore == null)
		{
			base.Execute();
		}
		else
		{
			NotifyCompleted();
		}
	}

	protected override void ParseData(Message message)
	{
		GameDataCache.settingsStore = new ChatSettings();
		uint index;
		int count;
		int i;
		string selectedKey;
		index = 0u;
		// Layout: an int count, then that many key/value string pairs into cgn, then a selected
		// key and two booleans. With a count of 2, indexes 1–4 hold the pairs, 5 the key, and 6
		// and 7 the booleans.
		count = message.GetInt(index++);
		i = 0;

		while (i < count)
		{
			GameDataCache.settingsStore.cgn[message.GetString(index++)] = message.GetString(index++);
			i++;
		}

		selectedKey = message.GetString(index++);
		// The selected key is kept only if it names a loaded entry; otherwise cgo gets a fixed
		// default string.
		if (GameDataCache.settingsStore.cgn.ContainsKey(selectedKey))
		{
			GameDataCache.settingsStore.cgo = selectedKey;
		}
		else
		{
			GameDataCache.settingsStore.cgo = ResourceStrings.DecodeString(-1506110145);
		}
		GameDataCache.settingsStore.cgp = message.GetBoolean(index++);
		GameDataCache.settingsStore.cgq = message.GetBoolean(index++);
		NotifyCompleted();
	}

	private void NotifyCompleted()
	{
		// Done and progress are set before any callback runs, so a listener that reads isDone or
		// progress sees true and 1.
		SetDone(true);
		SetProgress(1f);
		if (onComplete != null)
		{
			onComplete(true);
		}
		if (answer != null)
		{
			if (answer.succeed != null)
			{
				// Both the cached path and the fresh path hand the same shared cache object to
				// succeed.
				answer.succeed(GameDataCache.settingsStore);
			}
		}
	}

	private void OnServerError(PlayerIOError error)
	{
		_serviceBehaviour.reasonID = FailureReason.SERVER_WAS_UNABLE_TO_REPLY;
		ReportFailure(error, true);
	}

	private void OnRequestError(PlayerIOError error)
	{
		_serviceBehaviour.reasonID = FailureReason.SERVER_WAS_UNABLE_TO_REPLY;
		ReportFailure(error, true);
	}

	private void OnParseFailed(Exception exception)
	{
		ReportFailure(exception, false);
	}

	private void ReportFailure(Exception error, bool isFatal)
	{
		// Logging and Failed are queued to run on the main thread.
		MainThreadCaller.Instance.PushAction(delegate
		{
			Debug.LogError(ResourceStrings.DecodeString(-1506121507) + error.Message);
			Debug.LogError(ResourceStrings.DecodeString(-1506110516) + error.StackTrace);
			_serviceBehaviour.Failed(error, answer, isFatal);
		});
	}
}
