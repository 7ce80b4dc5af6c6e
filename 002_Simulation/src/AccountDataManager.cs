/*
 * Holds three small types used by the networking layer. FriendInviteReceivedEvent reads the
 * sender's string from parameter key 1 of an incoming Photon event and passes it to the callback
 * stored by its base class. OperationRequestService builds an operation with code 4 and no
 * parameters, and reports success only on return code 0. PrefixedEntry stores a name, a weight and
 * a category.
 */
using System.Collections.Generic;
using System;
using ExitGames.Client.Photon;

internal sealed class FriendInviteReceivedEvent : CallbackBase<string>
{
    public FriendInviteReceivedEvent(Action<string> callback) : base(callback)
    {
    }

    public override FriendEventCode EventCode()
    {
        return FriendEventCode.FriendInviteReceived;
    }

    protected override void HandleEvent(EventData data)
    {
        string fromFBId = (string)data.Parameters[(byte)1];

        InvokeCallback(fromFBId);
    }
}

internal sealed class OperationRequestService : ActionCallbackBase
{
    public OperationRequestService(Action onSuccess, Action<ErrorCode, string> onFailure) : base(onSuccess, onFailure)
    {
    }

    public override byte GetOperationCode()
    {
        return 4;
    }

    protected override OperationRequest CreateRequest()
    {
        OperationRequest operation = new OperationRequest();
        operation.Parameters = new Dictionary<byte, object>();
        operation.OperationCode = GetOperationCode();

        return operation;
    }

    protected override void HandleResponse(OperationResponse operationResponse)
    {
        // Any non-zero return code is ignored here: RaiseSuccess is not called, and this method
        // does nothing else.
        if (operationResponse.ReturnCode == 0)
        {
            RaiseSuccess();
        }
    }
}

internal sealed class PrefixedEntry
{
    public string Name;
    public float Weight;
    public ChannelKind Category;

    public PrefixedEntry(string cubeString, float weight, ChannelKind state)
    {
        this.Name = StripPrefix(cubeString);
        this.Weight = weight;
        this.Category = state;
    }

    /// <summary>
    /// Removes the decoded prefix once, and only from the start. If the prefix is three characters
    /// long, a name that begins with it loses those three characters. Names without the prefix come
    /// back unchanged.
    /// </summary>
    public static string StripPrefix(string cubeString)
    {
        string regex = ResourceStrings.DecodeString(-1506112608);

        if(cubeString.StartsWith(regex))
        {
            return cubeString.Substring(regex.Length);
        }

        return cubeString;
    }
}
