/*
 * View for the platoon panel. After injection it registers with the PlatoonCoordinator and hides
 * itself. The coordinator then pushes the role, the player list and errors into it. Button
 * messages and row button clicks call back into the coordinator to join, leave or add a player, or
 * they open chat. Error kinds become text through a fixed table built in the constructor.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Svelto.Communication.SignalChain;
using Svelto.IoC;
using Svelto.Tasks;
using UnityEngine;

public sealed class PlatoonLayout : MonoBehaviour, InjectableBehaviour, IChainListener
{
	public PlatoonLayout()
	{
		// Every PlatoonErrorKind passed to ShowSearchError or ShowErrorDialog must be a key here,
		// or the lookup throws KeyNotFoundException.
		Dictionary<PlatoonCoordinator.PlatoonErrorKind, string> dictionary = new Dictionary<PlatoonCoordinator.PlatoonErrorKind, string>();
		dictionary.Add(PlatoonCoordinator.PlatoonErrorKind.Offline, ResourceStrings.DecodeString(-1506138278));
		dictionary.Add(PlatoonCoordinator.PlatoonErrorKind.NotFound, ResourceStrings.DecodeString(-1506138317));
		dictionary.Add(PlatoonCoordinator.PlatoonErrorKind.AlreadyFull, ResourceStrings.DecodeString(-1506138338));
		dictionary.Add(PlatoonCoordinator.PlatoonErrorKind.AttendingEvent, ResourceStrings.DecodeString(-1506138125));
		dictionary.Add(PlatoonCoordinator.PlatoonErrorKind.Blocked, ResourceStrings.DecodeString(-1506138135));
		dictionary.Add(PlatoonCoordinator.PlatoonErrorKind.WrongGameVersion, ResourceStrings.DecodeString(-1506138174));
		this._platoonErrorDict = dictionary;
	}

	[Inject]
	internal PlatoonCoordinator Platoons { private get; set; }

	[Inject]
	internal GuiScreenManager Input { private get; set; }

	[Inject]
	internal ConfirmationDialog Friends { private get; set; }

	[Inject]
	internal ChatController Chat { private get; set; }

	[Inject]
	internal ErrorDialogService Errors { private get; set; }

	private void Start()
	{
		UIEventListener component = this._platoonOwnerSearchEdit.GetComponent<UIEventListener>();
		component.onSelect = new UIEventListener.BoolDelegate(this.OnOwnerInputSelected);
	}

	public void OnDependenciesInjected()
	{
		this.Platoons.SetLayout(this);
		// The panel starts hidden; showing it later runs OnEnable, which asks the coordinator to
		// refresh.
		base.gameObject.SetActive(false);
	}

	private void OnDestroy()
	{
		if (this._platoonOwnerSearchEdit != null)
		{
			UIEventListener component = this._platoonOwnerSearchEdit.GetComponent<UIEventListener>();
			if (component != null)
			{
				component.onSelect -= this.OnOwnerInputSelected;
			}
		}
		if (this.Platoons != null)
		{
			this.Platoons.ClearLayout();
		}
	}

	private void OnEnable()
	{
		if (this.Platoons != null)
		{
			// Platoons is null until injection, so an enable before then skips the refresh.
			this.Platoons.RefreshState();
		}
	}

	private void OnDisable()
	{
		if (this.Platoons != null)
		{
			this.Platoons.ClearBlocker();
		}
	}

	public void Listen<T>(T message)
	{
		if (message is ButtonType)
		{
			ButtonType buttonType = (ButtonType)Convert.ToInt32(message);
			// InviteUser runs the join by the typed owner name, and LeavePlatoon leaves; every
			// other button is ignored.
			switch (buttonType)
			{
			case ButtonType.InviteUser:
				this.OnJoinClick();
				return;
			default:
				if (buttonType != ButtonType.LeavePlatoon)
				{
					return;
				}
				this.OnLeaveClick();
				return;
			}
		}
	}

	internal void OnPanelShown()
	{
	}

	internal void OnPanelHidden()
	{
	}

	internal void SetPlatoonTitle(string title)
	{
		this._platoonTitle.text = ResourceStrings.DecodeString(-1506138202);
	}

	internal void ApplyRole(PlatoonLayout.PlatoonRole platoonStatus)
	{
		this._currentStatus = platoonStatus;
		// Owner and member panels exclude each other, and Solo shows neither; any earlier search
		// error flash is hidden.
		this._platoonOwnerPanel.gameObject.SetActive(platoonStatus == PlatoonLayout.PlatoonRole.Owner);
		this._platoonMemberPanel.gameObject.SetActive(platoonStatus == PlatoonLayout.PlatoonRole.Member);
		this._platoonOwnerSearchNotFoundPanel.gameObject.SetActive(false);
	}

	internal void RefreshPlayerList(string myUserId, string ownerId, HashSet<string> playerIds, HashSet<string> pendingPlayerIds)
	{
		// Rows are added in order, and PlatoonPlayerList places each row by its index: the owner
		// as Leader, then the local user if not the owner, then other players as Accepted, then
		// pending ones. Example: me = owner A, players {A, C} and pending {D} give the rows A
		// Leader, C Accepted, D Pending.
		this._platoonPlayerList.ClearPlayerList();
		if (!string.IsNullOrEmpty(ownerId))
		{
			this._platoonPlayerList.AddPlayer(PlatoonCoordinator.StripPrefix(ownerId), Platoon.Status.Leader, this.buildButtonPropertyMap(ownerId), new Action<string, string>(this.onPlatoonButtonClicked));
		}
		if (myUserId != ownerId)
		{
			// A local user who is not the owner shows as Solo when playerIds is empty and as
			// Member otherwise.
			Platoon.Status status = (playerIds.Count <= 0) ? Platoon.Status.Solo : Platoon.Status.Member;
			this._platoonPlayerList.AddPlayer(PlatoonCoordinator.StripPrefix(myUserId), status, this.buildButtonPropertyMap(myUserId), new Action<string, string>(this.onPlatoonButtonClicked));
		}
		foreach (string text in playerIds)
		{
			if (text != ownerId && text != myUserId)
			{
				this._platoonPlayerList.AddPlayer(PlatoonCoordinator.StripPrefix(text), Platoon.Status.Accepted, this.buildButtonPropertyMap(text), new Action<string, string>(this.onPlatoonButtonClicked));
			}
		}
		foreach (string text2 in pendingPlayerIds)
		{
			this._platoonPlayerList.AddPlayer(PlatoonCoordinator.StripPrefix(text2), Platoon.Status.Pending, this.buildButtonPropertyMap(text2), new Action<string, string>(this.onPlatoonButtonClicked));
		}
	}

	internal void CheckFriendStatus(string userId, Action<bool> callback)
	{
		this.Friends.Show(userId, callback);
	}

	internal void ShowSearchError(PlatoonCoordinator.PlatoonErrorKind joinResult)
	{
		string popupText = this._platoonErrorDict[joinResult];
		this._platoonOwnerSearchNotFoundPanel.Flash(popupText);
	}

	internal void ShowErrorDialog(PlatoonCoordinator.PlatoonErrorKind joinResult)
	{
		string popupText = this._platoonErrorDict[joinResult];
		this.Errors.addPopup(new GenericErrorData(ResourceStrings.DecodeString(-1506138223), popupText, ResourceStrings.DecodeString(-1506105331), delegate()
		{
		}));
	}

	internal void ShowPlatoonPanel()
	{
		SignalChain signalChain = new SignalChain(base.transform);
		// Sends ShowAPanel through the signal chain starting at this transform, then turns the
		// platoon toggle on.
		signalChain.Send<ButtonType>(ButtonType.ShowAPanel);
		this.platoonButton.value = true;
	}

	private void OnJoinClick()
	{
		string value = this._platoonOwnerSearchEdit.value;
		// An empty name sends no join request.
		if (value.Length == 0)
		{
			return;
		}
		this.Platoons.RequestJoin(value);
	}

	private void OnLeaveClick()
	{
		this.Platoons.LeaveRoom();
	}

	private void onPlatoonButtonClicked(string userId, string property)
	{
		// property is a key from buildButtonPropertyMap. The chat key opens chat with the user,
		// and the other key asks the coordinator to add the user by name; null or unknown keys do
		// nothing.
		string text = property;
		if (text != null)
		{
			if (text == ResourceStrings.DecodeString(-1506138227))
			{
				TaskRunner.Instance.Run(this.PlatoonChatRoutine(userId));
			}
			else if (text == ResourceStrings.DecodeString(-1506139021))
			{
				this.Platoons.AddPlayerByName(userId);
			}
		}
	}

	private IEnumerator PlatoonChatRoutine(string userId)
	{
		// Waits one frame, then switches to the chat screen and opens the conversation, so the
		// switch happens outside the click call that started it.
		yield return null;
		this.Input.ToggleScreen(GuiScreens.Chat, GuiInputType.Show);
		this.Chat.OpenChatWith(userId);
	}

	private void OnOwnerInputSelected(GameObject sender, bool selected)
	{
		// While the search field has focus, the shortcut mode allows no keyboard input; losing
		// focus switches to OnlyGUINoSwitching.
		if (selected)
		{
			this.Input.SetShortCutMode(ShortCutMode.NoKeyboardInputAllowed);
		}
		else
		{
			this.Input.SetShortCutMode(ShortCutMode.OnlyGUINoSwitching);
		}
	}

	private Dictionary<string, string> buildButtonPropertyMap(string userId)
	{
		Dictionary<string, string> dictionary = new Dictionary<string, string>();
		// The local player's own row gets no buttons. Other rows get a chat entry, plus an add
		// entry only when _currentStatus is Owner, so ApplyRole must run before RefreshPlayerList
		// for the buttons to match the role.
		if (!PlatoonCoordinator.IsLocalPlayer(userId))
		{
			if (this._currentStatus == PlatoonLayout.PlatoonRole.Owner)
			{
				dictionary.Add(ResourceStrings.DecodeString(-1506139021), ResourceStrings.DecodeString(-1506139016));
			}
			dictionary.Add(ResourceStrings.DecodeString(-1506138227), ResourceStrings.DecodeString(-1506139042));
		}
		return dictionary;
	}

	public UILabel _platoonTitle;

	public UIPanel _platoonOwnerPanel;

	public UIInput _platoonOwnerSearchEdit;

	public UIButton _platoonOwnerSearchButton;

	public PanelFlasher _platoonOwnerSearchNotFoundPanel;

	public UIPanel _platoonMemberPanel;

	public UIButton _platoonMemberLeaveButton;

	public PlatoonPlayerList _platoonPlayerList;

	public UIToggle platoonButton;

	private Dictionary<PlatoonCoordinator.PlatoonErrorKind, string> _platoonErrorDict;

	private PlatoonLayout.PlatoonRole _currentStatus;

	internal enum PlatoonRole
	{
		Solo,
		Owner,
		Member
	}
}
