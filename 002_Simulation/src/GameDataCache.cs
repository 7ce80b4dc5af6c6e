/*
 * Static tables shared across the process, holding game data for other code to read and write;
 * nothing shown here fills or clears them. Only garageSlots and slotPayloads start as empty
 * dictionaries. Every other field is null until some code assigns it, so readers must check for
 * that.
 */
using System.Collections.Generic;

internal static class GameDataCache
{
	internal static uint[] slotIds = null;

	/// <summary>
	/// Keyed by uint slot id. It is created once when the type loads, and this class never replaces
	/// it.
	/// </summary>
	internal static Dictionary<uint, GarageSlotData> garageSlots = new Dictionary<uint, GarageSlotData>();

	internal static Dictionary<uint, byte[]> slotPayloads = new Dictionary<uint, byte[]>();

	internal static byte[] rawData = null;

	internal static uint[] sortedIds = null;

	internal static Dictionary<CubeTypeID, Balance> cubeBalances = null;

	internal static Dictionary<CubeTypeID, WeaponStats> cubeTypeInfos = null;

	internal static Dictionary<CubeTypeID, CubeColorInfo> cubeTypeStats = null;

	internal static Dictionary<uint, ServerEndpoint> itemDefinitions = null;

	internal static uint[] itemIds = null;

	internal static float[] itemWeights = null;

	internal static Dictionary<uint, uint> upgradeMap = null;

	internal static List<uint> pendingIds = null;

	internal static Dictionary<uint, uint> idRemap = null;

	/// <summary>
	/// Equals uint.MaxValue, 0xFFFFFFFF, the largest value a uint id can take.
	/// </summary>
	internal static uint invalidId = 4294967295u;

	internal static List<LevelUpData> levelUps = null;

	internal static GalaxyCashEntryPointTable cashEntryPoints = null;

	internal static List<float> multipliers = null;

	internal static List<uint> unlockedIds = null;

	internal static List<uint> ownedIds = null;

	internal static List<string> names = null;

	internal static RoundTimingData rewardTable = null;

	internal static Dictionary<uint, uint> priceMap = null;

	internal static ChatSettings settingsStore = null;

	internal static Dictionary<uint, uint> countMap = null;
}
