/*
 * Shows one dialog at a time on mobile inside a web view with an animated frame. Show rejects a
 * second request through its callback, with an "error" entry, while a dialog is open. The
 * constructor builds the dialog URL from screen metrics, the web view's communication method and
 * the encoded options. It then creates the web view and an animations component under the interop
 * object and routes page messages. loaded and resize set the frame to the page height times
 * devicePixelRatio, loading clears the loaded flag, and complete animates closed, disposes the web
 * view and passes the result to the callback.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using PlayerIOClient.Internal;
using UnityEngine;

namespace PlayerIOClient.Internal
{
	class __PlayerIO_DialogBox_Manager
	{
		/// <summary>
		/// Screen.dpi is 0 when unknown, and 72 is used instead, giving a ratio of 1. At 326 dpi
		/// the ratio is about 4.53, so margin is 22 and barHeight is 4. It is computed once by the
		/// static initializer.
		/// </summary>
		static float dpiRatio = ((Screen.dpi == 0) ? 72 : Screen.dpi) / 72;
		/// <summary>
		/// Non-null while a dialog is open. Only the complete handler resets it.
		/// </summary>
		static __PlayerIO_DialogBox_Manager currentDialog = null;
		
		public static void Show(string dialog, Dictionary<string, string> options, string apiToken, Action<Dictionary<string, string>> callback)
		{
			if (currentDialog != null)
			{
				if (callback != null)
					callback(new Dictionary<string, string> { { "error", "There is already a dialog active" } });
				return;
			}
			
			currentDialog = new __PlayerIO_DialogBox_Manager(dialog, options, apiToken, callback);
		}
		
		int margin;
		int barHeight;
		unity3d_webview webview;
		
		__PlayerIO_DialogBox_Animations animations;
		
		__PlayerIO_DialogBox_Manager(string dialog, Dictionary<string, string> options, string apiToken, Action<Dictionary<string, string>> callback)
		{
		    margin = (int)(5 * dpiRatio);
			barHeight = (int)(1 * dpiRatio);
			
			// With a 640-pixel screen and a margin of 22 this gives 596.
			int dialogWidth = Screen.width - margin * 2;
			
			webview = unity3d_webview.Create(unity3d.Get().gameObject);
			
			string yporb = "https://playerio.yahoo.com/dialog/" + dialog;
			Dictionary<string, string> args = new Dictionary<string,string>();
			args["communicationMethod"] = webview.CommunicationMethod;
			args["communicationChannel"] = Guid.NewGuid().ToString().Replace("-","");
			args["apiToken"] = apiToken;
			// The platform name lowercased, for example "unity.android".
			args["host"] = "unity." + Application.platform.ToString().ToLower();
			args["layout"] = "mobile";
			args["width"] = (Screen.width - margin*2).ToString();
			args["height"] = (Screen.height - margin*2 - barHeight*2).ToString();
			args["dpi"] = ((int)Screen.dpi).ToString();
			args["arguments"] = io.EncodeStringDictionary(options);
			args["supports"] = "playerio.extension.supports";
			args["ncache"] = DateTime.UtcNow.Ticks.ToString(); // used to prevent caching
			bool first = true;
			// Values are URL-escaped and keys are used as is. The first pair gets '?' and the rest
			// '&'.
			foreach(var pair in args)
			{
				yporb += (first ? "?" : "&") + pair.Key + "=" + WWW.EscapeURL(pair.Value);
				first = false;
			}

			var go = new GameObject("Dialog-" + Guid.NewGuid().ToString().Replace("-",""));
			go.transform.parent = unity3d.Get().transform;
			animations = go.AddComponent<__PlayerIO_DialogBox_Animations>();

			__PlayerIO_DialogBox_Animations.BarHeight = barHeight;
			__PlayerIO_DialogBox_Animations.Margin = margin;
			animations.WebView = webview;

			// Assigned before Navigate so no early page message finds the delegate unset.
			webview.Callback = delegate(unity3d_webview.UWebViewEventType type, string arguments)
			{
				switch (type)
				{
					case unity3d_webview.UWebViewEventType.PageLoaded:
						
						break;
						
					case unity3d_webview.UWebViewEventType.MessageFromPage:
						var data = io.DecodeStringDictionary(arguments);
						// Every page message must carry "type" and "arguments", or the indexers
						// throw inside this handler.
						var inner = io.DecodeStringDictionary(data["arguments"]);

						switch (data["type"])
						{
							case "loaded":
								// Height is scaled to device pixels, so 200 at ratio 2 gives 400.
								// Invariant culture lets "1.5" parse under any locale.
								animations.Animate(__PlayerIO_DialogBox_Animations.Anchor.Center, dialogWidth, (int)(int.Parse(inner["height"]) * float.Parse(inner["devicePixelRatio"], CultureInfo.InvariantCulture)), false, 0.25f);
								animations.WebViewLoaded = true;
								break;
							case "resize":
								animations.Animate(__PlayerIO_DialogBox_Animations.Anchor.Center, dialogWidth, (int)(int.Parse(inner["height"]) * float.Parse(inner["devicePixelRatio"], CultureInfo.InvariantCulture)), false, 0);
								break;
							case "loading":
								animations.WebViewLoaded = false;
								break;
							case "complete":
								// Closing happens in two stages: shrink to zero height at center,
								// then slide to the top, then tear down. currentDialog is cleared
								// before the callback, so the callback may open another dialog.
								animations.Animate(__PlayerIO_DialogBox_Animations.Anchor.Center, dialogWidth, 0, false, 0.25f, delegate() {
									animations.Animate(__PlayerIO_DialogBox_Animations.Anchor.Top, dialogWidth, 0, false, 0.25f, delegate() {
										GameObject.Destroy(animations.gameObject);
										currentDialog = null;
										webview.Dispose();
										if (callback != null)
											callback(inner);
									});
								});
								break;
						}
						break;
				}
			};

			// The frame starts at the top with zero height, then the page loads while the frame
			// moves to center. If no loaded message has arrived when that finishes, a placeholder
			// strip 50*dpiRatio high is shown.
			animations.Animate(__PlayerIO_DialogBox_Animations.Anchor.Top, dialogWidth, 0, false);
			webview.Navigate(yporb);
			
			animations.Animate(__PlayerIO_DialogBox_Animations.Anchor.Center, dialogWidth, 0, false, 0.25f, delegate() {
				if(!animations.WebViewLoaded)
					animations.Animate(__PlayerIO_DialogBox_Animations.Anchor.Center, dialogWidth, (int)(50 * dpiRatio), false, 0.25f);
			});
		}
	}
}
