/*
 * Drives the friends panel: it binds itself to the injected invite service, which pushes friend
 * lists, error codes and popups back through the internal callback handlers. Each friend row gets
 * action buttons chosen from its invite state. The row callback routes the pressed action key to
 * accept, decline, cancel, profile or squad-invite calls. Actions that close the panel or switch
 * screens only set a flag, and Update runs that work one frame later through the task runner. A
 * search press arrives as a ButtonType message through the signal chain.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Svelto.Communication.SignalChain;
using Svelto.IoC;
using UnityEngine;

public sealed class FriendLayout : MonoBehaviour, InjectableBehaviour, IChainListener
{
    public UIInput _friendSearchEdit;
    public UIButton _platoonOwnerSearchButton;
    public PanelFlasher _friendNotFoundPanel;
    public FriendPlayerList _friendPlayerList;
    public UIToggle friendButton;

    /// <summary>
    /// Set by row callbacks and cleared by the deferred action in Update, so the panel hide or
    /// screen switch happens outside the list callback, a frame later.
    /// </summary>
    bool _startSearch;
    bool _showPlayerProfile;

    FriendInviteService _friendInviteService;
    PlatoonCoordinator _platoonCoordinator;
    GuiScreenManager _guiScreenManager;
    ErrorPopupPresenter _errorPopupPresenter;
    ChatController _chatController;
    ErrorDialogService _errorDialogService;

    #region Injectables
    [Inject]
    internal FriendInviteService FriendsController { private get { return _friendInviteService; } set { _friendInviteService = value; } }

    [Inject]
    internal PlatoonCoordinator FriendDataService { private get { return _platoonCoordinator; } set { _platoonCoordinator = value; } }

    [Inject]
    internal GuiScreenManager GuiScreenController { private get { return _guiScreenManager; } set { _guiScreenManager = value; } }

    [Inject]
    internal ErrorPopupPresenter PlatoonApi { private get { return _errorPopupPresenter; } set { _errorPopupPresenter = value; } }

    [Inject]
    internal ChatController InviteService { private get { return _chatController; } set { _chatController = value; } }

    [Inject]
    internal ErrorDialogService ErrorDialogService { private get { return _errorDialogService; } set { _errorDialogService = value; } }
    #endregion Injectables

    /// <summary>
    /// Runs after injection, so the injected services are usable here; the select handler switches
    /// shortcut mode while the search field has focus.
    /// </summary>
    public void OnDependenciesInjected()
    {
        FriendsController.BindLayout(this);

        UIEventListener l = _friendSearchEdit.GetComponent<UIEventListener>();
        // Assigned with = rather than +=, which replaces any select handler already on the
        // listener.
        l.onSelect = CallbackUIInputSelectHandler;
    }

    /// <summary>
    /// Both null checks cover teardown when the search field or the injected service is absent.
    /// </summary>
    void OnDestroy()
    {
        if (_friendSearchEdit != null)
        {
            UIEventListener l = _friendSearchEdit.GetComponent<UIEventListener>();
            if (l != null)
            {
                l.onSelect -= CallbackUIInputSelectHandler;
            }
        }
        if (FriendsController != null)
        {
            FriendsController.UnbindLayout();
        }
    }

    #region Callback Handlers
    /// <summary>
    /// Rebuilds the list from scratch on each call: it hides the not-found panel, clears the rows,
    /// sorts, adds one row per entry and calls Finalise once after all rows.
    /// </summary>
    internal void PopulateFriendList(FriendListData args)
    {
        _friendNotFoundPanel.gameObject.SetActive(false);

        _friendPlayerList.Clear();

        SortResultsList(ref args);

        foreach (var result in args.ResultsList)
        {
            // The callback receives the row's operation value and the pressed key, and the keys
            // must match the strings GetActions adds. 'See Profile' submits a friend request and
            // sets the flag that opens the chat screen next frame; 'Delete' and 'Remove Invite'
            // both cancel.
            _friendPlayerList.AddFriend(PlatoonCoordinator.StripPrefix(result.fName()), result.fPresent(), result.fInvite(), GetActions(result), (operation, actionKey) =>
            {
                switch (actionKey)
                {
                    case "See Profile":
                        _showPlayerProfile = true;
                        FriendsController.SubmitFriendRequest(operation);
                        break;
                    case "Invite":
                        InvitePlayerToPlatoonIfAvailable(operation);
                        break;
                    case "Decline":
                        FriendsController.DeclineInvite(operation);
                        break;
                    case "Delete":
                    case "Remove Invite":
                        FriendsController.CancelInvite(operation);
                        break;
                    case "Add":
                        FriendsController.AcceptInvite(operation);
                        break;
                }
            });
        }

        _friendPlayerList.Finalise();
    }

    /// <summary>
    /// Rows with the same invite state sort present first, then by name. Across states,
    /// InvitePending comes first, then present Accepted, then UnknownError; other state pairs
    /// compare equal. Example: pending 'b' comes before present accepted 'a', which comes before
    /// absent accepted 'c'.
    /// </summary>
    void SortResultsList(ref FriendListData results)
    {
        results.ResultsList.Sort((result1, result2) =>
        {
            if (result1.fInvite() == result2.fInvite())
            {
                if (result1.fPresent() == result2.fPresent())
                {
                    return result1.fName().CompareTo(result2.fName());
                }
                if (result1.fPresent())
                {
                    return -1;
                }
                if (result2.fPresent())
                {
                    return 1;
                }
                return 0;
            }
            if (result1.fInvite() == PresenceState.InvitePending)
            {
                return -1;
            }
            if (result2.fInvite() == PresenceState.InvitePending)
            {
                return 1;
            }
            if (result1.fInvite() == PresenceState.Accepted && result1.fPresent())
            {
                return -1;
            }
            if (result2.fInvite() == PresenceState.Accepted && result2.fPresent())
            {
                return 1;
            }
            if (result1.fInvite() == PresenceState.UnknownError)
            {
                return -1;
            }
            if (result2.fInvite() == PresenceState.UnknownError)
            {
                return 1;
            }
            return 0;
        });
    }

    /// <summary>
    /// Shows the popup for the result code and passes the user's answer back through the supplied
    /// callback.
    /// </summary>
    internal void RequestPlatoonOwner(int result, Action<bool> confirmFriendWithoutMutualFriend)
    {
        PlatoonApi.Show(result, confirmFriendWithoutMutualFriend);
    }

    /// <summary>
    /// Name and limit errors flash inline with param1 as the text; every other code opens a modal
    /// dialog whose OK handler does nothing.
    /// </summary>
    internal void HandleErrorCode(ErrorCode error, string param1)
    {
        if (error == ErrorCode.NonUniqueName || error == ErrorCode.NameNotFound || error == ErrorCode.SelfAdd || error == ErrorCode.FriendsLimit)
        {
            FlashNotFound(param1);
        }
        else
        {
            ShowGenericError(param1);
        }
    }
    #endregion Callback Handlers

    #region Message Processing
    /// <summary>
    /// Convert.ToInt32 turns the generic message into the enum value; only InviteUser is acted on,
    /// and non-ButtonType messages are ignored.
    /// </summary>
    public void Listen<T>(T message)
    {
        if (message is ButtonType)
        {
            ButtonType type = (ButtonType)Convert.ToInt32(message);
            switch (type)
            {
                case ButtonType.InviteUser:
                    print("Button pressed!");
                    SearchButtonPressedHandler();
                    break;
            }
        }
    }
    #endregion Message Processing

    #region Private Methods
    internal void FlashNotFound(string text)
    {
        _friendNotFoundPanel.Flash(text);
    }

    internal void ShowGenericError(string text)
    {
        ErrorDialogService provider = ErrorDialogService;
        provider.ShowDialog(new GenericErrorData("Friends", text, "OK", delegate
        {
        }));
    }

    /// <summary>
    /// Sends the hide signal through the transform's signal chain and unticks the toggle so the
    /// button state matches the panel.
    /// </summary>
    internal void HideFriendPanel()
    {
        var signalChain = new SignalChain(this.transform);
        signalChain.Send(ButtonType.HideAPanel);
        friendButton.value = false;
    }

    internal void ShowFriendPanel()
    {
        var signalChain = new SignalChain(this.transform);
        signalChain.Send(ButtonType.ShowAPanel);
        friendButton.value = true;
    }

    /// <summary>
    /// An empty search field sends nothing to the invite service.
    /// </summary>
    void SearchButtonPressedHandler()
    {
        string value = _friendSearchEdit.value;
        if (value.Length != 0)
        {
            Print.Log("Search button pressed");
            FriendsController.InviteFriend(value);
        }
    }

    /// <summary>
    /// Requests the join and sets the flag, so Update later hides the panel and sends invitations.
    /// </summary>
    void InvitePlayerToPlatoonIfAvailable(string playerName)
    {
        if (playerName.Length != 0)
        {
            FriendDataService.RequestJoin(playerName);
            _startSearch = true;
        }
    }

    /// <summary>
    /// Each flag's work is deferred by one frame through RoutineHidePanel; the flag is cleared
    /// when the work is scheduled, so it runs once.
    /// </summary>
    void Update()
    {
        if (_startSearch)
        {
            _startSearch = false;
            TaskRunner.Instance.Run(RoutineHidePanel(delegate
            {
                HideFriendPanel();
                FriendDataService.GetLayout().SendInvitations();
            }));
        }

        if (_showPlayerProfile)
        {
            _showPlayerProfile = false;
            TaskRunner.Instance.Run(RoutineHidePanel(() => 
            {
                GuiScreenController.ToggleScreen(GuiScreens.Chat, GuiInputType.Show);
            }));
        }
    }

    /// <summary>
    /// Yields a single frame, then runs the action.
    /// </summary>
    IEnumerator RoutineHidePanel(Action a)
    {
        yield return null;
        a();
    }

    /// <summary>
    /// While the field has focus no keyboard shortcuts are allowed; losing focus restores GUI-only
    /// shortcuts without screen switching.
    /// </summary>
    void CallbackUIInputSelectHandler(GameObject go, bool isSelected)
    {
        if (isSelected)
        {
            GuiScreenController.SetShortCutMode(ShortCutMode.NoKeyboardInputAllowed);
        }
        else
        {
            GuiScreenController.SetShortCutMode(ShortCutMode.OnlyGUINoSwitching);
        }
    }

    /// <summary>
    /// Maps each action key to its button sprite name, using the same strings the row callback
    /// switches on. Accepted friends always get Delete, plus Profile and Invite when present;
    /// InviteSent gets Remove Invite; other states such as UnknownError get no buttons.
    /// </summary>
    Dictionary<string, string> GetActions(FriendEntry result)
    {
        var actions = new Dictionary<string, string>();

        switch (result.fInvite())
        {
            case PresenceState.Accepted:
                if (result.fPresent())
                {
                    actions.Add("See Profile", "Fi_GlowButtonProfile");
                    actions.Add("Invite", "Fi_GlowButtonInvite");
                }
                actions.Add("Delete", "Fi_GlowButtonDelete");
                break;
            case PresenceState.InviteSent:
                actions.Add("Remove Invite", "Fi_GlowButtonRemove");
                break;
            case PresenceState.InvitePending:
                actions.Add("Add", "Fi_GlowButtonAdd");
                actions.Add("Decline", "Fi_GlowButtonDelete");
                break;
        }

        return actions;
    }
    #endregion Private Methods
}
