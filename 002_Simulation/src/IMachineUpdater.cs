/// <summary>
/// Updates one machine each frame and each physics step; RemoteMachineTicker forwards the engine's
/// delta times to it.
/// </summary>
public interface IMachineUpdater
{
	void Tick(float deltaTime);
	void FixedTick(float deltaTime);
}
