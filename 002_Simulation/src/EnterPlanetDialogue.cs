/*
 * Registers itself with the injected ScoreReceiver once dependencies arrive, starts hidden, and
 * each Show resets the boss button to the cooldown-locked look and sets a PlayerPrefs flag. After
 * showing it, callers pick the real boss state with SetBossAvailaility and fill the three optional
 * labels. The total-cooldown text comes from swapping two placeholder symbols in originalText,
 * while the other two labels use TimeFormatter.
 */
using System;
using Svelto.IoC;
using UnityEngine;

public sealed class EnterPlanetDialogue : MonoBehaviour, InjectableBehaviour
{
	/// <summary>
	/// Set only by Show and Hide, and IsActive reports this flag.
	/// </summary>
	bool isActive = false;
	[Inject]
	internal ScoreReceiver Registry { private get ; set ; }

	public GameObject bossButton;
	public GameObject tierLockedState;
	public GameObject rankMatchLockedState;
	public GameObject coolDownLockedstate;

	public UILabel cooldownTime;
	public UILabel rankMatchTimeLabel;
	public UILabel cooldownInfoLabel;

	public string cooldownTimeSymbol;
	public string cooldownUnitSymbol;

	public string hours = "hour";
	public string minutes = "minute";
	public string seconds = "second";
	
	public string originalText;
		
	#region Public methods
	public void OnDependenciesInjected()
	{
		Registry.EnterPlanetDialogue = this;
	}

	/// <summary>
	/// The dialogue stays invisible until something calls Show.
	/// </summary>
	void Start()
	{
		Hide();
	}

	public void Show()
	{
		isActive = true;
		gameObject.SetActive(true);
		// Show always falls back to cooldown-locked, so SetBossAvailaility must be called after
		// Show to unlock or pick another lock.
		SetBossAvailaility(BossButtonState.CooldownLocked);
		PlayerPrefs.SetInt("EnterPlanetDialogueConfirmed", 1);
	}

	public void Hide()
	{
		isActive = false;
		gameObject.SetActive(false);
	}

	public bool IsActive()
	{
		return isActive;
	}

	public enum BossButtonState
	{
		TierLocked,
		RankLocked,
		CooldownLocked,
		Enabled
	}
	
	public void SetBossAvailaility(BossButtonState state)
	{
		// Every UIButton on the boss object is switched together, and SetState with true applies
		// the colour at once.
		var buttons = bossButton.GetComponents<UIButton>();
		var enableButton = state == BossButtonState.Enabled;
		for (var i = 0; i < buttons.Length; ++i)
		{
			var button = buttons[i];
			button.isEnabled = enableButton;
			button.SetState(enableButton ? UIButtonColor.State.Normal : UIButtonColor.State.Disabled, true);
		}

		// At most one lock overlay is visible, and none for Enabled. Each overlay is optional and
		// skipped when unassigned.
		switch (state)
		{
			case BossButtonState.TierLocked:
				if (tierLockedState) tierLockedState.SetActive(true);
				if (rankMatchLockedState) rankMatchLockedState.SetActive(false);
				if (coolDownLockedstate) coolDownLockedstate.SetActive(false);
				break;
			case BossButtonState.RankLocked:
				if (tierLockedState) tierLockedState.SetActive(false);
				if (rankMatchLockedState) rankMatchLockedState.SetActive(true);
				if (coolDownLockedstate) coolDownLockedstate.SetActive(false);
				break;
			case BossButtonState.CooldownLocked:
				if (tierLockedState) tierLockedState.SetActive(false);
				if (rankMatchLockedState) rankMatchLockedState.SetActive(false);
				if (coolDownLockedstate) coolDownLockedstate.SetActive(true);
				break;
			case BossButtonState.Enabled:
				if (tierLockedState) tierLockedState.SetActive(false);
				if (rankMatchLockedState) rankMatchLockedState.SetActive(false);
				if (coolDownLockedstate) coolDownLockedstate.SetActive(false);
				break;
		}
	}

	/// <summary>
	/// Picks the largest whole unit that is at least one, truncating. For example, 7500 gives 2 and
	/// hours plus "s", 7199 gives 1 hour, 90 gives 1 minute and 45 gives 45 seconds. Zero or
	/// negative input takes the seconds branch with the singular unit. originalText must be
	/// non-null and both symbols non-empty, or Replace throws.
	/// </summary>
	public void SetTotalCooldownTime(int coolDownSeconds)
	{
		string theString;
		var minutesLocal = coolDownSeconds / 60;
		var hoursLocal = coolDownSeconds / 3600;


		if (hoursLocal > 0)
		{
			theString = originalText.Replace(cooldownTimeSymbol, hoursLocal.ToString());
			theString = theString.Replace(cooldownUnitSymbol, hours + (hoursLocal <= 1 ? string.Empty : "s"));
		}
		else if (minutesLocal > 0)
		{
			theString = originalText.Replace(cooldownTimeSymbol, minutesLocal.ToString());
			theString = theString.Replace(cooldownUnitSymbol, minutes + (minutesLocal <= 1 ? string.Empty : "s"));
		}
		else
		{
			theString = originalText.Replace(cooldownTimeSymbol, coolDownSeconds.ToString());
			theString = theString.Replace(cooldownUnitSymbol, seconds + (coolDownSeconds <= 1 ? string.Empty : "s"));
		}

		if (cooldownInfoLabel)
		{
			cooldownInfoLabel.text = theString;
		}
	}

	public void SetRankMatchTime(int seconds)
	{
		if (rankMatchTimeLabel) rankMatchTimeLabel.text = TimeFormatter.FormatSeconds(seconds);
	}

	public void SetCurrentCooldownTime(int seconds)
	{
		if (cooldownTime) cooldownTime.text = TimeFormatter.FormatElapsedTime(seconds);
	}
	#endregion
}
