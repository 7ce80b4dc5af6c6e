/// <summary>
/// Base for request objects that send one Photon operation and match its reply by a per-instance
/// call ID. The ID is a new GUID string made at construction; BuildRequest takes the subclass
/// request from CreateRequest, creates the parameter dictionary if it is missing, and writes the ID
/// to key 0, replacing any value a subclass put there. Send stores the router and registers
/// OnResponse under GetOperationCode. OnResponse throws on return codes -2 and -3 before looking at
/// the ID, and throws if key 0 is absent; replies carrying another ID are skipped, so several
/// requests with one operation code can listen together. On a match it unregisters first, then a
/// nonzero code goes to the fail callback cast to ErrorCode, and zero goes to the subclass
/// HandleResponse, which can call RaiseSuccess.
/// </summary>
internal abstract class PhotonRequestBase
    {
        private FriendPhotonRouter connection;
        private string callId = System.Guid.NewGuid().ToString();
        private System.Action onSuccessCallback;
        private System.Action<ErrorCode, string> onFailCallback;

        public abstract byte GetOperationCode();

        public ExitGames.Client.Photon.OperationRequest BuildRequest()
        {
            ExitGames.Client.Photon.OperationRequest operation = CreateRequest();
            if (operation.Parameters == null)
            {
                operation.Parameters = new System.Collections.Generic.Dictionary<byte, object>();
            }

            operation.Parameters[0] = callId;
            return operation;
        }

        protected abstract ExitGames.Client.Photon.OperationRequest CreateRequest();

        public PhotonRequestBase(System.Action onSuccessful, System.Action<ErrorCode, string> onFail)
        {
            onSuccessCallback = onSuccessful;
            onFailCallback = onFail;
        }

        public void Send(FriendPhotonRouter connection)
        {
            this.connection = connection;
            this.connection.AddResponseHandler(GetOperationCode(), OnResponse);
        }

        private void OnResponse(ExitGames.Client.Photon.OperationResponse response)
        {
            switch (response.ReturnCode)
            {
                case (short)-3:
                case (short)-2:
                    throw new System.Exception(response.DebugMessage);
            }

            if (!response.Parameters.ContainsKey(0))
            {
                throw new System.Exception(ResourceStrings.DecodeString(-1506102243));
            }

            var callID = (string)response.Parameters[0];
            if (callID == callId)
            {
                Unsubscribe(GetOperationCode());
                if (response.ReturnCode != (short)0)
                {
                    FailWithResponse(response);
                }
                else
                {
                    HandleResponse(response);
                }
            }
        }

       protected abstract void HandleResponse(ExitGames.Client.Photon.OperationResponse p0);

        private void Unsubscribe(byte eventType)
        {
            connection.RemoveResponseHandler(eventType, OnResponse);
        }

        public void FailWithResponse(ExitGames.Client.Photon.OperationResponse response)
        {
            RaiseFailure((ErrorCode)response.ReturnCode, response.DebugMessage);
        }

        public void RaiseFailure(ErrorCode result, string response)
        {
            onFailCallback.Invoke(result, response);
        }

        protected void RaiseSuccess()
        {
            onSuccessCallback.Invoke();
        }
    }
