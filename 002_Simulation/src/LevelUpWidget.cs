/*
 * Shows the player's new level in a popup whenever the injected level service reports a change
 * after loading. Injection caches the child Animation, blanks any animation names whose clips are
 * missing and hides the animation object. A level change updates the label, plays the level-up
 * clip and sounds only if none is already playing, and then starts WaitBeforeClose.
 */
using UnityEngine;
using Fabric;
using Svelto.IoC;

public sealed partial class LevelUpWidget : MonoBehaviour, InjectableBehaviour
{
	public UILabel levelLabel;

	public string levelUpAnimName = "LevelUp";
	public string closeAnimName = "LevelUpStill";

	private bool isAnimPlaying;
	private Animation innerAnim;

	public float RemainOpenTime = 1f;

	private IPlayerLevel _playerLevel;

	[Inject]
	public IPlayerLevel playerLevel
	{
		private get
		{
			return _playerLevel;
		}
		set
		{
			_playerLevel = value;
		}
	}

	public void OnDependenciesInjected()
	{
		playerLevel.OnPlayerLevelChangedAfterLoading(this.OnPlayerLevelChanged);

		innerAnim = base.GetComponentInChildren<Animation>();

		// An empty name later makes HandleNewLevel return after the label update, so a missing
		// clip plays nothing.
		if (innerAnim.GetClip(levelUpAnimName) == null)
		{
			levelUpAnimName = string.Empty;
		}

		if (innerAnim.GetClip(closeAnimName) == null)
		{
			closeAnimName = string.Empty;
		}

		playerLevel.UnregisterOnPlayerLevelChangedAfterLoading(this.OnPlayerLevelChanged);
		playerLevel.OnPlayerLevelChangedAfterLoading(this.OnPlayerLevelChanged);

		innerAnim.gameObject.SetActive(false);
	}

	private void OnEnable()
	{
		// Listens again after OnDisable; before injection there is nothing to listen to.
		if (playerLevel != null)
		{
			playerLevel.UnregisterOnPlayerLevelChangedAfterLoading(this.OnPlayerLevelChanged);
			playerLevel.OnPlayerLevelChangedAfterLoading(this.OnPlayerLevelChanged);
		}
	}

	private void OnDisable()
	{
		playerLevel.UnregisterOnPlayerLevelChangedAfterLoading(this.OnPlayerLevelChanged);
		StopAllCoroutines();
	}

	void OnPlayerLevelChanged(uint newLevel)
	{
		HandleNewLevel((int)newLevel);
	}

	void HandleNewLevel(int newLevel)
	{
		levelLabel.text = newLevel.ToString();

		if (!isAnimPlaying)
		{
			if (string.IsNullOrEmpty(levelUpAnimName))
			{
				return;
			}

			isAnimPlaying = true;
			innerAnim.gameObject.SetActive(true);
			innerAnim.Rewind();
			innerAnim.Play(levelUpAnimName);

			EventManager.Instance.PostEvent("WinTextSmall_Increment_Rank", EventAction.AddPreset, "Rank", null);
			EventManager.Instance.PostEvent("NewRank_Appear", EventAction.PlaySound);
		}
		else
		{
			// While the popup is already playing, a repeat change only refreshes the label and
			// stops the running wait, so the close delay starts over.
			StopAllCoroutines();
		}

		StartCoroutine(WaitBeforeClose());
	}
}
