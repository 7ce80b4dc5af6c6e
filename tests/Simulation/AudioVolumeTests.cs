using Fabric;
using UnityEngine;
using Xunit;

public class AudioVolumeTests
{
    static AudioVolumeSetter Setter(VolumeSettingsService settings, FloatPairChannel channel, float music, float afx)
    {
        var audio = new GameObject("audio");
        var setter = audio.AddComponent<AudioVolumeSetter>();
        setter.musicGroupComp = audio.AddComponent<GroupComponent>();
        setter.afxGroupComp = audio.AddComponent<GroupComponent>();
        setter.musicGroupComp.Volume = music;
        setter.afxGroupComp.Volume = afx;
        setter.VolumeSettings = settings;
        setter.VolumeUpdater = channel;
        return setter;
    }

    [Fact]
    public void FirstRunStoresTheGroupVolumesAndLaterRunsLoadThem()
    {
        PlayerPrefs.DeleteKey("MusicVolume");
        PlayerPrefs.DeleteKey("AFXVolume");
        var settings = new VolumeSettingsService();
        var channel = new FloatPairChannel();
        float published = -1f;
        channel.AddValueListener((music, afx) => published = afx);

        var first = Setter(settings, channel, 0.3f, 0.7f);
        EngineLoop.Run(1);
        Assert.True(settings.IsVolumeStored());
        Assert.Equal(0.7f, published);

        settings.StoreInDatabase(0.1f, 0.2f);
        Assert.Equal(0.2f, first.afxGroupComp.Volume);

        var second = Setter(settings, channel, 1f, 1f);
        EngineLoop.Run(1);
        Assert.Equal(0.1f, second.musicGroupComp.Volume);
        Assert.Equal(0.2f, published);
        Object.Destroy(first.gameObject);
        Object.Destroy(second.gameObject);
    }
}
