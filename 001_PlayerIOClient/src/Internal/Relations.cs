/*
 * Answers friend and block queries from arrays that Refreshed fills, and Yahoo calls Refreshed on
 * each social refresh. Friend and block dialogs are opened through Yahoo.ShowDialog; these methods
 * ignore the dialog's result and only signal that it closed. The query members rely on Refreshed
 * having run, because before that the arrays and the list are null.
 */
using System.Linq;
using System.Collections.Generic;
using System;

namespace PlayerIOClient.Internal
{
	partial class Relations : PlayerIOClient.YahooRelations
	{
		internal Channel Channel;
		private Yahoo yahoo;
		private string[] friends;
		private string[] blocked;
		private List<YahooProfile> friendProfiles;

		public override YahooProfile[] Friends
		{
			get
			{
				// ToArray gives a new array on each call, so callers cannot change the cached list
				// through it.
				return friendProfiles.ToArray();
			}
		}

		public override bool IsBlocked(string userId)
		{
			// Linear scan using ordinal string equality; a null userId matches only a null entry.
			foreach (string buid in blocked)
			{
				if (buid == userId)
				{
					return true;
				}
			}
			return false;
		}

		public override bool IsFriend(string userId)
		{
			foreach (string fuid in friends)
			{
				if (fuid == userId)
				{
					return true;
				}
			}
			return false;
		}

		public override void ShowBlockedUsersManager(Callback closedCallback)
		{
			Yahoo.ShowDialog("blockedusersmanager", new Dictionary<string, string>(), Channel,
				result =>
				{
					if (closedCallback != null)
					{
						closedCallback();
					}
				});
		}

		public override void ShowFriendsManager(Callback closedCallback)
		{
			Yahoo.ShowDialog("friendsmanager", new Dictionary<string, string>(), Channel,
				result =>
				{
					if (closedCallback != null)
					{
						closedCallback();
					}
				});
		}

		public override void ShowRequestBlockUserDialog(string userId, Callback closedCallback)
		{
			// The user id is passed to the dialog under the key uid.
			Yahoo.ShowDialog("requestblockuser", new Dictionary<string, string>{{"uid",userId}}, Channel,
				result =>
				{
					if (closedCallback != null)
					{
						closedCallback();
					}
				});
		}

		public override void ShowRequestFriendshipDialog(string userId, Callback closedCallback)
		{
			Yahoo.ShowDialog("requestfriendship", new Dictionary<string, string> { { "uid", userId } }, Channel,
				result =>
				{
					if (closedCallback != null)
					{
						closedCallback();
					}
				});
		}
		public Relations(Channel channel, Yahoo yahoo)
		{
			this.Channel = channel;
			this.yahoo = yahoo;
		}

		internal void Refreshed(Channel.socialContent content)
		{
			friends = content.friends;
			blocked = content.blocked;
			// Each raw friend profile is wrapped in a new YahooProfile.
			friendProfiles = new List<YahooProfile>(Array.ConvertAll(content.friendprofiles, fp => new YahooProfile(fp)));
		}

	}
}
