/*
 * Decides whether the selected cube may be placed, using CPU totals pushed in through
 * CpuMinimumService after injection, the selected cube's stock and CPU cost, and a driving-seat
 * restriction. TryPlaceCube runs the checks in order and, at the first one that fails, invokes the
 * matching subscriber list and returns false. Callers subscribe through the Add/Remove pairs.
 */
using UnityEngine;

internal sealed class CubePlacementController : InjectableBehaviour
{
	/// <summary>
	/// Both CPU fields keep this initial value until their change events arrive; while either still
	/// does, CanAfford returns false.
	/// </summary>
	float _currentCpu = 4.2949673E+09f;
	private float _maxCpu = 4.2949673E+09f;
	System.Action<CubeTypeID> _onCubeSelected;
	System.Action _onCannotAfford;
	System.Action _onRestricted;
	System.Action _onPlaceCube;

	public CubePlacementController ()
	{
		// Each list starts with an empty handler, so invoking it never hits a null delegate even
		// when no one has subscribed.
		_onCubeSelected = (CubeTypeID id1) => {};
		_onCannotAfford = () => {};
		_onRestricted = () => {};
		_onPlaceCube = () => {};
	}
	
	/// <summary>
	/// Synchronized locks the instance, so concurrent add and remove calls on these lists do not
	/// interleave.
	/// </summary>
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
	public void AddOnCubeSelected(System.Action<CubeTypeID> action)
	{
		_onCubeSelected += action;
	}
	
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
	public void RemoveOnCubeSelected(System.Action<CubeTypeID> action)
	{
		_onCubeSelected -= action;
	}
	
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
	public void AddOnCannotAfford(System.Action action)
	{
		_onCannotAfford += action;
	}
	
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
	public void RemoveOnCannotAfford(System.Action action)
	{
		_onCannotAfford -= action;
	}
	
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
	public void AddOnRestricted(System.Action action)
	{
		_onRestricted += action;
	}
	
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
	public void RemoveOnRestricted(System.Action action)
	{
		_onRestricted -= action;
	}
	
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
	public void AddOnPlaceCube(System.Action action)
	{
		_onPlaceCube += action;
	}
	
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
	public void RemoveOnPlaceCube(System.Action action)
	{
		_onPlaceCube -= action;
	}

	[Svelto.IoC.Inject]
	internal ICubeHolder CubeHolder
	{
		private get; set;
	}

	[Svelto.IoC.Inject]
	internal CubeSelector CubeRules
	{
		private get; set;
	}

	[Svelto.IoC.Inject]
	internal CubeDepotStorage CostCalculator
	{
		private get; set;
	}

	[Svelto.IoC.Inject]
	internal SeatInventoryService SeatInventory
	{
		private get; set;
	}

	[Svelto.IoC.Inject]
	internal CpuMinimumService Events
	{
		private get; set;
	}

	[Svelto.IoC.Inject]
	internal CubeTypeService PriceList
	{
		private get; set;
	}

	[Svelto.IoC.Inject]
	internal GunService CubeAvailability
	{
		private get; set;
	}

	[Svelto.IoC.Inject]
	internal CubeRegistryService CubeRegistry
	{
		private get; set;
	}

	public void OnDependenciesInjected ()
	{
		// Must run after injection, since Events is an injected property; the factor passed with a
		// max-CPU change is not stored.
		Events.AddOnMaxCpuChanged((uint maxCpu, float factor) =>
		OnMaxCpuChanged(maxCpu, factor));

		Events.AddOnCurrentCpuChanged((uint currentCpu) => 
		        {
			_currentCpu = (float) currentCpu;
		});
	}

	public bool TryPlaceCube()
	{
		// Zero stock of the selected cube notifies _onCubeSelected with its id and plays the
		// "Error" sound instead of checking cost.
		if (CostCalculator.GetCubeCount(CubeHolder.selectedCubeID) > 0)
		{
			if (CanAfford())
			{
				if (!IsRestricted())
				{
					// _onPlaceCube fires when GunService.CanPlace is false but does not stop
					// placement; the result depends only on the placement and overlap checks
					// below.
					if (!IsCubeAllowed())
						_onPlaceCube();
					
					if (CubeRules.IsPlacementValid() && !CubeRules.IsOverlapping())
						return true;
				}
				else
					_onRestricted();
			}
			else
				_onCannotAfford();
		}
		else
		{
			_onCubeSelected(CubeHolder.selectedCubeID);
			Fabric.EventManager.Instance.PostEvent("Error", Fabric.EventAction.PlaySound);
		}
		return false;
	}
	
	void OnMaxCpuChanged(uint maxCpu, float factor)
	{
		_maxCpu = (float) maxCpu;
	}
	
	bool CanAfford()
	{
		if (_currentCpu != 4.2949673E+09f && _maxCpu != 4.2949673E+09f)
		{
			uint cubeCpu = PriceList.GetCubeUIntAttribute(CubeHolder.selectedCubeID);
			float cubeFactor = PriceList.GetCubeFloatAttributeB(CubeHolder.selectedCubeID);
			
			// Example: max CPU 1000, factor 1.0, current 950: a 40-CPU cube gives 990 <= 1000 and
			// is affordable, a 60-CPU cube gives 1010 and is not; a 0-CPU cube passes once both
			// totals are known.
			float max = _maxCpu * cubeFactor;
			float current = _currentCpu + (float) cubeCpu;
			
			if (cubeCpu == 0)
				return true;
			else if (current <= max)
				return true;
			else
				return false;
		}
		else
			return false;
	}
	
	bool IsRestricted()
	{
		// Only the driving seat is restricted, and only while the seat inventory already holds at
		// least one.
		return CubeHolder.selectedCubeID == CubeTypeID.DrivingSeatCubeID && SeatInventory.CountCubes(CubeTypeID.DrivingSeatCubeID) != 0;
	}
	
	bool IsCubeAllowed()
	{
		return CubeAvailability.CanPlace(CubeHolder.selectedCubeID);
	}
}
