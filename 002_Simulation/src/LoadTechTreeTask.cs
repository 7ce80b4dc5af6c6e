/// <summary>
/// Loads the single tech-tree value once and caches it in GameDataCache.itemIds. Later runs answer
/// from the cache without a server call.
/// </summary>
sealed class LoadTechTreeTask : Svelto.ServiceLayer.IAnswerOnComplete<uint>, aar
    {
        private Svelto.ServiceLayer.IServiceAnswer<uint> answer;
        private System.Action<bool> onComplete;
        private Svelto.ServiceLayer.ServiceBehaviour serviceBehaviour;
        private bool done;
        private float currentProgress;

        public LoadTechTreeTask()
        {
            serviceBehaviour = new Svelto.ServiceLayer.ServiceBehaviour(RequestKind.LOAD_TECHTREE);
        }

        public bool isDone
        {
            get { return done; }
        }

        private void SetDone(bool value)
        {
            done = value;
        }

        public float progress
        {
            get { return currentProgress; }
        }

        private void SetProgress(float value)
        {
            currentProgress = value;
        }

        public Svelto.Tasks.IAbstractTask OnComplete(System.Action<bool> action)
        {
            onComplete += action;
            return this;
        }

        public Svelto.ServiceLayer.IServiceRequest SetAnswer(Svelto.ServiceLayer.IServiceAnswer<uint> answer)
        {
            this.answer = answer;
            return this;
        }

        public void Execute()
        {
            if (GameDataCache.itemIds == null)
            {
                ServerConnector.GetInstance().RunWithClient(LoadFromServer);
            }
            else
            {
                SetDone(true);
                SetProgress(1f);

                if (answer != null && answer.succeed != null)
                {
                    // The cache is a one-element array, so index 0 is the value itself.
                    answer.succeed(GameDataCache.itemIds[0]);
                }

                if (onComplete != null)
                {
                    onComplete(true);
                }
            }
        }

        private void LoadFromServer(PlayerIOClient.Client client)
        {
            // The retry re-runs the whole load with the same client.
            serviceBehaviour.Retry = () => { LoadFromServer(client); };
            ServerConnector.GetInstance().ConnectSession((RoomConnection2 con) =>
            {
                try
                {
                    var message = PlayerIOClient.Message.Create(ResourceStrings.DecodeString(-1506118060),
                        System.Guid.NewGuid().ToString());
                    // Listens for replies of the same message type that was sent, the one carrying
                    // the new GUID.
                    con.AddMessageHandler(new[] {message.Type}, (object sender, PlayerIOClient.Message m) => { OnMessageReceived(m); });
                    con.Send(message, (System.Exception e) => { OnDataError(e); });
                }
                catch (System.Exception e)
                {
                    OnDataError(e);
                }
            }, (System.Exception error, bool fatal) => { OnDataError(error); });
        }

        private void OnMessageReceived(PlayerIOClient.Message a)
        {
            PlayerIOClient.Message m = a;
            // The cache is set only after GetUInt succeeds, so a bad message never leaves a
            // half-filled cache.
            var value = new uint[1];
            Svelto.ServiceLayer.ServiceTryCatch.TryCatch(this,
                () => { value[0] = m.GetUInt(0); GameDataCache.itemIds = value; },
                () =>
                {
                    SetDone(true);
                    SetProgress(1f);

                    if (answer != null && answer.succeed != null)
                    {
                        answer.succeed(GameDataCache.itemIds[0]);
                    }

                    if (onComplete != null)
                    {
                        onComplete(true);
                    }
                },
                (System.Exception e) =>
                {
                    serviceBehaviour.reasonID = FailureReason.DATA_CORRUPTED;
                    OnDataError(e);
                });
        }

        private void OnDataError(System.Exception m)
        {
            Fail(m, false);
        }

        private void Fail(System.Exception m, bool fatal)
        {
            System.Exception error0 = m;
            bool fatal0 = fatal;
            // Logging and failure reporting are pushed to the main thread because the reply may
            // arrive on another thread.
            MainThreadCaller.Instance.PushAction(() =>
            {
                UnityEngine.Debug.LogError(ResourceStrings.DecodeString(-1506118027) + error0.Message);
                UnityEngine.Debug.LogError(ResourceStrings.DecodeString(-1506110516) + error0.StackTrace);
                serviceBehaviour.Failed(error0, answer, fatal0);
            });
        }
    }
