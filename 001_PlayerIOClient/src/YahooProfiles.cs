/*
 * Declares access to the current user's Yahoo profile, a profile dialog and batch profile loading,
 * with an overload that passes null for the error callback.
 */
namespace PlayerIOClient
{
	public abstract class YahooProfiles
	{
		public abstract YahooProfile MyProfile
		{
			get;
		}

		public abstract void ShowProfile(string userId, Callback closedCallback);

		public void LoadProfiles(string[] userIds, Callback<YahooProfile[]> successCallback)
		{
			this.LoadProfiles(userIds, successCallback, (Callback<PlayerIOError>)null);
		}

		public abstract void LoadProfiles(string[] userIds, Callback<YahooProfile[]> successCallback, Callback<PlayerIOError> errorCallback);
	}
}
