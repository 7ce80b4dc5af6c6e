/*
 * Wraps the GA library as a static tracker. Every Track method is a no-op until SetUser or
 * CreateUser has run RegisterUser, which sets the custom user id and turns isEnabled on for good.
 * Multi-part event names are built by joining their parts with one decoded separator string. Most
 * methods send a Design event with an optional numeric value. The money-related ones also or
 * instead send Business events, and TrackError adds an Error event.
 */
using System;
using GA;
using GA.API;

internal static class AnalyticsService
{
	/// <summary>
	/// The custom user id is set on every call, even when tracking is already enabled.
	/// </summary>
	private static void RegisterUser(string userId)
	{
		GenericInfo.SetCustomUserID(userId);
		if (AnalyticsService.isEnabled)
		{
			return;
		}
		AnalyticsService.isEnabled = true;
	}

	public static void SetBuildVersion(string build)
	{
		SettingsGA.Build = build;
	}

	/// <summary>
	/// Has an empty body; calling it has no effect.
	/// </summary>
	public static void Flush()
	{
	}

	public static void TrackEvent(string eventName)
	{
		if (AnalyticsService.isEnabled)
		{
			Design.NewEvent(eventName);
		}
	}

	public static void TrackEventValue(string eventName, int value)
	{
		if (AnalyticsService.isEnabled)
		{
			Design.NewEvent(eventName, new float?((float)value));
		}
	}

	/// <summary>
	/// Joins category and eventName with the separator also used by the other multi-part methods,
	/// and sends value as a float.
	/// </summary>
	public static void TrackCategoryEvent(string category, string eventName, int value)
	{
		if (AnalyticsService.isEnabled)
		{
			Design.NewEvent(category + ResourceStrings.DecodeString(-1506109133) + eventName, new float?((float)value));
		}
	}

	public static void TrackNamedEvent(string category, string eventName)
	{
		if (AnalyticsService.isEnabled)
		{
			Design.NewEvent(category + ResourceStrings.DecodeString(-1506109133) + eventName);
		}
	}

	public static void TrackSubEventValue(string category, string subCategory, string eventName, int value)
	{
		if (AnalyticsService.isEnabled)
		{
			Design.NewEvent(category + ResourceStrings.DecodeString(-1506109133) + subCategory + ResourceStrings.DecodeString(-1506109133) + eventName, new float?((float)value));
		}
	}

	/// <summary>
	/// Sends a Design event named from a prefix plus category and message. It then sends a
	/// debug-severity Error event whose text has double quotes turned into single quotes and line
	/// breaks into spaces. Example: details of say "hi" followed by a newline and now become say
	/// 'hi' now.
	/// </summary>
	public static void TrackError(string category, string message, string details)
	{
		if (AnalyticsService.isEnabled)
		{
			Design.NewEvent(ResourceStrings.DecodeString(-1506095178) + category + ResourceStrings.DecodeString(-1506109133) + message);
			string text = category + ResourceStrings.DecodeString(-1506114569) + message;
			string cleanedMessage = text.Replace('"', '\'').Replace('\n', ' ').Replace('\r', ' ');
			string cleanedDetails = details.Replace('"', '\'').Replace('\n', ' ').Replace('\r', ' ');
			Error.NewEvent(GA_Error.SeverityType.debug, cleanedMessage + ResourceStrings.DecodeString(-1506114569) + cleanedDetails);
		}
	}

	public static void TrackDesignEvent(string category, string subCategory, string eventName)
	{
		if (AnalyticsService.isEnabled)
		{
			Design.NewEvent(category + ResourceStrings.DecodeString(-1506109133) + subCategory + ResourceStrings.DecodeString(-1506109133) + eventName);
		}
	}

	public static void TrackFourPartEventValue(string first, string second, string third, string fourth, int value)
	{
		if (AnalyticsService.isEnabled)
		{
			Design.NewEvent(first + ResourceStrings.DecodeString(-1506109133) + second + ResourceStrings.DecodeString(-1506109133) + third + ResourceStrings.DecodeString(-1506109133) + fourth, new float?((float)value));
		}
	}

	public static void TrackFourPartEvent(string first, string second, string third, string fourth)
	{
		if (AnalyticsService.isEnabled)
		{
			Design.NewEvent(first + ResourceStrings.DecodeString(-1506109133) + second + ResourceStrings.DecodeString(-1506109133) + third + ResourceStrings.DecodeString(-1506109133) + fourth);
		}
	}

	public static void TrackIntEvent(int value)
	{
		if (AnalyticsService.isEnabled)
		{
			Design.NewEvent(ResourceStrings.DecodeString(-1506114208));
		}
	}

	/// <summary>
	/// The name is prefix + source + separator + item, and amount is sent as the event value.
	/// </summary>
	public static void TrackResourceGain(string item, uint amount, string source)
	{
		if (AnalyticsService.isEnabled)
		{
			Design.NewEvent(ResourceStrings.DecodeString(-1506095196) + source + ResourceStrings.DecodeString(-1506109133) + item, new float?((float)amount));
		}
	}

	public static void TrackResourceSpent(string configuration, uint amount)
	{
		if (AnalyticsService.isEnabled)
		{
			Design.NewEvent(ResourceStrings.DecodeString(-1506095216) + configuration, new float?((float)amount));
		}
	}

	/// <summary>
	/// The same prefixed item name goes out as both a Design event and a Business event. The
	/// Business event carries amount cast to int.
	/// </summary>
	public static void TrackPurchase(string item, uint amount)
	{
		if (AnalyticsService.isEnabled)
		{
			Design.NewEvent(ResourceStrings.DecodeString(-1506095223) + item, new float?((float)amount));
			Business.NewEvent(ResourceStrings.DecodeString(-1506095223) + item, ResourceStrings.DecodeString(-1506115420), (int)amount);
		}
	}

	/// <summary>
	/// The float amount is multiplied by 100 and truncated to int, so 2.5 becomes 250.
	/// </summary>
	public static void TrackBusinessEvent(string rewardName, float amount)
	{
		if (AnalyticsService.isEnabled)
		{
			Business.NewEvent(ResourceStrings.DecodeString(-1506096031) + rewardName, ResourceStrings.DecodeString(-1506095374), (int)(amount * 100f));
		}
	}

	/// <summary>
	/// rewardId is appended with double.ToString, which formats with the current culture.
	/// </summary>
	public static void TrackRevenue(double rewardId, float amount)
	{
		if (AnalyticsService.isEnabled)
		{
			Business.NewEvent(ResourceStrings.DecodeString(-1506096048) + rewardId.ToString(), ResourceStrings.DecodeString(-1506095374), (int)(amount * 100f));
		}
	}

	public static void SetUser(string userId)
	{
		AnalyticsService.RegisterUser(userId);
	}

	/// <summary>
	/// RegisterUser always leaves isEnabled true, so NewUser is sent with unknown gender and null
	/// for the other two arguments.
	/// </summary>
	public static void CreateUser(string userId)
	{
		AnalyticsService.RegisterUser(userId);
		if (AnalyticsService.isEnabled)
		{
			User.NewUser(GA_User.Gender.Unknown, null, null);
		}
	}

	/// <summary>
	/// Only RegisterUser sets this; nothing here sets it back to false.
	/// </summary>
	private static bool isEnabled;
}
