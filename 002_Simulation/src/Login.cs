/*
 * Drives the login screen from credential entry to game startup. OnClickLoginButton checks the
 * fields, starts a 60-second watchdog and authenticates. Success then runs in order: version
 * check, saving or clearing stored credentials, waiting for anti-cheat, and a first server
 * session. That session's reply (OnCCUReceived) either opens a second session for the join request
 * or shows a refusal; the join reply starts StartupLoader. Every failure path, including network
 * callbacks, only writes loginFailureReason, and Update turns a non-empty reason into one error
 * dialog on the next frame.
 */
using ExitGames.Client.Photon;
using Fabric;
using PlayerIOClient;
using Svelto.ServiceLayer;
using Svelto.Tasks;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Security;
using UnityEngine;

public class Login : MonoBehaviour
{
	public UIInput username;

	public UIInput password;

	public UIToggle rememberMe;

	public GenericErrorDialogue errorDialog;

	public GenericLoadingScreen loadingScreen;

	public GameObject steamLogo;

	public GameObject gameAnalytics;

	/// <summary>
	/// Title for the next failure dialog when non-empty; Update resets it after each dialog.
	/// </summary>
	private string errorTextOverride = string.Empty;

	/// <summary>
	/// Pending failure text; Update shows and clears it, and the send-failure handlers skip their
	/// own report while it is non-empty.
	/// </summary>
	private string loginFailureReason = string.Empty;

	/// <summary>
	/// Watchdog task from CreateWatchdogTimer; null until the first login click.
	/// </summary>
	private TaskRoutine taskRoutine;

	/// <summary>
	/// Working copies of the credentials, loaded from PlayerPrefs in Start and refreshed from the
	/// inputs on login.
	/// </summary>
	private string sUsername;

	private string sPassword;

	private bool sRemember;

	/// <summary>
	/// Connection awaiting a server reply; every reply and failure handler sets it back to null.
	/// </summary>
	private RoomConnection2 SvPhotonConnection;

	/// <summary>
	/// Maps message type to case number for OnCCUReceived; built on first use and shared by all
	/// instances.
	/// </summary>
	private static Dictionary<string, int> messageTypes;

	/// <summary>
	/// Caps the frame rate, corrects an unsupported window size, and loads the string table and
	/// main-thread caller before any handler runs; then logs local time, UTC time, memory, CPU and
	/// OS.
	/// </summary>
	private void Awake()
	{
		Application.targetFrameRate = 60;
		SetInitialResolution();
		StringTableLoader.InitializeStringTable();
		MainThreadCaller.Init();
		Print.Log(ResourceStrings.DecodeString(-1506144391) + DateTime.Now.ToString());
		Print.Log(ResourceStrings.DecodeString(-1506144404) + DateTime.UtcNow.ToString());
		Print.Log(ResourceStrings.DecodeString(-1506144421) + SystemInfo.systemMemorySize);
		Print.Log(ResourceStrings.DecodeString(-1506144457) + SystemInfo.processorType);
		Print.Log(ResourceStrings.DecodeString(-1506144480) + SystemInfo.operatingSystem);
	}

	/// <summary>
	/// The Steam logo is visible only when Steam is available. Stored credentials are decrypted
	/// from PlayerPrefs into the inputs; a missing remember flag reads as 0, so the box starts
	/// unchecked.
	/// </summary>
	private void Start()
	{
		if (PlatformInfo.GetInstance().IsSteamAvailable())
		{
			this.steamLogo.SetActive(true);
		}
		else
		{
			this.steamLogo.SetActive(false);
		}
		this.username.value = string.Empty;
		this.password.value = string.Empty;
		this.sUsername = StringUtil.Decrypt(PlayerPrefs.GetString(ResourceStrings.DecodeString(-1506144491)));
		this.sPassword = StringUtil.Decrypt(PlayerPrefs.GetString(ResourceStrings.DecodeString(-1506144506)));
		this.sRemember = (PlayerPrefs.GetInt(ResourceStrings.DecodeString(-1506144265)) == 1);
		this.username.isSelected = true;
		this.username.value = this.sUsername;
		this.password.value = this.sPassword;
		this.rememberMe.value = this.sRemember;
	}

	/// <summary>
	/// Keeps the current window size only if it exactly matches an entry of Screen.resolutions.
	/// Example: a 1366x768 window on a display listing only 1280x720 and 1920x1080 is switched to
	/// 800x600 windowed.
	/// </summary>
	private static void SetInitialResolution()
	{
		bool flag = false;
		Resolution[] resolutions = Screen.resolutions;
		for (int i = 0; i < resolutions.Length; i++)
		{
			Resolution resolution = resolutions[i];
			if (Screen.width == resolution.width && Screen.height == resolution.height)
			{
				flag = true;
				break;
			}
		}
		if (!flag)
		{
			Screen.SetResolution(800, 600, false);
		}
	}

	/// <summary>
	/// Handed to MaintenanceNotifier so its text reaches the same Update dialog path as other
	/// failures.
	/// </summary>
	private void SetFailureReason(string reason)
	{
		this.loginFailureReason = reason;
	}

	/// <summary>
	/// NGUI submit callback; UIInput.current is the input that fired, and only the working copy
	/// changes.
	/// </summary>
	public void OnSubmitPassword()
	{
		this.SetPassword(UIInput.current.value);
	}

	private void SetPassword(string p)
	{
		this.sPassword = p;
	}

	public void OnSubmitUsername()
	{
		this.SetUsername(UIInput.current.value);
	}

	private void SetUsername(string u)
	{
		this.sUsername = u;
	}

	/// <summary>
	/// Keeps sRemember in step with the toggle; it is read only after the version check.
	/// </summary>
	public void OnValueChangeRememberMe()
	{
		this.sRemember = this.rememberMe.value;
	}

	public void OnClickRegisterButton()
	{
		Application.OpenURL(ResourceStrings.DecodeString(-1506144282));
	}

	public void OnClickLoginButton()
	{
		// Empty fields stop here with a reason Update shows next frame, before any loading screen
		// or network call.
		if (this.username.value == string.Empty)
		{
			this.loginFailureReason = StringTable.Instance.GetBody(RequestKind.LOGIN_FAIL_USERNAME);
			return;
		}
		if (this.password.value == string.Empty)
		{
			this.loginFailureReason = StringTable.Instance.GetBody(RequestKind.LOGIN_FAIL_PASSWORD);
			return;
		}
		this.SetUsername(this.username.value);
		this.SetPassword(this.password.value);
		this.loadingScreen.gameObject.SetActive(true);
		Print.Log(ResourceStrings.DecodeString(-1506144309));
		// The watchdog starts before Authenticate, so a stuck login is logged after 60 s unless
		// ReportError, OnLoginError or a successful join stops it first.
		this.taskRoutine = TaskRunner.Instance.CreateTask(this.CreateWatchdogTimer());
		this.taskRoutine.Start();
		MaintenanceNotifier.GetInstance().SetCallback(true, new Action<string>(this.SetFailureReason));
		// Continues in OnLoginSuccess or in OnLoginError.
		ServerConnector.GetInstance().Authenticate(this.sUsername, this.sPassword, new Callback<Client>(this.OnLoginSuccess), new Callback<PlayerIOError>(this.OnLoginError));
	}

	/// <summary>
	/// Waits 60 seconds, then logs the current loading-screen text so the stalled step can be seen;
	/// nothing is logged if the routine is stopped first.
	/// </summary>
	private IEnumerator CreateWatchdogTimer()
	{
		yield return new WaitForSeconds(60f);
		Telemetry.LogErrorWithStack(ResourceStrings.DecodeString(-1506144598), ResourceStrings.DecodeString(-1506144637) + this.loadingScreen.text);
	}

	private void OnApplicationQuit()
	{
		Telemetry.LogErrorWithStack(ResourceStrings.DecodeString(-1506144598), ResourceStrings.DecodeString(-1506144327) + this.loadingScreen.text);
	}

	/// <summary>
	/// Uses sUsername, which changes only on submit, on a login click or in Start, not on each
	/// keystroke; errors reuse OnLoginError.
	/// </summary>
	public void OnClickRecoverPassword()
	{
		this.loadingScreen.gameObject.SetActive(true);
		ServerConnector.GetInstance().RecoverPassword(this.sUsername, new Callback(this.OnRecoverPasswordSent), new Callback<PlayerIOError>(this.OnLoginError));
	}

	private void OnRecoverPasswordSent()
	{
		this.loadingScreen.gameObject.SetActive(false);
		GenericErrorData genericError = new GenericErrorData(ResourceStrings.DecodeString(-1506144378), LoginStrings.PasswordRecoverBody, ResourceStrings.DecodeString(-1506112068), new Action(this.CloseDialogForgotPassword));
		this.errorDialog.Open(genericError);
	}

	/// <summary>
	/// The version check continues in OnGameVersionVerified, or hides the loading screen through
	/// OnGameVersionFromServerNotReceived without setting a reason.
	/// </summary>
	private void OnLoginSuccess(Client ioClient)
	{
		Telemetry.LogDebugMessage(this.sUsername);
		Telemetry.ShowStartupScreen();
		CheckGameVersion.Instance.OnConnected(ioClient, delegate
		{
			this.OnGameVersionVerified();
		}, new Action(this.OnGameVersionFromServerNotReceived));
	}

	private void OnGameVersionVerified()
	{
		Print.Log(ResourceStrings.DecodeString(-1506145164));
		EventManager.Instance.PostEvent(AudioFabricEvent.Name(AudioFabricGameEvents.UIMenuOpen));
		this.gameAnalytics.SetActive(true);
		// Credentials are stored only after a verified connection, so a rejected password is never
		// saved.
		if (this.sRemember)
		{
			PlayerPrefs.SetString(ResourceStrings.DecodeString(-1506144491), StringUtil.Encrypt(this.sUsername));
			PlayerPrefs.SetString(ResourceStrings.DecodeString(-1506144506), StringUtil.Encrypt(this.sPassword));
		}
		else
		{
			// Only the password key is removed; the username key is kept and Start refills it.
			PlayerPrefs.DeleteKey(ResourceStrings.DecodeString(-1506144506));
		}
		PlayerPrefs.SetInt(ResourceStrings.DecodeString(-1506144265), (!this.sRemember) ? 0 : 1);
		this.loadingScreen.text = StringTable.Instance.GetBody(RequestKind.ENTERING_EAC);
		// The server session opens only once anti-cheat reports ready; a failure goes to
		// OnEacFailure.
		EasyAntiCheatClient.WaitForReady(delegate
		{
			this.ConnectPlayerIO();
		}, new Action<string>(this.OnEacFailure));
	}

	/// <summary>
	/// First session; its connection arrives at the one-argument ConnectPlayerIOSucceeded.
	/// </summary>
	private void ConnectPlayerIO()
	{
		ServerConnector.GetInstance().ConnectSession(new Action<RoomConnection2>(this.ConnectPlayerIOSucceeded), new Action<Exception, bool>(this.OnConnectPlayerIOFailed));
	}

	/// <summary>
	/// Second session, opened after a positive first reply; its request uses the type mapped to
	/// case 1, so its reply starts the game load.
	/// </summary>
	private void AttemptConnectToPlayerIOServer()
	{
		this.loadingScreen.text = StringTable.Instance.GetBody(RequestKind.JOINING_ROBOCRAFT);
		ServerConnector.GetInstance().ConnectSession(delegate(RoomConnection2 connection)
		{
			try
			{
				Print.Log(ResourceStrings.DecodeString(-1506144870));
				Message message = Message.Create(ResourceStrings.DecodeString(-1506145214), new object[0]);
				this.SendJoinRequest(connection, message);
			}
			catch (Exception ex)
			{
				// Exceptions become a failure reason instead of escaping the callback.
				this.ReportError(ResourceStrings.DecodeString(-1506144598), ResourceStrings.DecodeString(-1506144784) + ex.Message);
				this.SvPhotonConnection = null;
				this.loginFailureReason = ResourceStrings.DecodeString(-1506144815) + ex.Message;
			}
		}, new Action<Exception, bool>(this.OnJoinServerFailed));
	}

	/// <summary>
	/// Logs to the server and to telemetry, then stops the watchdog; taskRoutine must already
	/// exist, which holds for calls made after a login click.
	/// </summary>
	private void ReportError(string title, string message)
	{
		ServerConnector.GetInstance().LogError(title + ResourceStrings.DecodeString(-1506114569) + message, null);
		Telemetry.LogErrorWithStack(title, message);
		this.taskRoutine.Stop();
	}

	private void ConnectPlayerIOSucceeded(RoomConnection2 photonConnection, Message m)
	{
		this.loadingScreen.text = StringTable.Instance.GetBody(RequestKind.VALIDATE_USER);
		this.SvPhotonConnection = photonConnection;
		// The reply handler is registered before Send, so the reply is dispatched to
		// OnCCUReceived.
		this.SvPhotonConnection.AddMessageHandler(new string[] { ResourceStrings.DecodeString(-1506145171) }, this.OnCCUReceived);
		// A send failure is recorded only if no reason is pending and no dialog is open, so an
		// earlier error is not replaced.
		this.SvPhotonConnection.Send(m, delegate(Exception e)
		{
			this.SvPhotonConnection = null;
			if (string.IsNullOrEmpty(this.loginFailureReason) && !this.errorDialog.isOpen)
			{
				this.loginFailureReason = ResourceStrings.DecodeString(-1506145670) + e.Message;
				this.ReportError(ResourceStrings.DecodeString(-1506144598), ResourceStrings.DecodeString(-1506145670) + e.Message);
			}
		});
	}

	/// <summary>
	/// Same pattern as ConnectPlayerIOSucceeded, but it listens for the case-1 type and routes send
	/// failures to OnJoinRequestSendFailed.
	/// </summary>
	private void SendJoinRequest(RoomConnection2 photonConnection, Message m)
	{
		this.loadingScreen.text = StringTable.Instance.GetBody(RequestKind.VALIDATE_USER);
		this.SvPhotonConnection = photonConnection;
		this.SvPhotonConnection.AddMessageHandler(new string[] { ResourceStrings.DecodeString(-1506145214) }, this.OnCCUReceived);
		this.SvPhotonConnection.Send(m, new Action<Exception>(this.OnJoinRequestSendFailed));
	}

	private void OnCCUReceived(object sender, Message m)
	{
		Print.Log(ResourceStrings.DecodeString(-1506145217));
		// The connection is released on any reply, whatever its type.
		this.SvPhotonConnection = null;
		string type = m.Type;
		int num;
		if (type != null)
		{
			// Lazy lookup: the type sent by the one-argument ConnectPlayerIOSucceeded maps to 0,
			// the type sent by AttemptConnectToPlayerIOServer maps to 1, and a third type maps to
			// 2.
			if (Login.messageTypes == null)
			{
				Dictionary<string, int> dictionary = new Dictionary<string, int>(3);
				dictionary.Add(ResourceStrings.DecodeString(-1506145171), 0);
				dictionary.Add(ResourceStrings.DecodeString(-1506145214), 1);
				dictionary.Add(ResourceStrings.DecodeString(-1506145262), 2);
				Login.messageTypes = dictionary;
			}
			if (Login.messageTypes.TryGetValue(type, out num))
			{
				switch (num)
				{
				case 0:
				{
					// Field 0 true opens the second session. False shows field 1 as the server's
					// text in a dialog opened here directly, without going through Update.
					bool boolean = m.GetBoolean(0u);
					if (boolean)
					{
						this.AttemptConnectToPlayerIOServer();
					}
					else
					{
						string @string = m.GetString(1u);
						this.loadingScreen.gameObject.SetActive(false);
						GenericErrorData genericError = new GenericErrorData(ResourceStrings.DecodeString(-1506145265), @string, ResourceStrings.DecodeString(-1506112068), new Action(this.OnServerConversationFailed));
						this.errorDialog.Open(genericError);
						this.SvPhotonConnection = null;
					}
					break;
				}
				case 1:
				{
					Print.Log(ResourceStrings.DecodeString(-1506145032));
					// Field 0 of the join reply is passed to ObsoleteCubesGuard.
					ObsoleteCubesGuard.SetObsoleteWarningShown(m.GetBoolean(0u));
					// Reports the exception message if there is one, else errorBody. The shown
					// reason is errorBody, with a separator and the exception message appended
					// when an exception exists.
					Action<ServiceBehaviour> onStartupFailed = delegate(ServiceBehaviour behaviour)
					{
						this.ReportError(ResourceStrings.DecodeString(-1506144598), ResourceStrings.DecodeString(-1506145761) + ((behaviour.exceptionThrown != null) ? behaviour.exceptionThrown.Message : behaviour.errorBody));
						Debug.LogError(ResourceStrings.DecodeString(-1506145548));
						this.loadingScreen.gameObject.SetActive(false);
						this.loginFailureReason = behaviour.errorBody;
						if (behaviour.exceptionThrown != null)
						{
							Debug.LogError(behaviour.exceptionThrown.Message);
							Debug.LogError(behaviour.exceptionThrown.StackTrace);
							this.loginFailureReason = this.loginFailureReason + ResourceStrings.DecodeString(-1506145581) + behaviour.exceptionThrown.Message;
						}
					};
					// The maintenance callback is removed and the watchdog stopped before loading
					// starts, so neither reports against this login any more.
					RoomClient.GetInstance().Connect();
					MaintenanceNotifier.GetInstance().SetCallback(false, null);
					this.taskRoutine.Stop();
					StartupLoader.LoadStartup(onStartupFailed, false, this.loadingScreen);
					break;
				}
				case 2:
					// Field 0 is taken as the failure text.
					this.loginFailureReason = m.GetString(0u);
					this.ReportError(ResourceStrings.DecodeString(-1506144598), ResourceStrings.DecodeString(-1506145069) + this.loginFailureReason);
					break;
				}
				return;
			}
		}
		// A null or unknown type is logged and replaced by a generic reason.
		this.ReportError(ResourceStrings.DecodeString(-1506144598), ResourceStrings.DecodeString(-1506145080));
		this.loginFailureReason = ResourceStrings.DecodeString(-1506145124);
	}

	/// <summary>
	/// Handles both authentication and password-recovery errors, so taskRoutine may still be null
	/// here.
	/// </summary>
	private void OnLoginError(PlayerIOError error)
	{
		Telemetry.LogErrorWithStack(ResourceStrings.DecodeString(-1506144598), ResourceStrings.DecodeString(-1506144897) + error.Message);
		EventManager.Instance.PostEvent(AudioFabricEvent.Name(AudioFabricGameEvents.UIMenuClosed));
		if (this.taskRoutine != null)
		{
			this.taskRoutine.Stop();
		}
		this.loginFailureReason = error.Message;
	}

	/// <summary>
	/// Polls the shared reason every frame, so callbacks on any path only need to set a string. The
	/// dialog is built here once per reason, and both fields are reset afterwards.
	/// </summary>
	private void Update()
	{
		if (this.loginFailureReason != string.Empty)
		{
			this.loadingScreen.gameObject.SetActive(false);
			GenericErrorData genericError = new GenericErrorData((!(this.errorTextOverride == string.Empty)) ? this.errorTextOverride : StringTable.Instance.GetTitle(RequestKind.LOGIN_FAIL), (!(this.loginFailureReason == string.Empty)) ? this.loginFailureReason : StringTable.Instance.GetBody(RequestKind.LOGIN_FAIL), ResourceStrings.DecodeString(-1506112068), new Action(this.CloseDialog));
			this.errorDialog.Open(genericError);
			Debug.LogError(ResourceStrings.DecodeString(-1506144920) + this.loginFailureReason);
			this.errorTextOverride = string.Empty;
			this.loginFailureReason = string.Empty;
		}
	}

	private void CloseDialogForgotPassword()
	{
		this.errorDialog.Close();
	}

	/// <summary>
	/// Hides the loading screen without setting a reason, so no dialog follows.
	/// </summary>
	private void OnGameVersionFromServerNotReceived()
	{
		this.loadingScreen.gameObject.SetActive(false);
	}

	/// <summary>
	/// Reports the failure and sets the reason, so Update shows the anti-cheat message.
	/// </summary>
	private void OnEacFailure(string eacFailureReason)
	{
		string message = ResourceStrings.DecodeString(-1506144598);
		string text = ResourceStrings.DecodeString(-1506144947) + eacFailureReason;
		this.ReportError(message, text);
		this.SvPhotonConnection = null;
		this.loginFailureReason = text;
	}

	/// <summary>
	/// Builds the first-session request and passes it on; any exception during creation or send
	/// setup becomes a failure reason.
	/// </summary>
	private void ConnectPlayerIOSucceeded(RoomConnection2 photonConnection)
	{
		try
		{
			Print.Log(ResourceStrings.DecodeString(-1506144995));
			Message message = Message.Create(ResourceStrings.DecodeString(-1506145171), new object[0]);
			this.ConnectPlayerIOSucceeded(photonConnection, message);
		}
		catch (Exception ex)
		{
			this.ReportError(ResourceStrings.DecodeString(-1506144598), ResourceStrings.DecodeString(-1506144784) + ex.Message);
			this.SvPhotonConnection = null;
			this.loginFailureReason = ResourceStrings.DecodeString(-1506144815) + ex.Message;
		}
	}

	private void OnConnectPlayerIOFailed(Exception e, bool isCritical)
	{
		// Reports, releases the connection and sets the reason that Update shows;
		// OnJoinServerFailed does the same for the second session.
		this.ReportError(ResourceStrings.DecodeString(-1506144598), ResourceStrings.DecodeString(-1506144847) + e.Message);
		this.SvPhotonConnection = null;
		this.loginFailureReason = ResourceStrings.DecodeString(-1506144815) + e.Message;
	}

	private void OnJoinServerFailed(Exception e, bool isCritical)
	{
		this.ReportError(ResourceStrings.DecodeString(-1506144598), ResourceStrings.DecodeString(-1506144847) + e.Message);
		this.SvPhotonConnection = null;
		this.loginFailureReason = ResourceStrings.DecodeString(-1506144815) + e.Message;
	}

	private void OnJoinRequestSendFailed(Exception e)
	{
		this.SvPhotonConnection = null;
		// Same guard as the first session's send-failure handler: a pending reason or an open
		// dialog is not overwritten.
		if (string.IsNullOrEmpty(this.loginFailureReason) && !this.errorDialog.isOpen)
		{
			this.loginFailureReason = ResourceStrings.DecodeString(-1506145719) + e.Message;
			this.ReportError(ResourceStrings.DecodeString(-1506144598), ResourceStrings.DecodeString(-1506145719) + e.Message);
		}
	}

	private void OnServerConversationFailed()
	{
		this.errorDialog.Close();
	}

	private void CloseDialog()
	{
		this.errorDialog.Close();
	}
}
