/// <summary>
/// Holds a float time value that is written and read through IServerTimeClient.
/// </summary>
internal sealed class ServerTimeClient: IServerTimeClient
    {
        private float currentTime;

        public ServerTimeClient() { }

        public float time { get { return this.currentTime; } set { this.currentTime = value; } }
    }
