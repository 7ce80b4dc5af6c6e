/*
 * Keeps two Fabric group volumes in step with VolumeSettingsService. Start either applies stored
 * music and effects volumes or stores the components' current volumes as first values, publishes
 * the pair in both cases, and registers WhenChangeMasterVolumes; OnDisable unregisters it.
 */
using UnityEngine;
using Fabric;
using Svelto.IoC;

	public sealed class AudioVolumeSetter : MonoBehaviour
		{
		[Inject]internal VolumeSettingsService VolumeSettings { private get; set; }
		[Inject]internal FloatPairChannel VolumeUpdater       { private get; set; }
		public GroupComponent    musicGroupComp;
		public GroupComponent    afxGroupComp;
		
		void Start()
			{
			// Without an injected settings service nothing is applied, registered or published.
			if (VolumeSettings != null)
				{
				VolumeSettings.RegisterOnVolumeChangeAction(WhenChangeMasterVolumes);

				if (VolumeSettings.IsVolumeStored())
					{
					musicGroupComp.Volume = VolumeSettings.GetMusicVolume();
					afxGroupComp.Volume = VolumeSettings.GetAFXVolume();

					VolumeUpdater.Publish(musicGroupComp.Volume, afxGroupComp.Volume);
					}
				else
					{
					VolumeSettings.StoreInDatabase(musicGroupComp.Volume, afxGroupComp.Volume);
					
					VolumeUpdater.Publish(musicGroupComp.Volume, afxGroupComp.Volume);
					}
				}
			}
		
		public void WhenChangeMasterVolumes(float musicVolume, float afxVolume)
			{
			musicGroupComp.Volume = musicVolume;
			afxGroupComp.Volume = afxVolume;
			}
		
		void OnDisable()
			{
			if (VolumeSettings != null)
				VolumeSettings.UnregisterOnVolumeChangeAction();
			}
		}
