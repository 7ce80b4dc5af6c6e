/*
 * iOS side of play code storage: it calls native functions linked into the app through DllImport
 * "__Internal" and converts between a list and one '|'-separated string, dropping empty segments
 * on read.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using UnityEngine;

namespace PlayerIOClient.Internal
{
	internal class PlayCodeStorageIOS
	{
		[DllImport("__Internal")]
		private static extern void __PlayerIO_PlayCodeStorage_IOS_SetPlayCodes(string playCode);

		[DllImport("__Internal")]
		private static extern string __PlayerIO_PlayCodeStorage_IOS_GetPlayCodes();

		public static List<string> GetPlayCodes()
		{
			string text = PlayCodeStorageIOS.__PlayerIO_PlayCodeStorage_IOS_GetPlayCodes();
			return new List<string>(text.Split(new char[]
			{
				'|'
			}, StringSplitOptions.RemoveEmptyEntries));
		}

		public static void SetPlayCodes(List<string> playCodes)
		{
			// A code that itself contains '|' would come back split in two.
			PlayCodeStorageIOS.__PlayerIO_PlayCodeStorage_IOS_SetPlayCodes(string.Join("|", playCodes.ToArray()));
		}
	}
}
