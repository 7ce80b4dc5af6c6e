/*
 * Switches a widget off and applies the premium colour while the injected
 * PremiumPurchaseController reports a countdown, and reverses both otherwise. The state is read
 * after injection and on each enable; OnEnable skips it until Premium is injected.
 */
using Svelto.IoC;
using UnityEngine;

public class PlatoonListPremiumToggle : MonoBehaviour, InjectableBehaviour
{
	[Inject]
	internal PremiumPurchaseController Premium { private get; set; }

	private void OnEnable()
	{
		if (this.Premium != null)
		{
			this.updatePremiumState();
		}
	}

	public void OnDependenciesInjected()
	{
		this.updatePremiumState();
	}

	private void updatePremiumState()
	{
		if (this.Premium.IsCountingDown())
		{
			this.widgetToTurnOff.enabled = false;
			this.widgetToColourInPremium.color = this.premium;
		}
		else
		{
			this.widgetToTurnOff.enabled = true;
			this.widgetToColourInPremium.color = this.notPremium;
		}
	}

	public UIWidget widgetToTurnOff;

	public UIWidget widgetToColourInPremium;

	public Color notPremium = new Color(0.1137f, 0.2314f, 0.3608f);

	public Color premium = new Color(0.1137f, 0.2314f, 0.3608f);
}
