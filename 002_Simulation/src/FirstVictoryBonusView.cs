/*
 * Shows a first-win bonus marker one unit above the player's seat. After injection it registers
 * itself with the presenter, which can then call Show and Hide. On destruction it has the
 * presenter unregister its listeners.
 */
using Svelto.IoC;
using UnityEngine;

public class FirstVictoryBonusView : MonoBehaviour, InjectableBehaviour
{
	private FirstVictoryBonusPresenter _bonusRegistry;

	private DrivingSeatTracker _anchorProvider;

	[Inject]
	internal FirstVictoryBonusPresenter BonusRegistry
	{
		private get
		{
			return this._bonusRegistry;
		}
		set
		{
			this._bonusRegistry = value;
		}
	}

	[Inject]
	internal DrivingSeatTracker AnchorProvider
	{
		private get
		{
			return this._anchorProvider;
		}
		set
		{
			this._anchorProvider = value;
		}
	}

	public void OnDependenciesInjected()
	{
		this.BonusRegistry.SetView(this);
	}

	private void Start()
	{
		Transform activePlayerSpawnPoint = this.AnchorProvider.GetSeatTransform();
		if (activePlayerSpawnPoint != null)
		{
			// When no seat transform is available the marker keeps its current position.
			base.transform.position = activePlayerSpawnPoint.position + Vector3.up;
		}
	}

	private void OnDestroy()
	{
		this.BonusRegistry.UnregisterListeners();
	}

	public void Hide()
	{
		base.gameObject.SetActive(false);
	}

	public void Show()
	{
		// The position is taken again here because the seat may have moved since Start.
		Transform activePlayerSpawnPoint = this.AnchorProvider.GetSeatTransform();
		if (activePlayerSpawnPoint != null)
		{
			base.transform.position = activePlayerSpawnPoint.position + Vector3.up;
		}
		base.gameObject.SetActive(true);
	}
}
