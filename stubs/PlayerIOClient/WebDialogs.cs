// Plain stand-in for the client's native web views (not the real plug-in): there is no browser
// or device here, so no dialog is ever shown. A dialog answers at once with an "error" entry,
// the way the callers read a failed dialog, and the web view holds no cookies.
using System;
using System.Collections.Generic;

namespace PlayerIOClient.Internal
{
	/// <summary>Shows a login, profile, friends or purchase dialog of the backend in a web view.</summary>
	internal static class WebDialog
	{
		public static void ShowDialog(string dialog, Dictionary<string, string> arguments, string token, Callback<Dictionary<string, string>> callback)
		{
			if (callback != null)
				callback(new Dictionary<string, string> { { "error", "The " + dialog + " dialog cannot be shown: there is no web view" } });
		}
	}

	/// <summary>The device's web view, whose cookies keep a previous sign-in.</summary>
	internal sealed class SystemWebView : IDisposable
	{
		public static bool CanShowDialogs { get { return false; } }

		public static SystemWebView Create(object owner)
		{
			return new SystemWebView();
		}

		public Dictionary<string, string> GetCookies(string domain)
		{
			return new Dictionary<string, string>();
		}

		public void RemoveAllCookies() { }

		public void Dispose() { }
	}
}
