/*
 * Loads the data payload for a robot shop item id, from GameDataCache.slotPayloads when present
 * and otherwise from the server. Inject sets the item id, which serves as both the cache key and
 * the value in the outgoing message. On either path the request is marked done with progress 1,
 * the answer's succeed handler gets the payload and the completion listeners get true.
 */
using System.Runtime.CompilerServices;
using PlayerIOClient;
using Services.Web;
using Svelto.ServiceLayer;
using Svelto.Tasks;

internal sealed class RobotShopItemDataRequest : BaseService, IServiceRequest<uint>, IAnswerOnComplete<ItemDataResponse>, IItemDataRequest, IServiceRequest, IAbstractTask, ITask
{
	private global::System.Action<bool> completeCallbacks;

	private bool done;

	private float progressValue;

	private uint itemId;

	/// <summary>
	/// isDone and progress stay false and 0 until an answer arrives, then jump to true and 1, with
	/// no values in between.
	/// </summary>
	public bool isDone => done;

	public float progress => progressValue;

	public RobotShopItemDataRequest()
		: base(RequestKind.ROBOTSHOP_LOADITEMDATA)
	{
	}

	[MethodImpl(MethodImplOptions.Synchronized)]
	private void AddCompleteListener(global::System.Action<bool> listener)
	{
		completeCallbacks = (global::System.Action<bool>)global::System.Delegate.Combine(completeCallbacks, listener);
	}

	[MethodImpl(MethodImplOptions.Synchronized)]
	private void RemoveCompleteListener(global::System.Action<bool> listener)
	{
		completeCallbacks = (global::System.Action<bool>)global::System.Delegate.Remove(completeCallbacks, listener);
	}

	private void SetDone(bool value)
	{
		done = value;
	}

	private void SetProgress(float value)
	{
		progressValue = value;
	}

	public uint GetItemId()
	{
		return itemId;
	}

	private void SetItemId(uint value)
	{
		itemId = value;
	}

	public void Inject(uint value)
	{
		SetItemId(value);
	}

	/// <summary>
	/// Listeners added here are kept and are all called with true when the data arrives.
	/// </summary>
	public IAbstractTask OnComplete(global::System.Action<bool> listener)
	{
		completeCallbacks = (global::System.Action<bool>)global::System.Delegate.Combine(completeCallbacks, listener);
		return this;
	}

	public IServiceRequest SetAnswer(IServiceAnswer<ItemDataResponse> serviceAnswer)
	{
		_answer = serviceAnswer;
		return this;
	}

	/// <summary>
	/// The message carries only the item id after the request type.
	/// </summary>
	protected override Message SetupMessage()
	{
		Message val = Message.Create(ResourceStrings.DecodeString(-1506117873));
		val.Add(GetItemId());
		return val;
	}

	/// <summary>
	/// A missing cache dictionary also sends the request to the server.
	/// </summary>
	public override void Execute()
	{
		if (GameDataCache.slotPayloads == null || !GameDataCache.slotPayloads.ContainsKey(GetItemId()))
		{
			base.Execute();
		}
		else
		{
			AnswerFromCache(_answer as IServiceAnswer<ItemDataResponse>);
		}
	}

	private void AnswerFromCache(IServiceAnswer<ItemDataResponse> serviceAnswer)
	{
		// As on the server path, done, progress and listeners are set even without a succeed handler.
		ItemDataResponse response = new ItemDataResponse
		{
			daq = GameDataCache.slotPayloads[GetItemId()]
		};
		SetDone(true);
		SetProgress(1f);
		if (serviceAnswer != null && serviceAnswer.succeed != null)
		{
			serviceAnswer.succeed(response);
		}
		if (completeCallbacks != null)
		{
			completeCallbacks(true);
		}
	}

	/// <summary>
	/// Reads the payload from the message's first field and caches it only when the cache exists
	/// and lacks this id, so an existing entry is never replaced. Reporting is deferred to
	/// _onSuccessCallback.
	/// </summary>
	protected override void ParseData(Message message)
	{
		ItemDataResponse response = new ItemDataResponse();
		byte[] data = message.GetByteArray(0u);
		response.daq = data;
		if (GameDataCache.slotPayloads != null && !GameDataCache.slotPayloads.ContainsKey(GetItemId()))
		{
			GameDataCache.slotPayloads.Add(GetItemId(), data);
		}
		_onSuccessCallback = delegate
		{
			IServiceAnswer<ItemDataResponse> serviceAnswer = _answer as IServiceAnswer<ItemDataResponse>;
			SetDone(true);
			SetProgress(1f);
			if (serviceAnswer != null && serviceAnswer.succeed != null)
			{
				serviceAnswer.succeed(response);
			}
			if (completeCallbacks != null)
			{
				completeCallbacks(true);
			}
		};
	}
}
