using System;


namespace ExitGames.Client.Photon.LoadBalancing
{
    /// <summary>Event codes reserved by Photon LoadBalancing.</summary>
    public class EventCode
    {
        /// <summary>(230) Initial list of RoomInfos (in lobby on initial response of LobbyStats).</summary>
        public const byte GameList = 230;
        /// <summary>(229) Update of RoomInfos to be merged into "initial" list (in lobby as result of active filter).</summary>
        public const byte GameListUpdate = 229;

        /// <summary>(228) Current state for queueing in case master server migrated. Info about being first on the server is lost then.</summary>
        public const byte QueueState = 228;

        /// <summary>(227) Matchmaking event.</summary>
        public const byte Match = 227;

        /// <summary>(226) Statistics about the application, like the count of players and games.</summary>
        public const byte AppStats = 226;

		/// <summary>(210) Obsolete: TCP routing was removed after becoming obsolete.</summary>
        [Obsolete("TCP routing was removed after becoming obsolete.")]
        public const byte AzureNodeInfo = 210;

        /// <summary>(255) Event Join: someone joined the game. The new actorNumber is provided as well as the properties of that actor (if set in OpJoin).</summary>
        public const byte Join = 255;

        /// <summary>(254) Event Leave: The player who left the game can be identified by the actor number (same as with "Join").</summary>
        public const byte Leave = 254;

        /// <summary>(253) When you call OpSetProperties with the broadcast option "on", this event is fired. It contains the properties being set.</summary>
        public const byte PropertiesChanged = 253;

        /// <summary>(253) Obsolete or meaning slightly changed from earlier meaning.</summary>
        [Obsolete("Use PropertiesChanged now.")]
        public const byte SetProperties = 253;

        /// <summary>(251) ErrorInfo occurs when the Photon Cloud sent an error, like when too many CCU are connected for your title.</summary>
        public const byte ErrorInfo = 251;

        /// <summary>Internally used to establish order of Join and Move/Leave events, known as cache slice index.</summary>
        public const byte CacheSliceChanged = 250;
    }
}
