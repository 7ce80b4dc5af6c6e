/// <summary>
/// Watches server connections for a maintenance message and reports the first one, either to a
/// registered callback or through an error dialog whose button quits the application. A lazily
/// created single instance holds all state. Initialize must supply the factory and screen manager
/// before the dialog path runs. RegisterConnection and SetCallback both clear the received flag, so
/// one more message is handled after each call.
/// </summary>
internal sealed class MaintenanceNotifier
    {
        private static MaintenanceNotifier instance;
        private Svelto.Context.GameObjectFactory gameObjectFactory;
        private GuiScreenManager guiScreenManager;
        private MaintenanceDialog maintenanceDialog;
        private System.Action<string> onMaintenance;
        private bool useCallback;
        private bool isReceived;
        private static System.Action quitAction;

        private MaintenanceNotifier() { }

        public static MaintenanceNotifier GetInstance()
        {
            if (instance == null)
                CreateInstance();
            return instance;
        }

        private static void CreateInstance()
        {
            instance = new MaintenanceNotifier();
        }

        private void SetReceived(bool received)
        {
            this.isReceived = received;
        }

        public bool IsReceived()
        {
            return this.isReceived;
        }

        public void Initialize(Svelto.Context.GameObjectFactory factory, GuiScreenManager screenManager)
        {
            this.gameObjectFactory = factory;
            this.guiScreenManager = screenManager;
        }

        public void RegisterConnection(PlayerIOClient.Connection connection)
        {
            this.SetReceived(false);
            // Removing the handler first keeps a connection registered twice from delivering each
            // message twice; removing a handler that is absent does nothing.
            connection.OnMessage -= this.OnMessage;
            connection.AddOnMessage(this.OnMessage);
        }

        public void SetCallback(bool callbackEnabled, System.Action<string> callback)
        {
            this.SetReceived(false);
            this.useCallback = callbackEnabled;
            this.onMaintenance = callback;
        }

        private void OnMessage(object sender, PlayerIOClient.Message message)
        {
            // Messages of other types are ignored, and so is any maintenance message after the
            // first until the received flag is cleared again.
            if (message.Type == ResourceStrings.DecodeString(-1506144131) && !this.IsReceived())
            {
                this.HandleMaintenanceMessage(message);
            }
        }

        private void HandleMaintenanceMessage(PlayerIOClient.Message message)
        {
            this.SetReceived(true);
            Print.Log(ResourceStrings.DecodeString(-1506144169));
            string text = null;
            // The first message argument, if present, becomes the shown text; with no arguments,
            // null is passed on.
            if (message.Count > 0)
            {
                text = message.GetString(0);
            }
            this.ShowMaintenance(text);
        }

        private void ShowMaintenance(string text)
        {
            if (this.useCallback)
            {
                this.onMaintenance(text);
            }
            else
            {
                // The button action is a static delegate created on first use and reused
                // afterwards. The dialog path also blocks GUI input, so the quit button is the way
                // out.
                GenericErrorData data = new GenericErrorData(ResourceStrings.DecodeString(-1506144184), text, ResourceStrings.DecodeString(-1506144223), quitAction ?? (quitAction = QuitApplication));
                GenericErrorDialogue dialogue = this.gameObjectFactory.Build(Prefabs.GenericError).GetComponent<GenericErrorDialogue>();
                dialogue.Open(data);
                this.guiScreenManager.SetInputBlocked(true);
            }
        }

        private static void QuitApplication()
        {
            Print.Log(ResourceStrings.DecodeString(-1506144234));
            UnityEngine.Application.Quit();
        }
    }
