using UnityEngine;
using Xunit;

public class EngineLoopTests
{
    [Fact]
    public void CubeLaunchTweenFliesInOverFramesThenRestsAndRemovesItself()
    {
        var machine = new GameObject("machine");
        var cube = new GameObject("cube");
        cube.transform.parent = machine.transform;
        cube.transform.localPosition = new Vector3(1f, 0f, 0f);
        var tween = cube.AddComponent<CubeLaunchTween>();
        tween.WorldStartPosition = new Vector3(0f, 3f, 0f);
        tween.WorldEndPosition = Vector3.zero;
        tween.InitialUpdate();

        EngineLoop.Run(9);
        Assert.InRange(cube.transform.localPosition.y, 1.45f, 1.55f);
        Assert.InRange(cube.transform.localScale.x, 0.63f, 0.67f);

        EngineLoop.Run(20);
        Assert.Equal(new Vector3(1f, 0f, 0f), cube.transform.localPosition);
        Assert.Equal(Vector3.one, cube.transform.localScale);
        Assert.Null(cube.GetComponent<CubeLaunchTween>());
        Object.Destroy(machine);
    }

    [Fact]
    public void EffectHidesItselfOnceItsParticlesStop()
    {
        var effect = new GameObject("effect");
        var particles = effect.AddComponent<ParticleSystem>();
        effect.AddComponent<AutoDestructParticleSystem>();
        EngineLoop.Run(2);
        Assert.True(effect.activeSelf);

        particles.Play();
        EngineLoop.Run(2);
        Assert.True(effect.activeSelf);

        particles.Stop();
        EngineLoop.Run(1);
        Assert.False(effect.activeSelf);
        Object.Destroy(effect);
    }
}
