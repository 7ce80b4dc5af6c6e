/*
 * After framework initialization, this registers every name in FriendInviteService.FriendNames
 * with the chat controller, passing its mapped value and false.
 */
using Svelto.Context;

sealed class SettingsLoader : Framework.ES.IComponent, IWaitForFrameworkInitialization
{
    [Svelto.IoC.Inject]
    ChatController chatController { get; set; }

    public void OnFrameworkInitialized()
    {
        foreach(var friendName in FriendInviteService.FriendNames.Keys)
        {
            chatController.AddFriend(friendName, FriendInviteService.FriendNames[friendName], false);
        }
    }
}
