/*
 * Static catalog of WeaponProfile entries, kept in insertion order and in a dictionary keyed by
 * upper-cased name, so name lookups ignore case. Each lookup catches any exception, including a
 * missing key or a null name, and returns a fixed fallback instead. The methods named Current look
 * up the profile whose name matches the current user id from ServerConnector. A separate UTC
 * stopwatch is restarted by ResetTimer and read by GetElapsedSeconds.
 */
using System;
using System.Collections.Generic;

internal sealed class MachineCatalog
{
	public static string DefaultName = string.Empty;

	public static int InvalidIndex = -1;

	public static string LastMachineName;

	private static List<WeaponProfile> profiles = new List<WeaponProfile>();

	private static Dictionary<string, WeaponProfile> profilesByName = new Dictionary<string, WeaponProfile>();

	private static DateTime timerStart = DateTime.UtcNow;

	/// <summary>
	/// Keys the profile by its own name in upper case; Dictionary.Add throws if that key is already
	/// present.
	/// </summary>
	public static void Add(WeaponProfile profile)
	{
		profiles.Add(profile);
		profilesByName.Add(profile.GetName().ToUpper(), profile);
	}

	/// <summary>
	/// Keys the profile by the given name rather than its own, and does nothing if that name is
	/// already present in any case.
	/// </summary>
	public static void AddIfMissing(WeaponProfile profile, string name)
	{
		if (!profilesByName.ContainsKey(name.ToUpper()))
		{
			profiles.Add(profile);
			profilesByName.Add(name.ToUpper(), profile);
		}
	}

	public static void Clear()
	{
		profiles.Clear();
		profilesByName.Clear();
	}

	public static int Count()
	{
		return profiles.Count;
	}

	public static List<WeaponProfile> GetAll()
	{
		return profiles;
	}

	/// <summary>
	/// Returns the matching profile's Price, or 0 when the user id matches no profile.
	/// </summary>
	public static int GetCurrentIndex()
	{
		string text = ServerConnector.GetInstance().GetUserId();
		try
		{
			return profilesByName[text.ToUpper()].Price;
		}
		catch
		{
			return 0;
		}
	}

	public static MachineModel CreateMachineModel(string name)
	{
		try
		{
			return new MachineModel(profilesByName[name.ToUpper()].Payload);
		}
		catch
		{
			return null;
		}
	}

	public static string GetDisplayName(string str)
	{
		try
		{
			return profilesByName[str.ToUpper()].Name;
		}
		catch
		{
			return string.Empty;
		}
	}

	/// <summary>
	/// Returns -1 on a miss, the same value as InvalidIndex.
	/// </summary>
	public static int GetIndexByName(string str)
	{
		try
		{
			return profilesByName[str.ToUpper()].Price;
		}
		catch
		{
			return -1;
		}
	}

	/// <summary>
	/// The set of Price values found across all profiles, each listed once.
	/// </summary>
	public static HashSet<int> GetDistinctIndices()
	{
		HashSet<int> hashSet = new HashSet<int>();
		foreach (WeaponProfile item in profiles)
		{
			if (!hashSet.Contains(item.Price))
			{
				hashSet.Add(item.Price);
			}
		}
		return hashSet;
	}

	/// <summary>
	/// Smallest Rank among the profiles; uint.MaxValue when the catalog is empty.
	/// </summary>
	public static uint GetMinimumCost()
	{
		uint num = uint.MaxValue;
		foreach (WeaponProfile item in profiles)
		{
			if (item.Rank < num)
			{
				num = item.Rank;
			}
		}
		return num;
	}

	public static uint GetCurrentCost()
	{
		string text = ServerConnector.GetInstance().GetUserId();
		try
		{
			return profilesByName[text.ToUpper()].Rank;
		}
		catch
		{
			return 0u;
		}
	}

	public static int GetCurrentLevel()
	{
		string text = ServerConnector.GetInstance().GetUserId();
		try
		{
			return profilesByName[text.ToUpper()].Tier;
		}
		catch
		{
			return 0;
		}
	}

	public static int GetLevelByName(string str)
	{
		try
		{
			return profilesByName[str.ToUpper()].Tier;
		}
		catch
		{
			return 0;
		}
	}

	public static int GetMaxLevel()
	{
		return byte.MaxValue;
	}

	public static WeaponCategory GetWeaponCategory(string str)
	{
		try
		{
			return profilesByName[str.ToUpper()].Category;
		}
		catch
		{
			return WeaponCategory.NotAWeapon;
		}
	}

	public static uint GetCost(string str)
	{
		try
		{
			return profilesByName[str.ToUpper()].Cost;
		}
		catch
		{
			return 0u;
		}
	}

	public static RobotClass GetRobotClass(string str)
	{
		try
		{
			return profilesByName[str.ToUpper()].RobotClass;
		}
		catch
		{
			return RobotClass.unknown;
		}
	}

	public static void ResetTimer()
	{
		RestartTimer();
	}

	private static void RestartTimer()
	{
		timerStart = DateTime.UtcNow;
	}

	public static float GetElapsedSeconds()
	{
		return (float)(DateTime.UtcNow - timerStart).TotalSeconds;
	}
}
