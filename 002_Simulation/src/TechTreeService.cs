/*
 * Loads the per-cube-type tech tree entries once into GameDataCache.cubeTypeStats and answers
 * later requests from that cache. Execute hands a cache miss to BaseService. ParseData decodes the
 * reply, fills the cache and sets _onSuccessCallback to finish through Complete. Complete marks
 * the task done at full progress, passes a copy of the cached dictionary to the answer, then calls
 * the completion handlers with true.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using PlayerIOClient;
using Services.Web;
using Svelto.ServiceLayer;
using Svelto.Tasks;
using UnityEngine;

internal sealed class TechTreeService : BaseService, IAnswerOnComplete<Dictionary<CubeTypeID, CubeColorInfo>>, CubeColorRequest, IServiceRequest, IAbstractTask, ITask
{
	private Action<bool> completionHandlers;

	private bool done;

	private float currentProgress;

	public bool isDone => done;

	public float progress => currentProgress;

	public TechTreeService()
		: base(RequestKind.LOAD_TECHTREE)
	{
	}

	[MethodImpl(MethodImplOptions.Synchronized)]
	private void AddCompletionHandler(Action<bool> value)
	{
		completionHandlers += value;
	}

	[MethodImpl(MethodImplOptions.Synchronized)]
	private void RemoveCompletionHandler(Action<bool> value)
	{
		completionHandlers -= value;
	}

	private void SetDone(bool value)
	{
		done = value;
	}

	private void SetProgress(float value)
	{
		currentProgress = value;
	}

	public IServiceRequest SetAnswer(IServiceAnswer<Dictionary<CubeTypeID, CubeColorInfo>> answer)
	{
		_answer = answer;
		return this;
	}

	public IAbstractTask OnComplete(Action<bool> callback)
	{
		completionHandlers += callback;
		return this;
	}

	protected override Message SetupMessage()
	{
		Message result = Message.Create(ResourceStrings.DecodeString(-1506118529), new object[0]);
		return result;
	}

	public override void Execute()
	{
		// With the cache already filled, Complete runs at once and no request is sent.
		if (GameDataCache.cubeTypeStats == null)
		{
			base.Execute();
			return;
		}
		Complete(_answer as IServiceAnswer<Dictionary<CubeTypeID, CubeColorInfo>>);
	}

	protected override void ParseData(Message msg)
	{
		// Each entry holds a type ID, a cost and the remaining seconds, then a has-position flag
		// followed by two ints when set, then RobotTierId.
		Dictionary<CubeTypeID, CubeColorInfo> result = new Dictionary<CubeTypeID, CubeColorInfo>();
		Dictionary<Int3, CubeColorInfo> byPosition = new Dictionary<Int3, CubeColorInfo>();
		uint index = 0u;
		int count = msg.GetInt(index++);
		for (int i = 0; i < count; i++)
		{
			CubeColorInfo info = new CubeColorInfo();
			info.lig = (CubeTypeID)msg.GetUInt(index++);
			info.Cost = msg.GetUInt(index++);
			float remainingTime = msg.GetFloat(index++);
			// The remaining time is stored as an absolute deadline on the real-time clock: at 100
			// s since startup, 30 s remaining gives 130.
			info.lik = Time.realtimeSinceStartup + remainingTime;
			bool hasPosition = msg.GetBoolean(index++);
			if (hasPosition)
			{
				int x = msg.GetInt(index++);
				int y = msg.GetInt(index++);
				// Entries with a position get lim false and must not share a cell. A second entry
				// at the same x and y throws ProcessingException naming both type IDs and the
				// coordinates.
				info.lij = new Int3(x, y, 0);
				CubeColorInfo existing = null;
				info.lim = false;
				if (byPosition.TryGetValue(info.lij, out existing))
				{
					throw new ProcessingException(ResourceStrings.DecodeString(-1506118574) + info.lig + ResourceStrings.DecodeString(-1506118583) + existing.lig + ResourceStrings.DecodeString(-1506118595) + info.lij.x + ResourceStrings.DecodeString(-1506114569) + info.lij.y);
				}
				byPosition.Add(info.lij, info);
			}
			else
			{
				info.lim = true;
			}
			info.RobotTierId = msg.GetUInt(index++);
			result.Add(info.lig, info);
		}
		// The cache is assigned only after every entry parses. Any exception, including a repeated
		// type ID from Dictionary.Add, leaves the earlier cache unchanged.
		GameDataCache.cubeTypeStats = result;
		_onSuccessCallback = delegate
		{
			IServiceAnswer<Dictionary<CubeTypeID, CubeColorInfo>> answer = _answer as IServiceAnswer<Dictionary<CubeTypeID, CubeColorInfo>>;
			Complete(answer);
		};
	}

	private void Complete(IServiceAnswer<Dictionary<CubeTypeID, CubeColorInfo>> answer)
	{
		SetDone(true);
		SetProgress(1f);
		if (answer != null && answer.succeed != null)
		{
			answer.succeed(new Dictionary<CubeTypeID, CubeColorInfo>(GameDataCache.cubeTypeStats));
		}
		if (completionHandlers != null)
		{
			completionHandlers(true);
		}
	}
}
