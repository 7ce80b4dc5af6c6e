using System;
namespace PlayerIOClient
{
	/// <summary>
	/// Represents the base of a class that is used to access information about friends and manage related dialogs.
	/// </summary>
    [Serializable]
	public abstract class YahooRelations
	{
        /// <summary>
        /// Gets the friends of the current player.
        /// </summary>
        /// <value>The friends.</value>
        public abstract YahooProfile[] Friends { get; }

        /// <summary>
        /// Checks if the specified user is friends with the current player.
        /// </summary>
        /// <returns><c>true</c>if the specified user is a friend, otherwise <c>false</c>.</returns>
        /// <param name="userId">The user id of the potential friend.</param>
        public abstract bool IsFriend(string userId);

        /// <summary>
        /// Checks if the specified user is blocked.
        /// </summary>
        /// <returns><c>true</c> if the specified user is blocked, otherwise <c>false</c>.</returns>
        /// <param name="userId">The user id of the potential blocked user.</param>
        public abstract bool IsBlocked(string userId);

        /// <summary>
        /// Displays the request friendship dialog.
        /// </summary>
        /// <param name="userId">The user id of the player to friend.</param>
		/// <param name="closedCallback">Called if the dialog has been closed.</param>
        public abstract void ShowRequestFriendshipDialog(string userId, Callback closedCallback);

        /// <summary>
        /// Displays the request block user dialog.
        /// </summary>
        /// <param name="userId">The user id of the player to block.</param>
		/// <param name="closedCallback">Called if the dialog has been closed.</param>
        public abstract void ShowRequestBlockUserDialog(string userId, Callback closedCallback);

        /// <summary>
        /// Displays the friends manager dialog.
        /// </summary>
		/// <param name="closedCallback">Called if the dialog has been closed.</param>
        public abstract void ShowFriendsManager(Callback closedCallback);

        /// <summary>
        /// Displays the blocked users manager dialog.
        /// </summary>
		/// <param name="closedCallback">Called if the dialog has been closed.</param>
        public abstract void ShowBlockedUsersManager(Callback closedCallback);
	}
}
