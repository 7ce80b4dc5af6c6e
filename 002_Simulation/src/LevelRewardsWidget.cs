/*
 * Fills and animates the end-of-match rewards panel. Once injected it registers itself with the
 * service loader; on Start it caches its child Animation and hides itself until
 * PlayShowAnimations. SetValues takes the final RP award and tp, divides out the multipliers
 * already applied to them, and shows each stage side by side for a standard and a premium account.
 * It also dims the column that does not match the current player. PlayHideAimations plays the
 * closing clip and calls back once the clip's length has passed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using Fabric;
using Svelto.IoC;

public sealed class LevelRewardsWidget : MonoBehaviour, InjectableBehaviour
{
	public UILabel StandartAccountLabel; 
	public UILabel PremiumAccountLabel; 

	public GameObject TotalX2BonusPanel;
	public UILabel RPX2BonusValue;
    public UILabel RPX2BonusPremium;
    public UILabel TTX2BonusValue;
    public UILabel TTX2BonusPremium;

	public UILabel VictoryLabel;
	public UILabel DefeatLabel;
	public UILabel DestroyedLabel;

	public GameObject RankedPanel;

	public UILabel DamageValue;
	public UILabel DefendingValue;
	public UILabel ProtectionValue;
	public UILabel KillValue;
	public UILabel AssistValue;
	public UILabel ScoutValue;
	public UILabel BaseCaptureValue;

	public UILabel CurrentTierLabel1;
	public UILabel CurrentTierLabel2;
	public UILabel RPCollectedValue;
    public UILabel RPCollectedPremium;
	public UILabel KillChainTitle;
	public UILabel KillChainValue;
    public UILabel KillChainPremium;
	public UILabel NoobBonusTitleLabel;
	public UILabel NoobBonusValue;
    public UILabel NoobBonusPremium;
    public UISprite NoobBonusRPSprite;
    public UILabel BaseCapturePremium;
    public UISprite BaseCaptureRPSprite;
	public UILabel WinBonusTitle;
	public UILabel WinBonusValue;
    public UILabel WinBonusPremium;
    public UISprite WinBonusRPSprite;

	public UILabel TotalValue;
    public UILabel TotalPremium;

	public UILabel TechPointsValue;
    public UILabel TechPointsPremium;
    
    public GameObject ScoutingBonusPanel;
    public UILabel ScoutingBonusValue;
    public UILabel ScoutingBonusPremium;
    
    public GameObject DefendTheBaseBonusPanel;
    public UILabel DefendTheBaseBonusValue;
    public UILabel DefendTheBaseBonusPremium;
    
    public GameObject AssistBonusPanel;
    public UILabel AssistBonusValue;
    public UILabel AssistBonusPremium;
    
    public GameObject ProtectTeamMateBonusPanel;
    public UILabel ProtectTeamMateBonusValue;
    public UILabel ProtectTeamMatePremium;

	public UILabel UnderdogBonus;
    public UILabel additionalPremiumRpBasicPlayer;
    public UILabel additionalPremiumRpPremiumPlayer;

    public UILabel premiumSummaryLabel;
    public UILabel receivedPremiumPlayersListLabel;

    /// <summary>
    /// Colour given to the labels of the account column that does not apply to the current player.
    /// </summary>
    public Color InactiveColor;

	public bool AudioPlayNoobBonus;

	public string openingAnimationName = "Open";
	public string closingAnimationName = "Close";

	private Animation innerAnimation;
	/// <summary>
	/// True from PlayShowAnimations until Hide; playing the closing clip alone does not clear it.
	/// </summary>
	private bool isActive;

	private ServiceLoader serviceLoader;
    private PremiumPurchaseController premiumService;

	[Inject]
	internal ServiceLoader Presenter
	{
		private get
		{
			return this.serviceLoader;
		}
		set
		{
			this.serviceLoader = value;
		}
	}

	[Inject]
	internal PremiumPurchaseController AccountBonuses
	{
		private get
		{
			return this.premiumService;
		}
		set
		{
			this.premiumService = value;
		}
	}

    public void OnDependenciesInjected()
    {
        serviceLoader.WidgetLevelRewardsWidget = this;
    }

	private void Start()
	{
		this.innerAnimation = base.GetComponentInChildren<Animation>();
		// Hiding here means the panel first appears through PlayShowAnimations.
		base.gameObject.SetActive(false);
	}

	private void OnDisable()
	{
		// Stopping coroutines drops any pending closing wait, so a callback given to
		// PlayHideAimations never runs if the panel is disabled before the clip ends.
		base.StopAllCoroutines();
	}

	public bool IsActive()
	{
		return this.isActive;
	}

	public void PlayShowAnimations()
	{
		base.gameObject.SetActive(true);
		EventManager.Instance.PostEvent("WinTextSmall_fade_in", EventAction.PlaySound);
		this.innerAnimation.Play(this.openingAnimationName);
		this.isActive = true;
	}

	public void PlayHideAimations(Action onAnimationEndCallback)
	{
		EventManager.Instance.PostEvent("WinTextSmall_fade_out", EventAction.PlaySound);
		this.innerAnimation.Play(this.closingAnimationName);
		// The wait lasts exactly the closing clip's length; the object stays active afterwards
		// until the caller hides it.
		base.StartCoroutine(this.IE_WaitForClosingAnimationEnd(this.innerAnimation[this.closingAnimationName].length, onAnimationEndCallback));
	}

	private IEnumerator IE_WaitForClosingAnimationEnd(float timeOut, Action onAnimationEndCallback)
	{
		yield return new WaitForSeconds(timeOut);

		onAnimationEndCallback();

		yield break;
	}

	public void Hide()
	{
		base.gameObject.SetActive(false);
		this.isActive = false;
	}

	public void SetValues(ResultType result, uint totalRPAward, uint destroyedCubesCPU, uint defendCPU, uint protectionCPU, uint killCount, uint assistCount, uint scoutCount, uint baseCaptureCount, float underdogBonus, uint tp, bool firstWin, bool wasRanked, List<string> premiumPlayers, string currentTier)
    {
        try
        {
            var currentPlayer = ServerConnector.GetInstance().GetUserId();
            // Premium status depends on whether the current user id appears in premiumPlayers; the
            // same strings are later shown as the list of other premium players.
            bool isPremium = premiumPlayers.Contains(currentPlayer);

            //Basic account setup
            float basicPlayerbonus = 1f; //no bonus
            //Premium account setup
            float premiumPlayerBonus = 1f + AccountBonuses.GetPremiumSpeed() * 0.01f;
            if (isPremium)
            {
                basicPlayerbonus = premiumPlayerBonus;
            }
            // The count passed here still includes the current player when premium, because the
            // removal happens only later.
            float teamBonus = GetTotalTeamBonus(premiumPlayers.Count, isPremium, AccountBonuses.GetPremiumArmor(), AccountBonuses.GetPremiumCapacity());
            float doubleRewardMultiplier = 1f;
            if (firstWin)
            {
                // A first win doubles the awards, so the doubling is divided out of the base
                // values below.
                doubleRewardMultiplier = 2f;
            }

            this.VictoryLabel.gameObject.SetActive(result == ResultType.Win);
            this.DefeatLabel.gameObject.SetActive(result == ResultType.Loss);
            this.DestroyedLabel.gameObject.SetActive(result == ResultType.Destroyed);

            this.DamageValue.text = destroyedCubesCPU.ToString();
            this.DefendingValue.text = defendCPU.ToString();
            this.ProtectionValue.text = protectionCPU.ToString();
            this.KillValue.text = killCount.ToString();
            this.AssistValue.text = assistCount.ToString();
            this.ScoutValue.text = scoutCount.ToString();
            this.BaseCaptureValue.text = baseCaptureCount.ToString();

            // The bonus arrives as a multiplier, so 1.25 is shown as 0.25.
            this.UnderdogBonus.text = (underdogBonus - 1f).ToString();

            this.CurrentTierLabel1.text = currentTier;
            this.CurrentTierLabel2.text = currentTier;

            this.TotalX2BonusPanel.SetActive(firstWin);
            this.RankedPanel.SetActive(wasRanked);

            //Change label colors
            if (isPremium)
            {
                StandartAccountLabel.color = InactiveColor;
                TotalValue.color = InactiveColor;
                TechPointsValue.color = InactiveColor;
                RPX2BonusValue.color = InactiveColor;
                TTX2BonusValue.color = InactiveColor;
                additionalPremiumRpBasicPlayer.color = InactiveColor;
            }
            else
            {
                PremiumAccountLabel.color = InactiveColor;
                TotalPremium.color = InactiveColor;
                TechPointsPremium.color = InactiveColor;
                RPX2BonusPremium.color = InactiveColor;
                TTX2BonusPremium.color = InactiveColor;
                additionalPremiumRpPremiumPlayer.color = InactiveColor;
            }

            //Set values
            float adjustedRP = (float)totalRPAward / (basicPlayerbonus * teamBonus * doubleRewardMultiplier);
            TotalValue.text = Mathf.RoundToInt(adjustedRP).ToString();
            TotalPremium.text = Mathf.RoundToInt(adjustedRP * premiumPlayerBonus).ToString();

            // Base value with the team bonus kept: 110 and 165 in the example above.
            adjustedRP = (float)totalRPAward / (basicPlayerbonus * doubleRewardMultiplier);
            additionalPremiumRpBasicPlayer.text = Mathf.RoundToInt(adjustedRP).ToString();
            additionalPremiumRpPremiumPlayer.text = Mathf.RoundToInt(adjustedRP * premiumPlayerBonus).ToString();

            // Value with the team bonus and doubling kept: 220 and 330 in the example, so a
            // premium player's premium figure equals the award.
            adjustedRP = (float)totalRPAward / (basicPlayerbonus);
            RPX2BonusValue.text = Mathf.RoundToInt(adjustedRP).ToString();
            RPX2BonusPremium.text = Mathf.RoundToInt(adjustedRP * premiumPlayerBonus).ToString();

            // tp has no team bonus, so only the premium and first-win multipliers are divided out;
            // the X2 pair below keeps the doubling.
            adjustedRP = (float)tp / (basicPlayerbonus * doubleRewardMultiplier);
            TechPointsValue.text = Mathf.RoundToInt(adjustedRP).ToString();
            TechPointsPremium.text = Mathf.RoundToInt(adjustedRP * premiumPlayerBonus).ToString();

            adjustedRP = (float)tp / (basicPlayerbonus);
            TTX2BonusValue.text = Mathf.RoundToInt(adjustedRP).ToString();
            TTX2BonusPremium.text = Mathf.RoundToInt(adjustedRP * premiumPlayerBonus).ToString();

            // prepare premium players list
            premiumPlayers.Remove(currentPlayer); //do not show current player
            var premiumPlayersNames = new StringBuilder();

            for (int i = 0; i < premiumPlayers.Count; i++)
            {
                premiumPlayersNames.Append(premiumPlayers[i]);
                if (i < premiumPlayers.Count - 1)
                {
                    premiumPlayersNames.Append(", ");
                }
            }

            // With no other premium players, the label keeps whatever text it had before.
            if (premiumPlayers.Count > 0)
            {
                receivedPremiumPlayersListLabel.text = premiumPlayersNames.ToString();    
            }
        }
        catch (Exception ex)
        {
            Debug.Log(ex.Message);
        }
	}

    /// <summary>
    /// Each premium player in the match adds multiplier percent, and only a standard account is
    /// capped at maxBonusValue. For example, 4 players at 5 give 20; a cap of 15 gives 1.15 for a
    /// standard account, while a premium account gets 1.20.
    /// </summary>
    float GetTotalTeamBonus(int premCount, bool isPrem, int multiplier, int maxBonusValue)
    {
        int basicBonus = multiplier * premCount;
        if (!isPrem)
        {
            basicBonus = Math.Min(basicBonus, maxBonusValue);
        }
        return 1.0f + basicBonus * 0.01f;
    }

	private void PlayNoobBonusSound()
	{
		EventManager.Instance.PostEvent("HUD_NoobBonus_Active", EventAction.PlaySound);
	}

	private void PlayEasyModeBonusSound()
	{
	}

	private void PlayBaseCaptureSound()
	{
		EventManager.Instance.PostEvent("HUD_Self_Destruction", EventAction.PlaySound);
	}
}
