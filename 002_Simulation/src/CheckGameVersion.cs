/*
 * Checks at startup whether the installed build is older than the one a web endpoint reports and,
 * if so, opens an error dialog whose button quits the application. Awake publishes the component
 * through the static Instance and starts a coroutine. The coroutine downloads the response, takes
 * the integer after its last '>' and passes it to IsVersionCurrent, which compares it with the
 * number in the PublishBuild text resource. Exceptions from parsing or comparing are caught and
 * logged instead of being propagated.
 */
using System;
using System.Collections;
using PlayerIOClient;
using UnityEngine;

public sealed class CheckGameVersion : MonoBehaviour
{
	public GenericErrorDialogue errorDialog;

	private void Awake()
	{
		CheckGameVersion.Instance = this;
		this.StartVersionCheck();
	}

	private void OnDestroy()
	{
		// Clears the static reference only if it still points at this component, so a newer
		// instance is not cleared by an older one being destroyed.
		if (CheckGameVersion.Instance == this)
		{
			CheckGameVersion.Instance = null;
		}
	}

	internal void OnConnected(Client a, Action b, Action c)
	{
		if (b != null)
		{
			b();
		}
	}

	/// <summary>
	/// Calls b when the local build is current and c when it is older; exceptions, such as a
	/// non-numeric PublishBuild, are logged and neither callback runs.
	/// </summary>
	private void ValidateVersion(int a, Action b, Action c)
	{
		try
		{
			bool flag = this.IsVersionCurrent(a);
			if (flag)
			{
				if (b != null)
				{
					b();
				}
			}
			else if (c != null)
			{
				c();
			}
		}
		catch (Exception ex)
		{
			Debug.LogError("VersionCheck ERROR:");
			Debug.LogError(ex.GetType().ToString());
			Debug.LogError(ex.Message);
			Debug.LogError("StackTrace:\n" + ex.StackTrace);
		}
	}

	private void StartVersionCheck()
	{
		base.StartCoroutine(this.VersionCheckRoutine());
	}

	private IEnumerator VersionCheckRoutine()
	{
		WWW request = new WWW("http://www.gameversion.example/Scripts/GameVersionCheck.php");
		yield return request;
		try
		{
			if (request.error == null && request.responseHeaders["STATUS"].Contains("200"))
			{
				// Keeps the text after the last '>'. For example, "<b>42" gives 42; with no '>',
				// LastIndexOf returns −1 and the whole trimmed text is parsed.
				int remoteVersion = Convert.ToInt32(request.text.Trim().Substring(request.text.Trim().LastIndexOf(">") + 1));
				this.IsVersionCurrent(remoteVersion);
			}
		}
		catch (Exception ex)
		{
			Exception lastException = ex;
			Debug.LogError("VersionCheck ERROR:");
			Debug.LogError(lastException.GetType().ToString());
			Debug.LogError(lastException.Message);
			Debug.LogError("StackTrace:\n" + lastException.StackTrace);
		}
		request.Dispose();
		yield break;
	}

	private bool IsVersionCurrent(int a)
	{
		// Without a PublishBuild resource, the check passes.
		TextAsset textAsset = Resources.Load("PublishBuild") as TextAsset;
		if (textAsset != null)
		{
			Print.LogWarning("Game version on drive is: " + textAsset.text);
			string text = textAsset.text.Trim();
			int num = Convert.ToInt32(text);
			// Only a strictly older local build fails. For example, local 41 against remote 42
			// opens the dialog, while 42 or higher logs the version and passes.
			if (num < a)
			{
				Debug.LogError("You have an old version of the game! - Current version on drive: " + num + " - Most recent version: " + a);
				string title = "OUT OF DATE";
				string message = this.message;
				string buttonTitle = "EXIT";
				GenericErrorData errorData = new GenericErrorData(title, message, buttonTitle, new Action(CheckGameVersion.QuitApplication));
				this.errorDialog.Open(errorData);
				return false;
			}
			Telemetry.LogInfo(text);
		}
		return true;
	}

	private static void QuitApplication()
	{
		Application.Quit();
	}

	public string message = "Please download the latest version of the game or join us via STEAM.";

	internal static CheckGameVersion Instance;
}
