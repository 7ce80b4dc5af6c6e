/// <summary>
/// Command that broadcasts RemoteEnemySpotted with an ID list built from its payload. SetArgument
/// keeps the argument only if it is a ByteValueSerializer, otherwise null. Execute finds the team
/// of payload.edp, copies that team's list, drops edp and appends byteValue; team [3, 5, 7] with
/// edp 5 and byteValue 9 yields [3, 7, 9].
/// </summary>
sealed class RemoteEnemyNotifier : CommandBase, ICommand
    {
        public RemoteEnemyNotifier()
        {
        }

        [Svelto.IoC.Inject]
        public SpottedEnemyTracker SessionApi
        { private get; set; }

        [Svelto.IoC.Inject]
        public EventDispatcher EventBroadcaster
        { private get; set; }

        [Svelto.IoC.Inject]
        public GameStateService CubeListService
        { private get; set; }

        private ByteValueSerializer payload;

        public ICommand SetArgument<T>(T par1)
        {
            payload = par1 as ByteValueSerializer;
            return this;
        }

        public void Execute()
        {
            int teamID = CubeListService.erm(payload.edp);
            var otherIds = new System.Collections.Generic.List<int>(CubeListService.ers(teamID));
            otherIds.Remove(payload.edp);
            otherIds.Add(payload.byteValue);

            EventBroadcaster.__n91709771db3fe26aff279df3(NetworkEvents.NetworkEvent.RemoteEnemySpotted, otherIds.ToArray(), payload);
        }
    }
