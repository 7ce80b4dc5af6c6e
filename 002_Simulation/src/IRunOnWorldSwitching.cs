/// <summary>
/// Something that runs while the world switches between workshop and battle: whether it fades
/// in, its order among the others, how long it takes, and the run itself.
/// </summary>
public interface IRunOnWorldSwitching
{
    bool FadeIn { get; }
    int Priority { get; }
    float Duration { get; }
    void Execute(bool isWorkshop);
}
