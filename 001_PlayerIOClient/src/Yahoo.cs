using System;
namespace PlayerIOClient
{
    /// <summary>
    /// Represents the base of a class that is used to access Yahoo! related features.
    /// </summary>
	[Serializable]
	public abstract class Yahoo
	{
        /// <summary>
        /// Gets the object used to access information about available player profiles.
        /// </summary>
        /// <value>The object instance.</value>
        public abstract YahooProfiles Profiles { get; }

        /// <summary>
        /// Gets the object used to access information about relations.
        /// </summary>
        /// <value>The object instance.</value>
        public abstract YahooRelations Relations { get; }

        /// <summary>
        /// Gets the object used to access information and display dialogs related to payments.
        /// </summary>
        /// <value>The object instance.</value>
        public abstract YahooPayments Payments  { get; }

        /// <summary>
        /// Refreshes the data in this instance with the latest information from the server.
        /// </summary>
        /// <param name="successCallback">Called when the operation is completed normally.</param>
		/// <param name="errorCallback">Called when a timeout or an error occurs.</param>
        public abstract void Refresh(Callback successCallback, Callback<PlayerIOError> errorCallback);

        /// <summary>
        /// Refreshes the data in this instance with the latest information from the server.
        /// </summary>
        /// <param name="successCallback">Called when the operation is completed normally.</param>
        public void Refresh(Callback successCallback)
        {
            // Errors are not reported to the caller from this overload.
            Refresh(successCallback, null);
        }

	}
}
