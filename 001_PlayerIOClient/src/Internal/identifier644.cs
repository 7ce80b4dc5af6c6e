/*
 * Wraps remote call 424, which sends an empty identifier640 request and converts the identifier641
 * response into T through the subclass's Convert. Call returns the result synchronously. CallAsync
 * routes the reply through success to the stored handler.
 */
using PlayerIOClient.Internal;
using System;

namespace PlayerIOClient.Internal {
    public abstract partial class ApiChannelBase {
        public abstract class identifier644<T> {
            public ApiChannelBase Channel;

            public abstract T Convert (ApiChannelBase.identifier641 output);

            /// <summary>
            /// CallAsync sets this and nothing here resets it, so each instance allows one
            /// asynchronous call and the next one throws.
            /// </summary>
            bool inUse;
            Callback<T> onSuccess;

            public T Call() {
                return Convert(Channel.Call<identifier640, ApiChannelBase.identifier641, PlayerIOError>(424, new identifier640() { }));
            }

            public void CallAsync(Callback<T> onSuccess, Callback<PlayerIOError> onError) {
                if (!inUse) {
                    inUse = true;
                    this.onSuccess = onSuccess;
                    Channel.Call<identifier640, ApiChannelBase.identifier641, PlayerIOError>(424, new identifier640() { }, success, onError);
                } else {
                    throw new Exception("Caller already in use");
                }
            }

            private void success(ApiChannelBase.identifier641 output) {
                T callOutput = Convert(output);
                if (onSuccess != null)
                    onSuccess(callOutput);
            }
        }
    }
}
