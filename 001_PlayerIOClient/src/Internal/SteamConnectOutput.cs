/*
 * Holds the reply to a Steam connect request: a token, user id, branding flag, redirect map
 * string, partner id and an embedded PlayerInsightState. Each is a plain get/set property over a
 * private field that starts as null or false.
 */
namespace PlayerIOClient.Internal
{
    public abstract partial class ProtocolDefinition
    {
        public partial class SteamConnectOutput : Message
        {
            private object cachedSizeId;
            private int cachedSize;

            private string _Token = null;
            public string Token
            {
                get { return this._Token; }
                set { this._Token = value; }
            }

            private string _UserId = null;
            public string UserId
            {
                get { return this._UserId; }
                set { this._UserId = value; }
            }

            /// <summary>
            /// False by default, so it reads as false whenever nothing has set it.
            /// </summary>
            private bool _ShowBranding = false;
            public bool ShowBranding
            {
                get { return this._ShowBranding; }
                set { this._ShowBranding = value; }
            }

            private string _GameFSRedirectMap = null;
            public string GameFSRedirectMap
            {
                get { return this._GameFSRedirectMap; }
                set { this._GameFSRedirectMap = value; }
            }

            private string _PartnerId = null;
            public string PartnerId
            {
                get { return this._PartnerId; }
                set { this._PartnerId = value; }
            }

            /// <summary>
            /// Null until set, so code that reads it must allow for a reply without this state.
            /// </summary>
            private PlayerInsightState _PlayerInsightState = null;
            public PlayerInsightState PlayerInsightState
            {
                get { return this._PlayerInsightState; }
                set { this._PlayerInsightState = value; }
            }
        }
    }
}
