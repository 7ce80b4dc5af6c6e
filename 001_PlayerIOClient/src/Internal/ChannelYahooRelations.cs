/*
 * Keeps a cached Yahoo friend list and blocked-user set for one API channel, and opens Yahoo
 * dialogs through that channel. Refreshed replaces the cache from a response and builds
 * string-keyed lookups, so IsFriend and IsBlocked are dictionary checks. Until Refreshed has run,
 * the Friends, IsFriend and IsBlocked accessors throw YahooNotLoaded. The dialog methods pass
 * this.Channel to identifier87.ShowDialog. Those whose dialogs may change the relations call
 * Refresh on the stored identifier87 before invoking the caller's callback.
 */
using System.Collections.Generic;

namespace PlayerIOClient.Internal
{
	internal class ChannelYahooRelations : YahooRelations
	{
		internal ApiChannelBase Channel;
		private identifier87 yahoo;

		public ChannelYahooRelations(ApiChannelBase channel, identifier87 yahoo)
		{
			this.Channel = channel;
			this.yahoo = yahoo;
		}

		internal void Refreshed(ApiChannelBase.identifier748 content)
		{
			// A null identifier750 gives an empty array, not null, so a refresh with no friends
			// still counts as loaded.
			this.friends = ListConverter.ConvertToArray(content.identifier750, (ApiChannelBase.identifier752 f) => new identifier912(f));
			Dictionary<string, bool> dictionary = new Dictionary<string, bool>();
			foreach (YahooProfile yahooProfile in this.friends)
			{
				// Dictionary.Add throws on a duplicate key, so each friend UserId in the response
				// must be distinct.
				dictionary.Add(yahooProfile.UserId, true);
			}
			this.friendLookup = dictionary;
			Dictionary<string, bool> dictionary2 = new Dictionary<string, bool>();
			// A missing blocked list leaves an empty set, so IsBlocked then returns false instead
			// of throwing.
			if (content.identifier751 != null)
			{
				foreach (string key in content.identifier751)
				{
					dictionary2.Add(key, true);
				}
			}
			this.blockedLookup = dictionary2;
		}

		public override YahooProfile[] Friends
		{
			get
			{
				if (this.friends == null)
				{
					throw new PlayerIOError(ErrorCode.YahooNotLoaded, "Cannot access friends before Yahoo has loaded. Please call client.Yahoo.Refresh() first.");
				}
				return this.friends;
			}
		}

		public override bool IsFriend(string userId)
		{
			if (this.friendLookup == null)
			{
				throw new PlayerIOError(ErrorCode.YahooNotLoaded, "Cannot access friends before Yahoo has loaded. Please call client.Yahoo.Refresh() first.");
			}
			return this.friendLookup.ContainsKey(userId);
		}

		public override bool IsBlocked(string userId)
		{
			if (this.blockedLookup == null)
			{
				throw new PlayerIOError(ErrorCode.YahooNotLoaded, "Cannot access blocked users before Yahoo has loaded. Please call client.Yahoo.Refresh() first.");
			}
			return this.blockedLookup.ContainsKey(userId);
		}

		public override void ShowRequestFriendshipDialog(string userId, Callback closedCallback)
		{
			identifier87.ShowDialog("requestfriendship", new Dictionary<string, string>
			{
				{
					"userId",
					userId
				}
			}, this.Channel, delegate(Dictionary<string, string> param0)
			{
				// closedCallback is optional; the dialog result is ignored here and no refresh is
				// done.
				if (closedCallback != null)
				{
					closedCallback();
				}
			});
		}

		public override void ShowRequestBlockUserDialog(string userId, Callback closedCallback)
		{
			identifier87.ShowDialog("requestblockuser", new Dictionary<string, string>
			{
				{
					"userId",
					userId
				}
			}, this.Channel, delegate(Dictionary<string, string> param0)
			{
				// Blocking always triggers a refresh, and the callback runs whether that refresh
				// succeeds or fails.
				this.yahoo.Refresh(delegate()
				{
					if (closedCallback != null)
					{
						closedCallback();
					}
				}, delegate(PlayerIOError error)
				{
					if (closedCallback != null)
					{
						closedCallback();
					}
				});
			});
		}

		public override void ShowFriendsManager(Callback closedCallback)
		{
			identifier87.ShowDialog("friendsmanager", new Dictionary<string, string>(), this.Channel, delegate(Dictionary<string, string> result)
			{
				// Refresh only when the dialog result reports an update; either way closedCallback
				// runs after any refresh has finished.
				if (result.ContainsKey("updated"))
				{
					this.yahoo.Refresh(delegate()
					{
						if (closedCallback != null)
						{
							closedCallback();
						}
					}, delegate(PlayerIOError param0)
					{
						if (closedCallback != null)
						{
							closedCallback();
						}
					});
					return;
				}
				if (closedCallback != null)
				{
					closedCallback();
				}
			});
		}

		public override void ShowBlockedUsersManager(Callback closedCallback)
		{
			identifier87.ShowDialog("blockedusersmanager", new Dictionary<string, string>(), this.Channel, delegate(Dictionary<string, string> result)
			{
				// Same flow as the friends manager: refresh only on an "updated" result, then
				// invoke the callback.
				if (result.ContainsKey("updated"))
				{
					this.yahoo.Refresh(delegate()
					{
						if (closedCallback != null)
						{
							closedCallback();
						}
					}, delegate(PlayerIOError param0)
					{
						if (closedCallback != null)
						{
							closedCallback();
						}
					});
					return;
				}
				if (closedCallback != null)
				{
					closedCallback();
				}
			});
		}

		private YahooProfile[] friends;

		private Dictionary<string, bool> friendLookup;

		private Dictionary<string, bool> blockedLookup;
	}
}
