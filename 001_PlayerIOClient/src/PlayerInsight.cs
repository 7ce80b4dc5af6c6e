using System;
namespace PlayerIOClient
{
    /// <summary>
    /// Represents an instance of Player Insight for a specific connection to a PlayerIO Game.
    /// </summary>
    [Serializable]
    public abstract class PlayerInsight
    {
		/// <summary>
		/// Gets the number of players currently online on the current connection.
		/// </summary>
		/// <value>The amount of players online.</value>
        public abstract int PlayersOnline { get; }

        /// <summary>
        /// Sets the status of the current user to loggedIn in all of the groups in the supplied list.
        /// </summary>
		/// <param name="segments">A string array of segment names.</param>
        /// <param name="successCallback">Called when the server has successfully updated the player's Player Insight segments.</param>
        /// <param name="errorCallback">Called if an error occurs.</param>
        public abstract void SetSegments(string[] segments, Callback successCallback, Callback<PlayerIOError> errorCallback);

        /// <summary>
        /// Gets the name of the segment that the current player belongs to in the requested segmentGroup.
		/// </summary>
		/// <returns>The name of a segment or null if the player does not belong to the segment group.</returns>
		/// <param name="segmentGroup">The name of a segment group.</param>
		public abstract string GetSegment(string segmentGroup);
        
        /// <summary>
        /// Refreshes the current player's player insight state. 
        /// </summary>
        /// <param name="successCallback">Called when the server has successfully returned the player's Player Insight state.</param>
        /// <param name="errorCallback">Called if an error occurs.</param>
        public abstract void Refresh(Callback successCallback, Callback<PlayerIOError> errorCallback);
    	
        /// <summary>
        /// Track that another user invited the current player to this game.
        /// </summary>
        /// <param name="invitingUserId">The user id of the user that invites another player to the current game.</param>
		/// <param name="invitationChannel">The type of platform e.g facebook that the event originated from.</param>
        /// <param name="successCallback">Called when the server has successfully logged the event.</param>
        /// <param name="errorCallback">Called if an error occurs.</param>
        public abstract void TrackInvitedBy(string invitingUserId, string invitationChannel, Callback successCallback, Callback<PlayerIOError> errorCallback);

        /// <summary>
        /// Track an event and any related values.
        /// </summary>
        /// <param name="eventType">The type of event that should be tracked.</param>
        /// <param name="value">The value associated with the type of event. Values set here will be the total value of the event.</param>
        /// <param name="successCallback">Called when the server has successfully logged the event.</param>
        /// <param name="errorCallback">Called if an error occurs.</param>
        public abstract void TrackEvent(string eventType, int value, Callback successCallback, Callback<PlayerIOError> errorCallback);
        
        /// <summary>
        /// Track an external payment transaction.
        /// </summary>
        /// <param name="currency">Which currency the transaction took place in.</param>
        /// <param name="amount">The amount with two decimal points. For example, 9.95 USD is 995 in amount and at least 2 characters in the currency string.</param>
        /// <param name="successCallback">Called when the server has successfully logged the payment.</param>
        /// <param name="errorCallback">Called if an error occurs.</param>
        public abstract void TrackExternalPayment(string currency, int amount, Callback successCallback, Callback<PlayerIOError> errorCallback);

		/// <summary>
		/// Sets the status of the current user to loggedIn in all of the groups in the supplied list.
		/// </summary>
		/// <param name="segments">A string array of Statistics names to write.</param>
		/// <param name="successCallback">Called when the server has successfully updated the player's Player Insight segments.</param>
		public void SetSegments(string[] segments, Callback successCallback)
		{
			// Errors are not reported to the caller from this overload.
			SetSegments(segments, successCallback, null);
		}
		
		/// <summary>
		/// Refreshes the current player's player insight state. 
		/// </summary>
		/// <param name="successCallback">Called when the server has successfully returned the player's Player Insight state.</param>
		public void Refresh(Callback successCallback)
		{
			// Errors are not reported to the caller from this overload.
			Refresh(successCallback, null);
		}

		/// <summary>
		/// Track that another user invited the current player to this game.
		/// </summary>
		/// <param name="invitingUserId">The user id of the user that invites another player to the current game.</param>
		/// <param name="invitationChannel">The type of platform e.g facebook that the event originated from.</param>
		/// <param name="successCallback">Called when the server has successfully logged the event.</param>
		public void TrackInvitedBy(string invitingUserId, string invitationChannel, Callback successCallback)
		{
			// Errors are not reported to the caller from this overload.
			TrackInvitedBy(invitingUserId, invitationChannel, successCallback, null);
		}

		/// <summary>
		/// Track an event and any related values.
		/// </summary>
		/// <param name="eventType">The type of event that should be tracked.</param>
		/// <param name="value">The value associated with the event.</param>
		/// <param name="successCallback">Called when the server has successfully logged the event.</param>
		public void TrackEvent(string eventType, int value, Callback successCallback)
		{
			// Errors are not reported to the caller from this overload.
			TrackEvent(eventType, value, successCallback, null);
		}

		/// <summary>
		/// Track an external payment transaction.
		/// </summary>
		/// <param name="currency">Which currency the transaction took place in.</param>
		/// <param name="amount">The amount with two decimal points. For example, 9.95 USD.</param>
		/// <param name="successCallback">Called when the server has successfully logged the payment.</param>
		public void TrackExternalPayment(string currency, int amount, Callback successCallback)
		{
			// The amount is in hundredths, so 9.95 is passed as 995. Errors are not reported to
			// the caller.
			TrackExternalPayment(currency, amount, successCallback, null);
		}
	}
}
