/*
 * Wraps remote call 421 in a caller object. A subclass supplies Convert to turn the identifier632
 * response into T, and the public fields make up the identifier625 request. Call blocks and
 * returns the converted result. CallAsync sends the same request and routes the response through
 * success, while failures go straight to onError.
 */
using PlayerIOClient.Internal;
using System;
using System.Collections.Generic;

namespace PlayerIOClient.Internal {
    public abstract partial class ApiChannelBase {
        public abstract class identifier639<T> {
            public ApiChannelBase Channel;

            public abstract T Convert (ApiChannelBase.identifier632 output);

            /// <summary>
            /// CallAsync sets this and nothing here clears it, so each instance can start only one
            /// asynchronous call; a second attempt throws. Call neither checks nor sets it.
            /// </summary>
            bool inUse;
            Callback<T> onSuccess;

            public string GameId;
            public string SteamAppId;
            public string SteamSessionTicket;
            public List<string> PlayerInsightSegments;
            public string ClientAPI;
            public Dictionary<string, string> ClientInfo;

            public T Call() {
                // ClientInfo goes through WireConversion.Convert before it is placed in the request,
                // and all other fields are passed as they stand.
                return Convert(Channel.Call<identifier625, ApiChannelBase.identifier632, PlayerIOError>(421, new identifier625() { identifier626 = GameId, identifier627 = SteamAppId, identifier628 = SteamSessionTicket, identifier629 = PlayerInsightSegments, identifier630 = ClientAPI, identifier631 = WireConversion.Convert(ClientInfo) }));
            }

            public void CallAsync(Callback<T> onSuccess, Callback<PlayerIOError> onError) {
                if (!inUse) {
                    inUse = true;
                    this.onSuccess = onSuccess;
                    Channel.Call<identifier625, ApiChannelBase.identifier632, PlayerIOError>(421, new identifier625() { identifier626 = GameId, identifier627 = SteamAppId, identifier628 = SteamSessionTicket, identifier629 = PlayerInsightSegments, identifier630 = ClientAPI, identifier631 = WireConversion.Convert(ClientInfo) }, success, onError);
                } else {
                    throw new Exception("Caller already in use");
                }
            }

            private void success(ApiChannelBase.identifier632 output) {
                // Convert runs even when no success handler was given.
                T callOutput = Convert(output);
                if (onSuccess != null)
                    onSuccess(callOutput);
            }
        }
    }
}
