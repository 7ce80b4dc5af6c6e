using PlayerIOClient.Internal;
using UnityEngine;

/// <summary>
/// Component on each web view's receiver GameObject. Native code messages it by method name, and it
/// forwards those messages plus Update and OnGUI to its Owner, which the web view sets right after
/// AddComponent.
/// </summary>
public class __PlayerIO_UWebView_CallbackReceiver : MonoBehaviour
{
	internal unity3d_webview Owner;

	public void UWebViewLoaded(string message)
	{
		Owner.TriggerEvent(unity3d_webview.UWebViewEventType.PageLoaded, message);
	}

	public void UWebViewMessage(string message)
	{
		Owner.TriggerEvent(unity3d_webview.UWebViewEventType.MessageFromPage, message);
	}

	public void Update() {
		Owner.OnUpdate();
	}

	public void OnGUI() {
		Owner.OnGUI();
	}
}
