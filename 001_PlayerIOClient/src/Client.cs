namespace PlayerIOClient
{
	/// <summary>
	/// Represents a connection to a PlayerIO game
	/// </summary>
	public abstract class Client
	{
		/// <summary>
		/// Provides you with the UserId for the built in PlayerIO Connect system
		/// </summary>
		public abstract string ConnectUserId { get; }
		
		/// <summary>
		/// Gets whether or not the PlayerIO Branding should be shown
		/// </summary>
		public abstract bool ShowBranding { get; }
		
		/// <summary>
		/// Gets the Multiplayer class containing all multiplayer functionality
		/// </summary>
		public Multiplayer Multiplayer
		{
			// Created on first access and cached, so later reads return the same instance; there
			// is no locking, so concurrent first reads may each create one.
			get { return multiplayer ?? (multiplayer = CreateMultiplayer()); }
		}
		protected abstract Multiplayer CreateMultiplayer();
		
		/// <summary>
		/// Removes the session of the Client from PlayerIO, leaving the client instance unusable
		/// </summary>
		public abstract void Logout();
		
		/// <summary>
		/// Each service field stays null until its property is first read.
		/// </summary>
		private Multiplayer multiplayer;
		private BigDB bigDB;
		private ErrorLog errorlog;
		private Notifications notifications;
		private GameFS gameFS;
		private PayVault payVault;
		private PlayerInsight playerInsight;
		private GameRequests gameRequests;
		private Achievements achievements;
		private Yahoo yahoo;
		
		/// <summary>
		/// Gets the BigDB class containing all auto-scaling database functionality
		/// </summary>
		public BigDB BigDB
		{
			// The other services follow the same lazy, cached pattern as Multiplayer, each via its
			// own Create method.
			get { return bigDB ?? (bigDB = CreateBigDB()); }
		}
		protected abstract BigDB CreateBigDB();
		
		/// <summary>
		/// Gets the ErrorLog class containing all error logging functionality
		/// </summary>
		public ErrorLog ErrorLog
		{
			get { return errorlog ?? (errorlog = CreateErrorLog()); }
		}
		protected abstract ErrorLog CreateErrorLog();
		
		/// <summary>
		/// Gets the Notifications class containing all transactional notification functionality
		/// </summary>
		public Notifications Notifications
		{
			get { return notifications ?? (notifications = CreateNotifications()); }
		}
		protected abstract Notifications CreateNotifications();
		
		/// <summary>
		/// Gets the GameFS class containing all trivial filesystem functionality
		/// </summary>
		public GameFS GameFS
		{
			get { return gameFS ?? (gameFS = CreateGameFS()); }
		}
		protected abstract GameFS CreateGameFS();
		
		/// <summary>
		/// Gets the PayVault class containing all in-game payments functionality
		/// </summary>
		public PayVault PayVault
		{
			get { return payVault ?? (payVault = CreatePayVault()); }
		}
		protected abstract PayVault CreatePayVault();
		
		/// <summary>
		/// Gets the PlayerInsight class containing all player analytics functionality
		/// </summary>
		public PlayerInsight PlayerInsight
		{
			get { return playerInsight ?? (playerInsight = CreatePlayerInsight()); }
		}
		protected abstract PlayerInsight CreatePlayerInsight();
		
		/// <summary>
		/// Gets the GameRequests class containing all InviteToPlay functionality
		/// </summary>
		public GameRequests GameRequests
		{
			get { return gameRequests ?? (gameRequests = CreateGameRequests()); }
		}
		protected abstract GameRequests CreateGameRequests();
		
		/// <summary>
		/// Gets the Achievements class containing all Achievements functionality
		/// </summary>
		public Achievements Achievements
		{
			get { return achievements ?? (achievements = CreateAchievements()); }
		}
		protected abstract Achievements CreateAchievements();
		
		/// <summary>
		/// Gets the Yahoo class containing all Yahoo functionality
		/// </summary>
		public Yahoo Yahoo
		{
			get { return yahoo ?? (yahoo = CreateYahoo()); }
		}
		protected abstract Yahoo CreateYahoo();
	}
}
