/*
 * Opens practice mode by teleporting rather than by showing a view. When the injected
 * ActivationValidator allows it, Open resolves a TeleportCommand carrying the injected ConfigFlags
 * and executes it. The screen never blocks and always agrees to close.
 */
using System.Runtime.CompilerServices;

using Framework.ES;

using Svelto.IoC;

internal sealed class PracticeModeComponent : GuiScreen, IComponent
{
    private ConfigFlags profile;
    private DependencyContainer resolver;
    private ActivationValidator connection;
    public PracticeModeComponent()
    {
    }
    [Inject]
    public ConfigFlags Profile
    {
        private get
        {
            return this.profile;
        }
        set
        {
            this.profile = value;
        }
    }
    [Inject]
    public DependencyContainer Resolver
    {
        private get
        {
            return this.resolver;
        }
        set
        {
            this.resolver = value;
        }
    }
    [Inject]
    public ActivationValidator Connection
    {
        private get
        {
            return this.connection;
        }
        set
        {
            this.connection = value;
        }
    }

    [SpecialName]
    public GuiScreens ScreenType()
    {
        return GuiScreens.PracticeMode;
    }
    [SpecialName]
    public TopBarStyle TopBarStyle()
    {
        return global::TopBarStyle.TimerHidden;
    }
    [SpecialName]
    public ShortCutMode GetShortCutMode()
    {
        return ShortCutMode.OnlyEsc;
    }
    [SpecialName]
    public bool IsOverlay()
    {
        return false;
    }
    public bool IsBlocking()
    {
        return false;
    }
    public ScreenOpenResult Open()
    {
        // A refusal from CanActivate returns Failed without resolving or running anything.
        if (this.Connection.CanActivate())
        {
            // The profile is passed as the single argument through the container; Profile,
            // Resolver and Connection must all be injected before Open.
            TeleportCommand command = this.Resolver.__n0fc375d9febbf5c20432b075<TeleportCommand>(new object[]
            {
                this.Profile
            });
            command.Execute();
            return ScreenOpenResult.Success;
        }
        return ScreenOpenResult.Failed;
    }
    public bool CanClose()
    {
        return true;
    }
}
