/*
 * Tracks the player's CPU budget and the summed value of placed cubes, and reports both to
 * listeners. CPU power is the level's base power from the level-up data plus a bonus clamped to
 * the gap up to the last level's power. It is reported together with a multiplier built from the
 * placed cubes. Base power is only computed after both the player level and the level data have
 * arrived. Handlers are wired in OnDependenciesInjected, most of them only after the cube type
 * service is ready.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Svelto.IoC;

internal sealed class PlayerPowerTracker : InjectableBehaviour, CpuMinimumService
{
	/// <summary>
	/// Minimum cube value for each tier, indexed by robot tier minus one; null until the tier data
	/// is loaded.
	/// </summary>
	private List<uint> tierMinimumValues;

	private List<LevelUpData> levelUpData;

	/// <summary>
	/// uint.MaxValue marks that no level has been received yet.
	/// </summary>
	private uint playerLevel;

	private uint baseCpuPower;

	private float cpuMultiplier;

	private uint bonusCpu;

	/// <summary>
	/// Set by RefreshCpuPower; until then the bonus is not clamped and new power listeners get no
	/// immediate value.
	/// </summary>
	private bool isLevelDataReady;

	private uint robotTier;

	private uint totalCubeValue;

	private System.Action<uint, float> onCpuPowerChanged;

	private System.Action<uint> onCubeValueChanged;

	private IPlayerLevel playerLevelService;

	private IPlayerLevelData playerLevelDataService;

	private CubeEventHub cubeStatisticsService;

	private CubeTypeService cubeValueService;

	private ICubeRegistry cubeRegistryService;

	private ITierData tierDataSource;

	private IRobotTier robotTierProvider;

	private static System.Action<uint, float> defaultCpuPowerHandler;

	private static System.Action<uint> defaultCubeValueHandler;

	[Inject]
	public IPlayerLevel PlayerLevelService
	{
		private get
		{
			return playerLevelService;
		}
		set
		{
			playerLevelService = value;
		}
	}

	[Inject]
	public IPlayerLevelData PlayerLevelDataService
	{
		private get
		{
			return playerLevelDataService;
		}
		set
		{
			playerLevelDataService = value;
		}
	}

	[Inject]
	public CubeEventHub CubeStatisticsService
	{
		private get
		{
			return cubeStatisticsService;
		}
		set
		{
			cubeStatisticsService = value;
		}
	}

	[Inject]
	public CubeTypeService CubeValueService
	{
		private get
		{
			return cubeValueService;
		}
		set
		{
			cubeValueService = value;
		}
	}

	[Inject]
	public ICubeRegistry CubeRegistryService
	{
		private get
		{
			return cubeRegistryService;
		}
		set
		{
			cubeRegistryService = value;
		}
	}

	[Inject]
	public ITierData TierDataSource
	{
		private get
		{
			return tierDataSource;
		}
		set
		{
			tierDataSource = value;
		}
	}

	[Inject]
	public IRobotTier RobotTierProvider
	{
		private get
		{
			return robotTierProvider;
		}
		set
		{
			robotTierProvider = value;
		}
	}

	/// <summary>
	/// Shared static no-op handlers let the events be invoked without null checks.
	/// </summary>
	public PlayerPowerTracker()
	{
		playerLevel = uint.MaxValue;
		baseCpuPower = 2147483647u;
		cpuMultiplier = 1f;
		robotTier = 1u;
		if (defaultCpuPowerHandler == null)
		{
			defaultCpuPowerHandler = IgnoreCpuPower;
		}
		onCpuPowerChanged = defaultCpuPowerHandler;
		if (defaultCubeValueHandler == null)
		{
			defaultCubeValueHandler = IgnoreCubeValue;
		}
		onCubeValueChanged = defaultCubeValueHandler;
	}

	[MethodImpl(MethodImplOptions.Synchronized)]
	private void AddCpuPowerListener(global::System.Action<uint, float> listener)
	{
		onCpuPowerChanged = (global::System.Action<uint, float>)global::System.Delegate.Combine(onCpuPowerChanged, listener);
	}

	[MethodImpl(MethodImplOptions.Synchronized)]
	private void RemoveCpuPowerListener(global::System.Action<uint, float> listener)
	{
		onCpuPowerChanged = (global::System.Action<uint, float>)global::System.Delegate.Remove(onCpuPowerChanged, listener);
	}

	[MethodImpl(MethodImplOptions.Synchronized)]
	private void AddCubeValueListener(global::System.Action<uint> listener)
	{
		onCubeValueChanged = (global::System.Action<uint>)global::System.Delegate.Combine(onCubeValueChanged, listener);
	}

	[MethodImpl(MethodImplOptions.Synchronized)]
	private void RemoveCubeValueListener(global::System.Action<uint> listener)
	{
		onCubeValueChanged = (global::System.Action<uint>)global::System.Delegate.Remove(onCubeValueChanged, listener);
	}

	/// <summary>
	/// The bonus CPU handler is registered at once; the rest wait for the cube type service, whose
	/// attributes the cube handlers read.
	/// </summary>
	public void OnDependenciesInjected()
	{
		CubeRegistryService.__n0527d3a6b1ab970373000f74(HandleBonusCpuChanged);
		CubeValueService.WhenReady(delegate
		{
			PlayerLevelService.OnPlayerLevelChanged(HandlePlayerLevelChanged);
			PlayerLevelDataService.OnLevelDataLoaded(HandleLevelDataLoaded);
			CubeStatisticsService.__n2fc2085468fb7951adcdf9a9(HandleCubeAdded);
			CubeStatisticsService.__n206cf23104fd04d5cb7e6dea(HandleCubeRemoved);
			TierDataSource.RegisterOnTierDataLoaded(HandleTierDataLoaded);
			RobotTierProvider.RegisterOnRobotTierChanged(HandleRobotTierChanged);
		});
	}

	/// <summary>
	/// A listener added after the level data is ready receives the current power and multiplier
	/// straight away.
	/// </summary>
	public void RegisterPowerListener(global::System.Action<uint, float> listener)
	{
		onCpuPowerChanged = (global::System.Action<uint, float>)global::System.Delegate.Combine(onCpuPowerChanged, listener);
		if (isLevelDataReady)
		{
			listener(baseCpuPower + bonusCpu, cpuMultiplier);
		}
	}

	public void __ndaffd4ab0a6aaf20a81dea94(global::System.Action<uint> listener)
	{
		onCubeValueChanged = (global::System.Action<uint>)global::System.Delegate.Combine(onCubeValueChanged, listener);
	}

	/// <summary>
	/// Requires the tier data to be loaded; robotTier starts at 1, so the first minimum applies.
	/// Example: tier 2 with minimums [0, 500] needs a total of at least 500.
	/// </summary>
	public bool IsLevelReached()
	{
		uint requiredValue = tierMinimumValues[(int)robotTier - 1];
		return totalCubeValue >= requiredValue;
	}

	private void HandlePlayerLevelChanged(uint level)
	{
		playerLevel = level;
		RefreshCpuPower();
	}

	private void HandleLevelDataLoaded(List<LevelUpData> data)
	{
		levelUpData = data;
		RefreshCpuPower();
	}

	private void HandleTierDataLoaded(List<float> multipliers, List<uint> maximums, List<uint> minimums, List<string> names)
	{
		tierMinimumValues = minimums;
	}

	private void HandleRobotTierChanged(uint tier)
	{
		robotTier = tier;
	}

	/// <summary>
	/// Cubes with a multiplier of 1 or 0 leave cpuMultiplier alone, and skipping 0 keeps the
	/// division on removal from dividing by zero. Example: adding two cubes of 1.1 gives 1.21, and
	/// removing one returns it to 1.1.
	/// </summary>
	private void HandleCubeAdded(Byte3 position, PlacedMachine placedCube)
	{
		if (placedCube != null)
		{
			CubeTypeID cubeType = placedCube.GetTile().GetData().cubeType;
			totalCubeValue += CubeValueService.GetCubeUIntAttribute(cubeType);
			onCubeValueChanged(totalCubeValue);
			float multiplier = CubeValueService.GetCubeFloatAttributeB(cubeType);
			if (multiplier != 1f && multiplier != 0f)
			{
				cpuMultiplier *= multiplier;
				// This path reports base plus bonusCpu with the multiplier, like the other
				// notifications.
				onCpuPowerChanged(baseCpuPower + bonusCpu, cpuMultiplier);
			}
		}
	}

	private void HandleCubeRemoved(Byte3 position, PlacedMachine placedCube)
	{
		if (placedCube != null)
		{
			CubeTypeID cubeType = placedCube.GetTile().GetData().cubeType;
			// Subtracts the same attribute that HandleCubeAdded added, keeping the total in step
			// with the placed cubes.
			totalCubeValue -= CubeValueService.GetCubeUIntAttribute(cubeType);
			onCubeValueChanged(totalCubeValue);
			float multiplier = CubeValueService.GetCubeFloatAttributeB(cubeType);
			if (multiplier != 1f && multiplier != 0f)
			{
				cpuMultiplier /= multiplier;
				onCpuPowerChanged(baseCpuPower + bonusCpu, cpuMultiplier);
			}
		}
	}

	private void HandleBonusCpuChanged(uint bonus)
	{
		bonusCpu = bonus;
		ClampBonusCpu();
		onCpuPowerChanged(baseCpuPower + bonusCpu, cpuMultiplier);
	}

	/// <summary>
	/// Example: with a last-level power of 1000, a base of 800 and a bonus of 300, the bonus
	/// becomes 200 and the reported total is 1000.
	/// </summary>
	private void ClampBonusCpu()
	{
		if (isLevelDataReady)
		{
			uint maxCpuPower = levelUpData[levelUpData.Count - 1].cpuPower;
			uint headroom = maxCpuPower - baseCpuPower;
			bonusCpu = global::System.Math.Min(headroom, bonusCpu);
		}
	}

	/// <summary>
	/// playerLevel indexes levelUpData directly, so level 0 uses the first entry. Both values are
	/// reported so that listeners added before readiness catch up.
	/// </summary>
	private void RefreshCpuPower()
	{
		if (playerLevel != uint.MaxValue && levelUpData != null)
		{
			isLevelDataReady = true;
			baseCpuPower = levelUpData[(int)playerLevel].cpuPower;
			ClampBonusCpu();
			onCpuPowerChanged(baseCpuPower + bonusCpu, cpuMultiplier);
			onCubeValueChanged(totalCubeValue);
		}
	}

	private static void IgnoreCpuPower(uint cpuPower, float multiplier)
	{
	}

	private static void IgnoreCubeValue(uint cubeValue)
	{
	}
}
