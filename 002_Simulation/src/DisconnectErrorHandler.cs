/// <summary>
/// Shows a disconnection error dialog and runs a TaskRunCommand the first time OK is pressed. The
/// constructor prepares dialog data with the localized title and body and subscribes OnOkClicked.
/// Execute logs the error with its stack, builds the dialog from a prefab, blocks keyboard
/// shortcuts and opens the dialog. Each Execute also adds a handler that closes and destroys that
/// dialog once and toggles the GUI to GuiScreens.None.
/// </summary>
internal sealed class DisconnectErrorHandler : ICommand
    {
        private bool isHandled;
        private GenericErrorData errorData;
        private GenericErrorDialogueController dialogueController;
        private Svelto.Context.GameObjectFactory gameObjectFactory;
        private ConfigFlags configFlags;
        private GuiScreenManager guiScreenManager;
        private DependencyContainer container;

        public DisconnectErrorHandler(Svelto.Context.GameObjectFactory factory)
        {
            this.errorData = new GenericErrorData();
            this.errorData.header = StringTable.Instance.GetTitle(RequestKind.MULTIPLAYER_GAME_DISCONNECTION);
            this.errorData.body = StringTable.Instance.GetBody(RequestKind.MULTIPLAYER_GAME_DISCONNECTION);
            this.errorData.okButtonText = ResourceStrings.DecodeString(-1506112068);
            this.errorData.onOkClicked += ()=>this.OnOkClicked();
            this.gameObjectFactory = factory;
        }

        [Svelto.IoC.Inject]
        public ConfigFlags Input2 { private get { return this.configFlags; } set { this.configFlags = value; } }

        [Svelto.IoC.Inject]
        public GuiScreenManager Ui2 { private get { return this.guiScreenManager; } set { this.guiScreenManager = value; } }

        [Svelto.IoC.Inject]
        public DependencyContainer Container2 { private get { return this.container; } set { this.container = value; } }

        public void Execute()
        {
            Telemetry.LogErrorWithStack(ResourceStrings.DecodeString(-1506109052) + MachineCatalog.InvalidIndex, ResourceStrings.DecodeString(-1506105754));
            GenericErrorDialogue dialogue = this.gameObjectFactory.Build(Prefabs.GenericError).GetComponent<GenericErrorDialogue>();
            bool closed = false;
            // closed is captured per Execute call, so this handler closes its own dialog only
            // once. The handler stays on errorData afterwards, so every later Execute adds another
            // one.
            this.errorData.onOkClicked += ()=>
            {
                if (closed)
                {
                    return;
                }
                closed = true;
                dialogue.Close();
                this.Ui2.ToggleScreen(GuiScreens.None, GuiInputType.Toggle);
                UnityEngine.Object.Destroy(dialogue.gameObject);
            };
            this.Ui2.SetShortCutMode(ShortCutMode.NoKeyboardInputAllowed);
            dialogue.Open(this.errorData);
        }

        private void OnOkClicked()
        {
            if (!this.isHandled)
            {
                // The command comes from the injected container, so Container2 must be set by
                // injection before OK is pressed; isHandled stops it from running a second time.
                TaskRunCommand command = this.Container2.__n477f1acd9d8e95cafd85730e<TaskRunCommand>();
                command.Execute();
                this.isHandled = true;
            }
        }
    }
