/*
 * Exposes Player Insight data for a connection by holding the latest InsightState from the
 * Channel. Refresh and SetSegments replace that state with the one the server returns before
 * calling the success callback, so PlayersOnline and GetSegment reflect the last completed call.
 * The tracking methods pass straight through to the channel without touching state.
 */
using System.Collections.Generic;

namespace PlayerIOClient.Internal
{
	class PlayerInsight : PlayerIOClient.PlayerInsight
	{
		internal Channel Channel;

		private Channel.InsightState state;

		internal static List<string> GetSegments(string[] playerInsightSegments) {
			// Copies the array into a new list; a null array stays null rather than becoming an
			// empty list.
			return playerInsightSegments == null ? null : new List<string>(playerInsightSegments);
		}

		public PlayerInsight(Channel channel, Channel.InsightState state)
		{
			Channel = channel;
			this.state = state;
		}

		public override int PlayersOnline
		{
			get
			{
				// A value of -1 marks that this connection may not read the count, so the getter
				// throws AccessDenied instead of returning it.
				if (state.playersOnline == -1)
				{
					throw new PlayerIOError(ErrorCode.AccessDenied, "The current connection does not have the rights required to read the playersonline variable.");
				}
				return state.playersOnline;
			}
		}

		public override string GetSegment(string segmentGroup)
		{
			if (state.segments != null)
			{
				foreach (Channel.Segment segment in state.segments)
				{
					// Returns the name of the first segment whose group matches. It returns null
					// when segments is null or no group matches.
					if (segment.group == segmentGroup)
					{
						return segment.name;
					}
				}
			}
			return null;
		}

		public override void Refresh(Callback successCallback, Callback<PlayerIOError> errorCallback)
		{
			Channel.PlayerInsightRefresh(
				state =>
				{
					this.state = state;
					if (successCallback != null)
					{
						successCallback();
					}
				}, errorCallback);
		}

		public override void SetSegments(string[] playerInsightSegments, Callback successCallback, Callback<PlayerIOError> errorCallback)
		{
			Channel.PlayerInsightSetSegments(GetSegments(playerInsightSegments),
				state =>
				{
					this.state = state;
					if (successCallback != null)
					{
						successCallback();
					}
				}, errorCallback);
		}
		
		public override void TrackInvitedBy(string invitingUserId, string invitationChannel, Callback successCallback, Callback<PlayerIOError> errorCallback)
		{
			Channel.PlayerInsightTrackInvitedBy(invitingUserId, invitationChannel, successCallback, errorCallback);
		}

		public override void TrackEvent(string eventType, int value, Callback successCallback, Callback<PlayerIOError> errorCallback)
		{
			// The single event is wrapped in a one-element list for the batch call.
			Channel.PlayerInsightTrackEvents(
					new List<Channel.InsightEvent>{ 
						new Channel.InsightEvent{ type = eventType, value = value }
					}, successCallback, errorCallback);
		}

		public override void TrackExternalPayment(string currency, int amount, Callback successCallback, Callback<PlayerIOError> errorCallback)
		{
			Channel.PlayerInsightTrackExternalPayment(currency, amount, successCallback, errorCallback);
		}
	}
}
