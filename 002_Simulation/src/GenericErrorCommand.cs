/// <summary>
/// Shows a modal error dialogue and starts a TaskRunCommand the first time its OK button is
/// pressed. The dialogue's title and body come from the string table for the mode given to
/// SetArgument, so SetArgument must run before Execute. Execute cancels the injected error
/// reporter, builds the dialogue through the factory, blocks keyboard shortcuts and opens the
/// dialogue. The shared errorData holds two kinds of OK handler: the one added in the constructor,
/// and one closer per dialogue, which an ErrorDialogueContext uses to close and destroy that
/// dialogue and restore the GUI screens.
/// </summary>
internal sealed class GenericErrorCommand : CommandBase, ICommand
{
    private bool taskRunStarted;
    private GenericErrorData errorData;
    private Svelto.Context.GameObjectFactory gameObjectFactory;
    private ModeDataSerializer modeData;
    private GuiScreenManager guiInput;
    private DependencyContainer container;
    private AimRecorder errorReporter;
    public GenericErrorCommand(Svelto.Context.GameObjectFactory factory)
    {
        errorData = new GenericErrorData();
        errorData.okButtonText = ResourceStrings.DecodeString(-1506112068);
        // This handler stays subscribed for the command's whole lifetime, so every OK press on any
        // dialogue opened by this command reaches RunTaskOnce.
        errorData.onOkClicked += delegate
        {
            RunTaskOnce();
        };
        gameObjectFactory = factory;
    }

    [Svelto.IoC.Inject]
    internal GuiScreenManager GuiInput
    {
        private get
        {
            return guiInput;
        }

        set
        {
            guiInput = value;
        }
    }
    [Svelto.IoC.Inject]
    internal DependencyContainer Container
    {
        private get
        {
            return container;
        }

        set
        {
            container = value;
        }
    }
    [Svelto.IoC.Inject]
    internal AimRecorder ErrorReporter
    {
        private get
        {
            return errorReporter;
        }

        set
        {
            errorReporter = value;
        }
    }
    public ICommand SetArgument<T>(T data)
    {
        // Only a ModeDataSerializer is accepted. The as-cast turns any other argument into null,
        // and Execute reads modeData.Mode without a check.
        modeData = data as ModeDataSerializer;
        return this;
    }

    public void Execute()
    {
        ErrorDialogueContext context = new ErrorDialogueContext();
        context.owner = this;
        ErrorReporter.Cancel();
        errorData.header = StringTable.Instance.GetTitle(modeData.Mode);
        errorData.body = StringTable.Instance.GetBody(modeData.Mode);
        context.dialogue = gameObjectFactory.Build(Prefabs.GenericError).GetComponent<GenericErrorDialogue>();
        // Adds a close handler on every Execute; the handler removes itself from the same
        // errorData when it runs.
        errorData.onOkClicked += context.CloseAndRestoreInput;
        GuiInput.SetShortCutMode(ShortCutMode.NoKeyboardInputAllowed);
        context.dialogue.Open(errorData);
    }

    private void RunTaskOnce()
    {
        // The flag is set only after the first TaskRunCommand has been built and run, so later OK
        // presses build nothing.
        if (!taskRunStarted)
        {
            TaskRunCommand taskRunCommand = Container.Build<TaskRunCommand>();
            taskRunCommand.Execute();
            taskRunStarted = true;
        }
    }

    /// <summary>
    /// Pairs one built dialogue with its owning command, so the closer it hands to onOkClicked
    /// knows which instance to close and destroy.
    /// </summary>
    private sealed class ErrorDialogueContext
    {
        internal GenericErrorDialogue dialogue;
        internal GenericErrorCommand owner;

        internal void CloseAndRestoreInput()
        {
            // Unsubscribing first stops this closer from running again for an already destroyed
            // dialogue when a later Execute reuses the same errorData.
            owner.errorData.onOkClicked -= CloseAndRestoreInput;
            dialogue.Close();
            owner.GuiInput.ToggleScreen(GuiScreens.None, GuiInputType.Toggle);
            UnityEngine.Object.Destroy(dialogue.gameObject);
        }
    }
}
