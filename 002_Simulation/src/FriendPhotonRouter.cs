/*
 * Routes friend-related traffic over a LobbyClient. Outgoing requests are built and sent through
 * the client. Incoming operation responses and events go to handlers keyed by operation code or
 * FriendEventCode. Handlers that share a key are combined into one multicast delegate and can be
 * removed one by one. Register adds the router as an observer of the client, and both dispatch
 * methods ignore codes that have no handler.
 */
using System;
using System.Collections.Generic;
using ExitGames.Client.Photon;
using Svelto.Context;

internal sealed class FriendPhotonRouter
{
    private LobbyClient lobbyClient;
    private System.Collections.Generic.Dictionary<byte, System.Action<OperationResponse>> responseHandlers = new System.Collections.Generic.Dictionary<byte, System.Action<OperationResponse>>();
    private System.Collections.Generic.Dictionary<FriendEventCode, System.Action<EventData>> eventHandlers = new System.Collections.Generic.Dictionary<FriendEventCode, System.Action<EventData>>();
    
    public FriendPhotonRouter(LobbyClient client)
    {
        this.lobbyClient = client;
    }

    public void Register()
    {
        this.lobbyClient.AddObserver(this);
    }

    public void ExecuteRequest(PhotonRequestBase request)
    {
        // The request receives the router before its operation is built and sent.
        request.Send(this);
        this.SendOperation(request.BuildRequest(), delegate(string error)
        {
            // Any send failure is reported to the request with ErrorCode.PLAYFAB and the failure
            // text.
            request.RaiseFailure(ErrorCode.PLAYFAB, error);
        });
    }

    private void SendOperation(OperationRequest operation, Action<string> onFailure)
    {
        this.lobbyClient.SendOperation(operation, onFailure);
    }

    public void AddResponseHandler(byte operationCode, Action<OperationResponse> handler)
    {
        if (!this.responseHandlers.ContainsKey(operationCode))
        {
            this.responseHandlers.Add(operationCode, handler);
            return;
        }
        this.responseHandlers[operationCode] = (Action<OperationResponse>)System.Delegate.Combine(this.responseHandlers[operationCode], handler);
    }

    public void RemoveResponseHandler(byte operationCode, Action<OperationResponse> handler)
    {
        if (this.responseHandlers.ContainsKey(operationCode))
        {
            this.responseHandlers[operationCode] = (Action<OperationResponse>)System.Delegate.Remove(this.responseHandlers[operationCode], handler);
            // Dropping the key once the last handler is gone keeps ContainsKey in DispatchResponse
            // from finding a null delegate, whose Invoke would throw.
            if (this.responseHandlers[operationCode] == null)
            {
                this.responseHandlers.Remove(operationCode);
            }
        }
    }

    public void RegisterEventHandler<T>(CallbackBase<T> handler)
    {
        FriendEventCode friendEventCode = handler.EventCode();
        if (!this.eventHandlers.ContainsKey(friendEventCode))
        {
            // A new Action over handler.Dispatch is stored. Delegate equality compares target and
            // method, so any Action built over the same handler and method can remove it.
            this.eventHandlers.Add(friendEventCode, new Action<EventData>(handler.Dispatch));
            return;
        }
        this.eventHandlers[friendEventCode] = (Action<EventData>)System.Delegate.Combine(this.eventHandlers[friendEventCode], new Action<EventData>(handler.Dispatch));
    }

    public void RemoveEventHandler(FriendEventCode eventCode, Action<EventData> handler)
    {
        if (this.eventHandlers.ContainsKey(eventCode))
        {
            this.eventHandlers[eventCode] = (Action<EventData>)System.Delegate.Remove(this.eventHandlers[eventCode], handler);
            if (this.eventHandlers[eventCode] == null)
            {
                this.eventHandlers.Remove(eventCode);
            }
        }
    }

    public void DispatchResponse(OperationResponse response)
    {
        if (this.responseHandlers.ContainsKey(response.OperationCode))
        {
            this.responseHandlers[response.OperationCode].Invoke(response);
        }
    }

    public void DispatchEvent(EventData eventData)
    {
        // The raw byte code is cast to FriendEventCode for the lookup.
        if (this.eventHandlers.ContainsKey((FriendEventCode)eventData.Code))
        {
            this.eventHandlers[(FriendEventCode)eventData.Code].Invoke(eventData);
        }
    }
}
