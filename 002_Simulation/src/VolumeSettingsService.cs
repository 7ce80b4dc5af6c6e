using System;
using UnityEngine;

/// <summary>
/// The music and effects volumes kept in the player's local store. Storing them tells the one
/// registered listener the new pair.
/// </summary>
internal sealed class VolumeSettingsService
{
    const string MusicKey = "MusicVolume";
    const string AFXKey = "AFXVolume";

    Action<float, float> onVolumeChange;

    public void RegisterOnVolumeChangeAction(Action<float, float> action)
    {
        onVolumeChange = action;
    }

    public void UnregisterOnVolumeChangeAction()
    {
        onVolumeChange = null;
    }

    public bool IsVolumeStored()
    {
        return PlayerPrefs.HasKey(MusicKey) && PlayerPrefs.HasKey(AFXKey);
    }

    public float GetMusicVolume()
    {
        return PlayerPrefs.GetFloat(MusicKey);
    }

    public float GetAFXVolume()
    {
        return PlayerPrefs.GetFloat(AFXKey);
    }

    public void StoreInDatabase(float musicVolume, float afxVolume)
    {
        PlayerPrefs.SetFloat(MusicKey, musicVolume);
        PlayerPrefs.SetFloat(AFXKey, afxVolume);
        PlayerPrefs.Save();
        if (onVolumeChange != null)
            onVolumeChange(musicVolume, afxVolume);
    }
}
