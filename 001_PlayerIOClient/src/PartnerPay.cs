using System;
namespace PlayerIOClient
{
    /// <summary>
    /// Represents the base of a class that uses PartnerPay to trigger offers.
    /// </summary>
    [Serializable]
    public abstract class PartnerPay
    {
        /// <summary>
        /// Gets the partner identifier of the partner associated with the player currently.
        /// </summary>
        /// <value>The current partner identifier.</value>
        public abstract string CurrentPartner { get; }

        /// <summary>
        /// Triggers the specified offer key for the current player. Available for Public credentials and for
        /// connections to Development Servers (Security Key Server Authentication).
        /// Note that trigger is limited to once per user, connection, partner, campaign, and offer.
        /// </summary>
        /// <param name="key">The unique key of an offer that should be triggered.</param>
        /// <param name="count">Design 3 only. Only triggers with count 1 are converted into rewards. 
        /// If multiple triggers with count 1 are sent, the oldest trigger is converted into a reward. 
        /// Triggers that will not result in rewards immediately will be ignored. 
        /// Values other than 1 or 0 are deprecated.</param>
        /// <param name="successCallback">Called when the server has successfully triggered the offer. </param>
        /// <param name="errorCallback">Called if an error occurs.</param>
        public abstract void Trigger(string key, uint count, Callback successCallback, Callback<PlayerIOError> errorCallback);
        
		/// <summary>
		/// Sets the partner for the current player. Available in Public games for connections that uses Security Key Player Authentication.
		/// Setting the wrong partner identifier can effect payments from partners, so use with care.
		/// </summary>
		/// <param name="partnerId">The unique identifier of the partner the player is related to, e.g. through an invite.</param>
		/// <param name="successCallback">Called when the server has successfully set the partner.</param>
		/// <param name="errorCallback">Called if an error occurs.</param>
		public abstract void SetTag(string partnerId, Callback successCallback, Callback<PlayerIOError> errorCallback);
        
    	/// <summary>
        /// Triggers the specified offer key for the current player. This method is not available in ActionScript 3. 
        /// Available for Public credentials and for connections to Development Servers (Security Key Server Authentication). 
        /// Note that trigger is limited to once per user, connection, partner, campaign, and offer.
        /// </summary>
        /// <param name="key">The unique key of an offer that should be triggered.</param>
        /// <param name="count">Internal Game versions only. Only triggers with count 1 are converted into rewards. 
        /// If multiple triggers with count 1 are sent, the oldest trigger is converted into a reward. 
        /// Triggers that will not result in rewards immediately will be ignored. 
        /// Values other than 1 or 0 are deprecated.</param>
        /// <param name="successCallback">Called when the server has successfully triggered the offer. </param>
        public void Trigger(string key, uint count, Callback successCallback)
        {
            // Passes a null error callback, so errors from this overload are not reported to the
            // caller.
            Trigger(key, count, successCallback, null);
        }
        /// <summary>
        /// Triggers the specified offer key for the current player. This method is not available in ActionScript 3. 
        /// Available for Public credentials and for connections to Development Servers (Security Key Server Authentication). 
        /// Note that trigger is limited to once per user, connection, partner, campaign, and offer.
        /// </summary>
        /// <param name="key">The unique key of an offer that should be triggered.</param>
        public void Trigger(string key)
        {
            // Count defaults to 1, the only value the notes above say is turned into a reward;
            // both callbacks are null.
            Trigger(key, 1, null, null);
        }
        /// <summary>
        /// Triggers the specified offer key for the current player. This method is not available in ActionScript 3. 
        /// Available for Public credentials and for connections to Development Servers (Security Key Server Authentication). 
        /// Note that trigger is limited to once per user, connection, partner, campaign, and offer.
        /// </summary>
        /// <param name="key">The unique key of an offer that should be triggered.</param>
        /// <param name="successCallback">Called when the server has successfully triggered the offer. </param>
        public void Trigger(string key, Callback successCallback)
        {
            // Count defaults to 1; errors are not reported to the caller.
            Trigger(key, 1, successCallback, null);
        }
        /// <summary>
        /// Triggers the specified offer key for the current player. This method is not available in ActionScript 3. 
        /// Available for Public credentials and for connections to Development Servers (Security Key Server Authentication). 
        /// Note that trigger is limited to once per user, connection, partner, campaign, and offer.
        /// </summary>
        /// <param name="key">The unique key of an offer that should be triggered.</param>
        /// <param name="successCallback">Called when the server has successfully triggered the offer. </param>
        /// <param name="errorCallback">Called if an error occurs.</param>
        public void Trigger(string key, Callback successCallback, Callback<PlayerIOError> errorCallback)
        {
            // Count defaults to 1, and both callbacks are passed through.
            Trigger(key, 1, successCallback, errorCallback);
        }
		/// <summary>
        /// Sets the partner for the current player. Available in Public games for connections that uses Security Key Player Authentication.
        /// Setting the wrong partner identifier can effect payments from partners, so use with care.
        /// </summary>
        /// <param name="partnerId">The unique identifier of the partner the player is related to, e.g. through an invite.</param>
        public void SetTag(string partnerId)
        {
            // Fire-and-forget: no notice of success or failure.
            SetTag(partnerId, null, null);
        }
		/// <summary>
        /// Sets the partner for the current player. Available in Public games for connections that uses Security Key Player Authentication.
        /// Setting the wrong partner identifier can effect payments from partners, so use with care.
        /// </summary>
        /// <param name="partnerId">The unique identifier of the partner the player is related to, e.g. through an invite.</param>
        /// <param name="successCallback">Called when the server has successfully set the partner.</param>
        public void SetTag(string partnerId, Callback successCallback)
        {
            // Errors are not reported to the caller from this overload.
            SetTag(partnerId, successCallback, null);
        }
    }
}
