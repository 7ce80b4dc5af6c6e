/*
 * Handles the friend-count event by reading parameter 4 of the Photon event data as an int and
 * passing it to the callback given at construction.
 */
using System;
using System.Runtime.CompilerServices;
using ExitGames.Client.Photon;
internal sealed class FriendCountHandler : CallbackBase<int>
{
	[SpecialName]
	public override FriendEventCode EventCode()
	{
		return FriendEventCode.FriendCount;
	}

	protected override void HandleEvent(EventData eventData)
	{
		int friendCount;
		friendCount = (int)eventData.Parameters[4];
		InvokeCallback(friendCount);
	}

	public FriendCountHandler(Action<int> callback) : base(callback)
	{
	}
}
