/*
 * Tracks a coin purchase by remembering the wallet balance when it starts, then checks on each
 * wallet-changed event whether the balance has risen. When it has, it reports the amount and an
 * estimated price and invokes the stored callback. WaitForBalanceChange arms polling that Tick
 * drives, refreshing the wallet every 10 time units up to 120 times until the rise is seen.
 * BeginPurchase must come before WaitForBalanceChange so that the baseline balance and amount are
 * set.
 */
using System;

internal sealed class CoinPurchaseController : InjectableBehaviour, Framework.Tick.ITickable
{
	private uint currentBalance;

	private uint balanceAtPurchase;

	private uint remainingRefreshes;

	private float refreshTimer;

	private uint pendingAmount;

	private System.Action onBalanceIncreased;

	private Mothership.IWallet wallet;

	private Svelto.ServiceLayer.IServiceRequestFactory requestFactory;

	public CoinPurchaseController()
	{
	}

	[Svelto.IoC.Inject]
	public Mothership.IWallet Wallet
	{
		private get
		{
			return this.wallet;
		}

		set
		{
			this.wallet = value;
		}
	}

	[Svelto.IoC.Inject]
	public Svelto.ServiceLayer.IServiceRequestFactory RequestFactory
	{
		private get
		{
			return this.requestFactory;
		}

		set
		{
			this.requestFactory = value;
		}
	}

	public void OnDependenciesInjected()
	{
		this.Wallet.AddWalletChangedListener(delegate(uint previous, uint current)
		{
			this.currentBalance = current;
			this.CheckPurchaseCompleted();
		});
	}

	public void BeginPurchase(uint amount)
	{
		this.balanceAtPurchase = this.currentBalance;
		this.pendingAmount = amount;
	}

	public void WaitForBalanceChange(System.Action callback)
	{
		if (this.balanceAtPurchase == this.currentBalance)
		{
			// Polling starts only when no increase has been seen yet; otherwise the callback waits
			// for a later wallet-changed event.
			this.remainingRefreshes = 120U;
		}
		this.onBalanceIncreased = callback;
	}

	public void ClearCallback()
	{
		this.onBalanceIncreased = null;
	}

	private void CheckPurchaseCompleted()
	{
		// pendingAmount is cleared below, so each purchase is reported and called back at most
		// once.
		if (this.balanceAtPurchase < this.currentBalance && this.pendingAmount > 0U)
		{
			Telemetry.SetProgressValue(this.pendingAmount, this.GetPriceForAmount(this.pendingAmount));
			this.remainingRefreshes = 0U;
			this.pendingAmount = 0U;
			if (this.onBalanceIncreased != null)
			{
				this.onBalanceIncreased();
			}
		}
	}

	/// <summary>
	/// Piecewise-linear price that is continuous at each tier edge; for example 45000 falls in the
	/// 25000 tier and gives 19.95 + 20 × 0.5 = 29.95, while 150000 or more scales at 79.95 per
	/// 150000.
	/// </summary>
	private float GetPriceForAmount(uint amount)
	{
		float result;
		if (amount >= 150000U)
		{
			result = amount / 150000f * 79.95f;
		}
		else
		{
			if (amount >= 65000U)
			{
				float fraction = (amount - 65000f) / 85000f;
				float price = 39.95f + 39.999996f * fraction;
				return price;
			}
			if (amount >= 25000U)
			{
				float fraction2 = (amount - 25000f) / 40000f;
				float price2 = 19.95f + 20f * fraction2;
				return price2;
			}
			if (amount >= 10000U)
			{
				float fraction3 = (amount - 10000f) / 15000f;
				float price3 = 9.95f + 10.000001f * fraction3;
				return price3;
			}
			if (amount >= 4500U)
			{
				float fraction4 = (amount - 4500f) / 5500f;
				float price4 = 4.95f + 5f * fraction4;
				return price4;
			}
			result = amount / 4500f * 4.95f;
		}
		return result;
	}

	public void RefreshAndCharge(System.Action onRefreshed, uint amount)
	{
		this.Wallet.RefreshBalance(onRefreshed);
		Telemetry.SetProgressValue(amount, this.GetPriceForAmount(amount));
	}

	public void Tick(float deltaTime)
	{
		if (this.remainingRefreshes > 0U)
		{
			// A zero timer triggers an immediate refresh, and the early return keeps that call's
			// time from being subtracted.
			if (this.refreshTimer <= 0f)
			{
				this.refreshTimer = 10f;
				this.Wallet.RefreshBalance();
				this.remainingRefreshes -= 1U;
				return;
			}
			this.refreshTimer -= deltaTime;
		}
	}
}
