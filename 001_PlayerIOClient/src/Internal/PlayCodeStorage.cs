/*
 * Reads and writes the device's stored play codes, choosing the path from Application.platform.
 * Android goes through unity_android_rpc to a Java class and iOS goes to PlayCodeStorageIOS. On
 * other platforms reading returns an empty list and writing does nothing.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace PlayerIOClient.Internal
{
	internal class PlayCodeStorage
	{
		public static List<string> GetPlayCodes()
		{
			RuntimePlatform platform = Application.platform;
			if (platform != RuntimePlatform.Android)
			{
				if (platform == RuntimePlatform.IPhonePlayer)
				{
					return PlayCodeStorageIOS.GetPlayCodes();
				}
			}
			else
			{
				unity_android_rpc playCodeStorage = new unity_android_rpc();
				playCodeStorage.Setup("com.playerio.PlayCodeStorage", new object[0]);
				// The codes travel as one '|'-joined string; RemoveEmptyEntries drops blank
				// segments, so an empty stored string reads as an empty list and "a||b" reads as
				// [a, b].
				string[] array = playCodeStorage.Call<string>("getPlayCodes", new object[0]).Split(new char[]
				{
					'|'
				}, StringSplitOptions.RemoveEmptyEntries);
				return new List<string>(array);
			}
			return new List<string>();
		}

		public static void SetPlayCodes(List<string> playCodes)
		{
			// Null becomes an empty list, so the joins below store an empty string instead of
			// failing on null.
			if (playCodes == null || playCodes.Count == 0)
			{
				playCodes = new List<string>();
			}
			RuntimePlatform platform = Application.platform;
			switch (platform)
			{
				case RuntimePlatform.Android:
				{
					unity_android_rpc playCodeStorage = new unity_android_rpc();
					playCodeStorage.Setup("com.playerio.PlayCodeStorage", new object[0]);
					playCodeStorage.Call("setPlayCodes", new object[]
					{
						string.Join("|", playCodes.ToArray())
					});
					return;
				}
				case RuntimePlatform.IPhonePlayer:
					PlayCodeStorageIOS.SetPlayCodes(playCodes);
					return;
			}
		}
	}
}
