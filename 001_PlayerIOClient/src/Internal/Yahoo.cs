/*
 * Builds the profiles, relations and payments objects on one shared Channel and refreshes the
 * first two together. Refresh fetches social content and hands it to both of them before calling
 * the success callback. ShowDialog opens a web dialog with the channel's token and forwards the
 * result dictionary only when a callback is given.
 */
using System.Collections.Generic;

namespace PlayerIOClient.Internal
{
	class Yahoo : PlayerIOClient.Yahoo
	{
		internal Channel Channel;
		private YahooProfiles profiles;
		private Relations relations;
		private Payments payments;

		public override YahooProfiles Profiles
		{
			get { return profiles; }
		}

		public override YahooRelations Relations
		{
			get { return relations; }
		}

		public override YahooPayments Payments
		{
			get { return payments; }
		}

		public Yahoo(Channel channel)
		{
			Channel = channel;
			profiles = new YahooProfiles(Channel, this);
			relations = new Relations(Channel, this);
			payments = new Payments(Channel, this);
		}

		public override void Refresh(Callback successCallback, Callback<PlayerIOError> errorCallback)
		{
			Channel.SocialRefresh(
				content =>
				{
					refreshed(content);
					if (successCallback != null)
					{
						successCallback();
					}
				},
				errorCallback);
		}

		private void refreshed(Channel.socialContent content)
		{
			// The profile entry is wrapped in a new YahooProfile, while relations receives the
			// whole content for its friends and blocked users.
			profiles.Refreshed(new YahooProfile(content.profile));
			relations.Refreshed(content);
		}

		internal static void ShowDialog(string dialog, Dictionary<string, string> arguments, Channel channel, Callback<Dictionary<string, string>> callback)
		{
			WebDialog.ShowDialog(dialog, arguments, channel.token, result =>
			{
				if (callback != null)
				{
					callback (result);
				}
			});
		}
	}
}
