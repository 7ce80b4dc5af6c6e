/*
 * Sends a robot-shop purchase request carrying one robot id and turns the server's reply into a
 * BuyRobotResponse. Inject stores the id, SetAnswer stores the answer object and SetupMessage
 * writes the id into the outgoing message. ParseData reads the reply, copies the balance and robot
 * id into GameDataCache, and sets the success callback that hands the response to the stored
 * answer.
 */
using UnityEngine;
using System.Collections.Generic;

internal sealed class BuyRobotRequest : Services.Web.BaseService, Svelto.ServiceLayer.IServiceRequest<uint>, Svelto.ServiceLayer.IAnswerOnComplete<BuyRobotResponse>, IRobotShopRequest
{
	uint _robotId;

	public BuyRobotRequest():base(RequestKind.ROBOTSHOP_PURCHASE, 0)
	{
	}

	public uint GetRobotId()
	{
		return _robotId;
	}

	void SetRobotId( uint msg )
	{
		_robotId = msg;
	}

	public void Inject( uint msg )
	{
		SetRobotId( msg );
	}

	public Svelto.ServiceLayer.IServiceRequest SetAnswer( Svelto.ServiceLayer.IServiceAnswer<BuyRobotResponse> answer )
	{
		_answer = answer;
		return this;
	}

	override protected PlayerIOClient.Message SetupMessage()
	{
		PlayerIOClient.Message message = PlayerIOClient.Message.Create(ResourceStrings.DecodeString(-1506120728));

		//0. Sent robot ID
		message.Add(GetRobotId());

		return message;
	}

	override protected void ParseData(PlayerIOClient.Message message)
	{
		// Reply fields are read in a fixed order: soft currency, hard currency, robot id, invasion
		// level, a pair count, then that many id/unlocked pairs; `it` is the running read index.
		uint it = 0;

		//Parse balance.
		Balance balance;
		balance.softCurrency = message.GetUInt(it++);
		balance.hardCurrency = message.GetUInt(it++);
		GameDataCache.sortedIds = new uint[] {balance.softCurrency , balance.hardCurrency };

		//Parse Robot ID
		uint robotId = message.GetUInt(it++);
		//Robot Invasion
		uint invasionLevel = message.GetUInt(it++);

		Dictionary<uint, uint> unlockedRobots = new Dictionary<uint, uint>();
		uint returnedIDnum = message.GetUInt(it++);
	 	for (int i = 0; i < returnedIDnum; ++i)
		{
			uint id1 = message.GetUInt(it++);
			uint unlocked = message.GetUInt(it++);
			// Dictionary.Add throws if the reply repeats an id, while pendingIds only gains ids it
			// does not already contain.
			unlockedRobots.Add(id1, unlocked);

			if(!GameDataCache.pendingIds.Contains(id1))
				GameDataCache.pendingIds.Add(id1);
		}
		GameDataCache.slotIds = new uint[] { robotId };

		BuyRobotResponse response = new BuyRobotResponse(robotId, invasionLevel, unlockedRobots);

		// The callback does nothing unless the answer passed to SetAnswer is an
		// IServiceAnswer<BuyRobotResponse> with a succeed delegate set.
		_onSuccessCallback = () =>
		{
			var casted = _answer as Svelto.ServiceLayer.IServiceAnswer<BuyRobotResponse>;
			if (casted != null && casted.succeed != null)
				casted.succeed(response);
		};
	}
}
