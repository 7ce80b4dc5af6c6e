/*
 * Shows a named dialog on web players and on mobile, and hosts an in-app web view on iOS and
 * Android. On web players, ShowDialog injects JavaScript through Application.ExternalEval that
 * calls the page's dialog function. The page's reply comes back by SendMessage to the interop
 * object, and JavascriptPlayerIOCallback matches it to a saved callback by a random id. On Android
 * and iPhone, ShowDialog hands off to __PlayerIO_DialogBox_Manager, which drives a
 * unity3d_webview. Each web view owns a receiver GameObject whose scene path is given to native
 * code, so native events return as TriggerEvent calls on the Callback delegate. The callback table
 * and the glue flag are static and shared by every call.
 */
using UnityEngine;
using System;
using System.IO;
using System.Net.Sockets;
using System.Text;
using System.Runtime.InteropServices;
using System.Collections;
using System.Collections.Generic;
using PlayerIOClient;

namespace PlayerIOClient.Internal
{
	class unity3d
	{
		/// <summary>
		/// Pending dialog callbacks keyed by their random id. An entry is removed when its result
		/// arrives, so a callback runs at most once; one whose result never arrives stays here.
		/// </summary>
		static Dictionary<string, Action<Dictionary<string, string>>> savedCallbacks = new Dictionary<string, Action<Dictionary<string, string>>>();
		/// <summary>
		/// Set after the first injection so the window-level glue function is defined once per
		/// process.
		/// </summary>
		static bool addedCallbackGlue;
		
		/// <summary>
		/// The interop object's Path is the target the page's SendMessage calls use.
		/// </summary>
		public static __PlayerIO_UnityInterop Get()
		{
			return __PlayerIO_UnityInterop.Get();
		}

		/// <summary>
		/// Null options become an empty dictionary before encoding. Platforms other than the two
		/// web players, Android and iPhone throw PlayerIOError, and the callback is not called.
		/// </summary>
		public static void ShowDialog(string dialog, Dictionary<string, string> options, string apiToken, Action<Dictionary<string, string>> callback)
		{
			if (options == null)
				options = new Dictionary<string, string>();

			switch(Application.platform)
			{
				case RuntimePlatform.WindowsWebPlayer:
				case RuntimePlatform.OSXWebPlayer:
					javascriptDialog(dialog, options, apiToken, callback);
					break;
				case RuntimePlatform.Android:
				case RuntimePlatform.IPhonePlayer:
					__PlayerIO_DialogBox_Manager.Show(dialog, options, apiToken, callback);
					break;
				default:
					throw new PlayerIOError(ErrorCode.GeneralError, "Can't show dialog '" + dialog + "', the dialog system is not available on " + Application.platform + ".");
			}
		}

		static void javascriptDialog(string dialog, Dictionary<string, string> arguments, string apiToken, Action<Dictionary<string, string>> callback)
		{
			// A GUID with dashes removed and lowercased gives 32 characters from 0-9 and a-f.
			// These can sit inside the single-quoted JavaScript string below without escaping.
			string callbackID = Guid.NewGuid().ToString().Replace("-","").ToLower();
			// Stored before any script runs, so the entry exists by the time the page answers.
			savedCallbacks[callbackID] = callback;
			
			if(!addedCallbackGlue)
			{
				var glueScript = new StringBuilder();
				// The glue serializes the result object into a string that starts with 'A' and
				// adds ":keyLength:key:valueLength:value" for each property. For example, {ok:"1"}
				// begins "A:2:ok:1:1". The id entry is added to the result before serializing, so
				// its 33-character key travels with the data.
				glueScript.AppendLine("window.___PlayerIO_Unity3D_Callback___ = function(unityPath, callbackId, result){");
				glueScript.AppendLine("var resultStr = 'A';");
				glueScript.AppendLine("result['___PlayerIO_Unity3D_CallbackID___'] = callbackId;");
				glueScript.AppendLine("for(var x in result){resultStr+=':'+x.length+':'+x+':'+result[x].length+':'+result[x]};");
				// Every embed and object element is tried, because the player may be hosted in
				// either tag. Elements that are not the player throw, and those exceptions are
				// swallowed.
				glueScript.AppendLine("\tfor(var tag in {embed:1,object:1}){");
				glueScript.AppendLine("\t\tvar list=document.getElementsByTagName(tag);");
				glueScript.AppendLine("\t\tfor(var i=0;i!=list.length;i++){");
				glueScript.AppendLine("\t\t\ttry{list[i].SendMessage(unityPath,'JavascriptPlayerIOCallback',resultStr)}catch(e){};");
				glueScript.AppendLine("\t\t}");
				glueScript.AppendLine("\t}");
				glueScript.AppendLine("}");
				Application.ExternalEval(glueScript.ToString());
				addedCallbackGlue = true;
			}
			
			var sb = new StringBuilder();
			// Closure that forwards the page's result r together with the interop object's path
			// and this call's id to the glue function.
			string jsCallback = "function(r){window.___PlayerIO_Unity3D_Callback___('"+Get().Path+"','"+callbackID+"',r)}";
			// If the page has no element with the expected script id, an alert is shown, but the
			// dialog call below still runs.
			sb.AppendLine("if(!document.getElementById('yahooscript')){alert('When using yahoologin:auto, the containing html page must include the yahoo.js script')};");
			// If the page's dialog object already exists, it is called now. Otherwise the same
			// arguments are pushed onto a waiting-calls array on window.
			sb.AppendLine("if(window.Yahoo){");
			// Every string goes through jsonEncode and the options through getJavascriptLiteral,
			// so quotes and line breaks in values cannot break the generated script.
			sb.AppendLine("\twindow.Yahoo._.dialog("+jsonEncode(dialog)+","+getJavascriptLiteral(arguments)+","+jsonEncode(apiToken)+","+jsCallback+");");
			sb.AppendLine("}else{");
			sb.AppendLine("\tif(!window.Yahoo_WaitingCalls){window.Yahoo_WaitingCalls=[]};");
			sb.AppendLine("\twindow.Yahoo_WaitingCalls.push(['_.dialog',"+jsonEncode(dialog)+","+getJavascriptLiteral(arguments)+","+jsonEncode(apiToken)+","+jsCallback+"])");
			sb.AppendLine("}");
			Application.ExternalEval(sb.ToString());
		}

		/// <summary>
		/// Reached from __PlayerIO_UnityInterop when the page's SendMessage arrives. The indexer
		/// throws KeyNotFoundException if the id key is absent. Unknown ids, such as ones already
		/// answered, are ignored. The id key is stripped before the callback sees the dictionary.
		/// </summary>
		public static void JavascriptPlayerIOCallback(string input)
		{
			var obj = io.DecodeStringDictionary(input);
			var callbackId = obj["___PlayerIO_Unity3D_CallbackID___"];
			Action<Dictionary<string, string>> action;
			if(savedCallbacks.TryGetValue(callbackId, out action))
			{
				obj.Remove("___PlayerIO_Unity3D_CallbackID___");
				// The entry is removed before invoking, so the same id cannot fire the callback
				// twice.
				savedCallbacks.Remove(callbackId);
				action(obj);
			}
		}

		/// <summary>
		/// Builds a JavaScript object literal. A comma goes before every entry except the first,
		/// detected by the builder still holding only "{". For example, {a:"1",b:"2"} becomes
		/// {"a":"1","b":"2"}, and null or empty options give "{}".
		/// </summary>
		static string getJavascriptLiteral(Dictionary<string, string> options)
		{
			var result = new StringBuilder("{");
			if (options != null)
			{
				foreach (var item in options)
				{
					result
						.Append(result.Length == 1 ? "" : ",")
						.Append(jsonEncode(item.Key))
						.Append(":")
						.Append(jsonEncode(item.Value));
				}
			}
			result.Append("}");
			return result.ToString();
		}

		/// <summary>
		/// Produces a double-quoted string literal, or bare null for a null input. Printable ASCII
		/// from space to '~' is copied as is, except backslash and quote, which get a leading
		/// backslash. Common control characters get their short escapes.
		/// </summary>
		static string jsonEncode(string input)
		{
			if (input == null) return "null";
			var result = new StringBuilder();
			result.Append("\"");
			for (int i = 0; i < input.Length; i++)
			{
				switch (input[i])
				{
					case '\n': result.Append("\\n"); break;
					case '\r': result.Append("\\r"); break;
					case '\t': result.Append("\\t"); break;
					case '\\': result.Append('\\'); result.Append(input[i]); break;
					case '"': result.Append('\\'); result.Append(input[i]); break;
					case '\f': result.Append("\\f"); break;
					case '\b': result.Append("\\b"); break;
					default:
						if (input[i] >= ' ' && input[i] <= '~')
						{
							result.Append(input[i]);
						}
						else //every other character, including each half of a surrogate pair, is written as \uXXXX
						{
							var escapeBuffer = new char[4];
							int value = input[i];
							for (int n = 0; n < 4 ; n++)
							{
								int digit = value & 0xF;
								// Digits below 10 map to '0'-'9', others to uppercase 'A'-'F'.
								escapeBuffer[3 - n] = (char) (digit < 0xA ? '0' + digit : 'A' + (digit - 0xA));
								value = value >> 4;
							}
							result.Append("\\u");
							result.Append(escapeBuffer);
						}
						break;
				}
			}
			result.Append("\"");
			return result.ToString();
		}
	}

	/// <summary>
	/// Callback must be assigned before any event arrives, since TriggerEvent invokes it without a
	/// null check.
	/// </summary>
	abstract class unity3d_webview : IDisposable
	{
		/// <summary>
		/// Slash-separated scene path of the receiver, such as "/Parent/UWebView-&lt;hex&gt;".
		/// Subclasses pass it to native code as the message target.
		/// </summary>
		readonly protected string CallbackReceiverPath;
		readonly protected GameObject CallbackReceiver;

		public enum UWebViewEventType
		{
			PageLoaded = 0,
			MessageFromPage = 1
		}
		public delegate void UWebViewCallback(UWebViewEventType type, string arguments);
		public UWebViewCallback Callback;

		/// <summary>
		/// Called by __PlayerIO_UWebView_CallbackReceiver when native code delivers a message.
		/// </summary>
		internal void TriggerEvent(UWebViewEventType type, string data) {
			Callback(type, data);
		}

		/// <summary>
		/// Per-frame hooks forwarded by the receiver's Update and OnGUI. The base versions do
		/// nothing.
		/// </summary>
		internal virtual void OnUpdate() { }
		internal virtual void OnGUI() { }
		public abstract string CommunicationMethod { get; }

		public abstract void Navigate(string url);
		public abstract void UpdateDisplay(int top, int left, int width, int height, bool webViewVisible, bool loadingVisible);
		public abstract Dictionary<string, string> GetCookies(string domain);
		public abstract void RemoveAllCookies();

		/// <summary>
		/// True only for iPhonePlayer and Android, the same cases Create builds.
		/// </summary>
		public static bool Supported
		{
			get {
				switch (Application.platform) {
					case RuntimePlatform.IPhonePlayer:
					case RuntimePlatform.Android:
						return true;
					default:
						return false;
				}
			}
		}

		/// <summary>
		/// Only iOS and Android produce an instance here. Every other platform throws
		/// ApplicationException, and the first message covers Supported and this switch
		/// disagreeing.
		/// </summary>
		public static unity3d_webview Create(GameObject parent = null)
		{
			unity3d_webview result = null;
			switch (Application.platform)
			{
				case RuntimePlatform.IPhonePlayer: result = new unity3d_ios_webview(parent); break;
				case RuntimePlatform.Android: result = new unity3d_android_webview(parent); break;
			}
			if(result != null)
				return result;

			if (Supported)
				throw new ApplicationException("UWebView is marked as supported, but shouldn't be in " + Application.platform);
			else
				throw new ApplicationException("UWebView is not supported in the current environment. Only supported in iOS and Android");
		}

		/// <summary>
		/// Base constructors run first, so the receiver and its path exist before the subclass
		/// constructor hands the path to native code.
		/// </summary>
		protected unity3d_webview(GameObject parent) {
			// The GUID suffix keeps each receiver's path distinct when several web views exist.
			CallbackReceiver = new GameObject("UWebView-" + Guid.NewGuid().ToString().Replace("-",""));
			if (parent != null) CallbackReceiver.transform.parent = parent.transform;
			var receiver = CallbackReceiver.AddComponent<__PlayerIO_UWebView_CallbackReceiver>();
			receiver.Owner = this;
			
			var gameObject = CallbackReceiver;
			CallbackReceiverPath = "/" + gameObject.name;
			// Walks up the parents, prepending each name. A parent "PlayerIO-ab" gives
			// "/PlayerIO-ab/UWebView-cd".
			while (gameObject.transform.parent != null)
			{
				gameObject = gameObject.transform.parent.gameObject;
				CallbackReceiverPath = "/" + gameObject.name + CallbackReceiverPath;
			}
		}
		
		/// <summary>
		/// Destroying the receiver ends its Update and OnGUI forwarding. Cleanup then releases the
		/// platform resources.
		/// </summary>
		public void Dispose()
		{
			if (CallbackReceiver != null)
			{
				GameObject.Destroy(CallbackReceiver);
				Cleanup();
			}
		}

		protected abstract void Cleanup();
	}

		class unity3d_ios_webview : unity3d_webview
	{
		/// <summary>
		/// Native handle returned by Init. It is IntPtr.Zero after Cleanup, and Navigate and
		/// UpdateDisplay skip their calls while it is zero.
		/// </summary>
		System.IntPtr webview;

		/// <summary>
		/// "__Internal" binds to functions statically linked into the iOS player.
		/// </summary>
		[DllImport ("__Internal", EntryPoint="__PlayerIO_UWebView_IOS_Init")]
			static extern System.IntPtr __PlayerIO_UWebView_IOS_Init(string gameObject);

		[DllImport ("__Internal", EntryPoint="__PlayerIO_UWebView_IOS_Navigate")]
			static extern void __PlayerIO_UWebView_IOS_Navigate(System.IntPtr instance, string url);

		[DllImport ("__Internal", EntryPoint="__PlayerIO_UWebView_IOS_UpdateDisplay")]
		static extern int __PlayerIO_UWebView_IOS_UpdateDisplay(System.IntPtr instance, int top, int left, int width, int height, bool webViewVisible, bool loadingVisible);

		[DllImport ("__Internal", EntryPoint="__PlayerIO_UWebView_IOS_GetCookies")]
			static extern string __PlayerIO_UWebView_IOS_GetCookies(string domain);

		[DllImport("__Internal", EntryPoint="__PlayerIO_UWebView_IOS_RemoveAllCookies")]
		static extern void __PlayerIO_UWebView_IOS_RemoveAllCookies();

		[DllImport("__Internal", EntryPoint="__PlayerIO_UWebView_IOS_Cleanup")]
		static extern void __PlayerIO_UWebView_IOS_Cleanup(System.IntPtr instance);
		
		public override string CommunicationMethod { get { return "uwebviewios"; } }

		public unity3d_ios_webview(GameObject parent = null) : base(parent) {
			webview = __PlayerIO_UWebView_IOS_Init(CallbackReceiverPath);
		}

		public override void Navigate(string url)
		{
			if(webview != IntPtr.Zero)
				__PlayerIO_UWebView_IOS_Navigate(webview, url);
		}
		
		public override void UpdateDisplay(int top, int left, int width, int height, bool webViewVisible, bool loadingVisible)
		{
			if(webview != IntPtr.Zero)
				__PlayerIO_UWebView_IOS_UpdateDisplay(webview, top, left, width, height, webViewVisible, loadingVisible);
		}

		/// <summary>
		/// Zeroing the handle turns later Navigate and UpdateDisplay calls into no-ops.
		/// </summary>
		protected override void Cleanup()
		{
			__PlayerIO_UWebView_IOS_Cleanup(webview);
			webview = IntPtr.Zero;
		}

		public override Dictionary<string, string> GetCookies(string domain)
		{
			if (!domain.StartsWith("http"))
			{
				domain = "https://" + domain;
				if (!domain.EndsWith("/")) { domain += "/"; }
			}
			string str = __PlayerIO_UWebView_IOS_GetCookies(domain);
			return io.DecodeStringDictionary(str);
		}

		public override void RemoveAllCookies() {
			__PlayerIO_UWebView_IOS_RemoveAllCookies();
		}
	}

	class unity3d_android_webview : unity3d_webview
	{
		/// <summary>
		/// Reflection wrapper around the Java web view. It is set to null by Cleanup, which makes
		/// Navigate and UpdateDisplay no-ops.
		/// </summary>
		unity_android_rpc webView;

		public override string CommunicationMethod { get { return "uwebviewandroidjsbridge"; } }

		public unity3d_android_webview(GameObject parent = null) : base(parent) {
			webView = new unity_android_rpc();
			// The receiver path is the Java constructor's argument, so the Java side knows where
			// to send messages.
			webView.Setup("com.playerio.UWebView", CallbackReceiverPath);
		}
		public override void Navigate(string url) {
			if (webView != null)
				webView.Call("Navigate", url);
		}

		public override void UpdateDisplay(int top, int left, int width, int height, bool webViewVisible, bool loadingVisible)
		{
			if (webView != null)
				webView.Call("UpdateDisplay", top, left, width, height, webViewVisible, loadingVisible);
		}

		protected override void Cleanup()
		{
			webView.Call("Cleanup");
			webView = null;
		}

		/// <summary>
		/// Cookie calls go to static Java methods and need no instance, so they still work after
		/// Cleanup.
		/// </summary>
		public override Dictionary<string, string> GetCookies(string domain)
		{
			var result = unity_android_rpc.CallStatic<string>("com.playerio.UWebView", "GetCookies", domain);
			return io.DecodeStringDictionary(result);
		}

		public override void RemoveAllCookies()
		{
			unity_android_rpc.CallStatic("com.playerio.UWebView", "RemoveAllCookies");
		}
	}

	/// <summary>
	/// Inert implementation: navigation and display do nothing, and cookies are always empty.
	/// </summary>
	class unity3d_null_webview : unity3d_webview
	{
		public override string CommunicationMethod { get { return "none"; } }

		public unity3d_null_webview(GameObject parent) : base(parent) {
		}

		public override void Navigate(string url) {
		}

		public override void UpdateDisplay(int top, int left, int width, int height, bool webViewVisible, bool loadingVisible) {
		}

		protected override void Cleanup() {
		}

		public override Dictionary<string, string> GetCookies(string domain) {
			return new Dictionary<string, string>();
		}

		public override void RemoveAllCookies() {
		}
	}

	/// <summary>
	/// Simulates a page without a native view. Navigate runs a coroutine on the interop object that
	/// sends loaded, resize, loading and complete messages one second apart, and OnGUI draws solid
	/// squares in place of the page.
	/// </summary>
	class unity3d_fake_webview : unity3d_webview
	{
		GameObject root;
		Rect rect;
		bool webViewVisible;
		bool loadingVisible;
		Texture2D webViewTexture;
		Texture2D loadingTexture;

		public override string CommunicationMethod { get { return "none"; } }

		public unity3d_fake_webview(GameObject parent) : base(parent) {
			root = new GameObject();
		}

		public override void Navigate(string url) {
			unity3d.Get().StartCoroutine(fakeSteps());
		}

		/// <summary>
		/// Each message is an encoded outer dictionary holding "type" and an encoded "arguments"
		/// dictionary, the two-level shape the dialog manager decodes.
		/// </summary>
		IEnumerator fakeSteps()
		{
			yield return new WaitForSeconds(1);
			Callback(UWebViewEventType.MessageFromPage, io.EncodeStringDictionary(new Dictionary<string, string> {
				{ "type", "loaded" },
				{ "arguments", io.EncodeStringDictionary(new Dictionary<string, string> { { "width", "300" }, { "height", "200" }, { "devicePixelRatio", "1" } }) }
			}));
			yield return new WaitForSeconds(1);
			Callback(UWebViewEventType.MessageFromPage, io.EncodeStringDictionary(new Dictionary<string, string> {
				{ "type", "resize" },
				{ "arguments", io.EncodeStringDictionary(new Dictionary<string, string> { { "width", "500" }, { "height", "800" }, { "devicePixelRatio", "1" } }) }
			}));
			yield return new WaitForSeconds(1);
			Callback(UWebViewEventType.MessageFromPage, io.EncodeStringDictionary(new Dictionary<string, string> {
				{ "type", "loading" },
				{ "arguments", io.EncodeStringDictionary(new Dictionary<string, string>()) }
			}));
			yield return new WaitForSeconds(1);
			Callback(UWebViewEventType.MessageFromPage, io.EncodeStringDictionary(new Dictionary<string, string> {
				{ "type", "complete" },
				{ "arguments", io.EncodeStringDictionary(new Dictionary<string, string>()) }
			}));
		}

		public override void UpdateDisplay(int top, int left, int width, int height, bool webViewVisible, bool loadingVisible)
		{
			rect = new Rect(left, top, width, height);
			this.webViewVisible = webViewVisible;
			this.loadingVisible = loadingVisible;
		}

		/// <summary>
		/// A very negative GUI.depth draws above other OnGUI output. The textures are made on the
		/// first OnGUI. The loading square is 20x20 and centered, so a rect of 0,0,300,200 puts it
		/// at 140,90.
		/// </summary>
		internal override void OnGUI()
		{
			GUI.depth = -999999999;
			if (webViewTexture == null)
				webViewTexture = createTexture("bob", Color.green);
			if (loadingTexture == null)
				loadingTexture = createTexture("bob", Color.gray);
			if (webViewVisible)
				GUI.DrawTexture(rect, webViewTexture);
			if (loadingVisible)
				GUI.DrawTexture(new Rect(rect.x + rect.width / 2 - 10, rect.y + rect.height / 2 - 10, 20, 20), loadingTexture);
		}

		/// <summary>
		/// Makes a 10x10 solid texture. Apply uploads the set pixels so the texture can be drawn.
		/// </summary>
		Texture2D createTexture(string name, Color color)
		{
			var texture = new Texture2D(10, 10);
			for (int x = 0; x != texture.width; x++)
				for (int y = 0; y != texture.height; y++)
					texture.SetPixel(x, y, color);
			texture.Apply();
			return texture;
		}

		protected override void Cleanup()
		{
			GameObject.Destroy(root);
			if (webViewTexture != null) Texture2D.Destroy(webViewTexture);
			if (loadingTexture != null) Texture2D.Destroy(loadingTexture);
		}

		public override Dictionary<string, string> GetCookies(string domain)
		{
			return new Dictionary<string, string>();
		}

		public override void RemoveAllCookies()
		{
		}
	}
}
