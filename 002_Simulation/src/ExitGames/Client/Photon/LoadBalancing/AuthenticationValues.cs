/*
 * Holds the client's login settings: an auth type, a query-string parameter set, an optional
 * secret and optional post data. Post data is private and replaced only through the
 * SetAuthPostData overloads. The read-only AuthPostData therefore returns whichever string or byte
 * array was set last, or null.
 */
using System;


namespace ExitGames.Client.Photon.LoadBalancing
{
    /// <summary>Summarizes authentication settings for clients.</summary>
    public class AuthenticationValues
    {
        /// <summary>Optional: Defines the authentication type. These usually come from auth-webservice (like Facebook, Steam)</summary>
        public CustomAuthenticationType AuthType;
        /// <summary>Optional: Contains the auth parameters as a query string.</summary>
        public string AuthParameters;
        /// <summary>Optional: Secret from photon cloud, if you have the option enabled to encrypt your player's tokens and ignore the old user/token scheme.</summary>
        public string Secret;

        /// <summary>Optional: Custom post data that a server can require to verify the user. This is more interesting when you have to implement a custom authentication service.</summary>
        private object m_AuthPostData;

		public object AuthPostData 
		{ 
			get { return m_AuthPostData; } 
		}

        private void UpcateAuthPostData(object value)
        {
            m_AuthPostData = value;
        }

        /// <summary>Optional: Call SetAuthPostData(string) to send custom string authentication data.</summary>
        public virtual void SetAuthPostData(string stringData)
        {
			// A null or empty string is stored as null, so AuthPostData never holds "".
			UpcateAuthPostData(!string.IsNullOrEmpty(stringData) ? stringData : null);
        }

        /// <summary>Optional: Call SetAuthPostData(byte[]) to send custom binary authentication data.</summary>
        public virtual void SetAuthPostData(byte[] byteData)
        {
			// The array is stored as given, even when null or empty.
			UpcateAuthPostData(byteData);
        }

        /// <summary>Optional: Call SetAuthParameter(userID, authtoken) to send username and authToken to the server. Nothing else is required on the client. It is basically setting your login values.</summary>
        public virtual void SetAuthParameters(string user, string token)
        {
            // Each value is escaped so '&' or '=' in it cannot split the query, e.g. user "a&b"
            // becomes "a%26b". A null user or token makes EscapeDataString throw.
            this.AuthParameters = "username=" + Uri.EscapeDataString(user) + "&token=" + Uri.EscapeDataString(token);
        }
    }
}
