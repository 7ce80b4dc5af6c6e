/*
 * Manages premium purchases and their countdown. After framework initialization it loads six
 * premium entries, which clears isBusy, and asks the server for any remaining time. BeginPurchase
 * waits for one wallet change, then shows a confirmation or a not-enough-money dialog.
 * ConfirmPurchase sends the request and, on the answer, sets the balance and starts the countdown.
 * Tick only decrements the timer and fires the finished event; the tick listeners hear only when a
 * countdown starts. All three requests share OnRequestFailed.
 */
using System;
using System.Runtime.CompilerServices;
using Framework.Tick;
using Mothership;
using Svelto.Context;
using Svelto.IoC;
using Svelto.ServiceLayer;
using UnityEngine;

internal sealed class PremiumPurchaseController : ITickable, IWaitForFrameworkInitialization
{
	/// <summary>
	/// isBusy starts true, so IsReady reports false until the items load or a request fails. The
	/// empty delegates allow invocation without null checks.
	/// </summary>
	public PremiumPurchaseController()
	{
		this.isBusy = true;
		this.remainingTime = default(TimeSpan);
		this.onCountdownTick = delegate { };
		this.onCountdownFinished = delegate { };
		this.onItemsLoaded = delegate { };
	}

	[MethodImpl(MethodImplOptions.Synchronized)]
	public void AddCountdownTickListener(Action<TimeSpan> listener)
	{
		this.onCountdownTick = (Action<TimeSpan>)Delegate.Combine(this.onCountdownTick, listener);
	}

	[MethodImpl(MethodImplOptions.Synchronized)]
	public void RemoveCountdownTickListener(Action<TimeSpan> listener)
	{
		this.onCountdownTick = (Action<TimeSpan>)Delegate.Remove(this.onCountdownTick, listener);
	}

	[MethodImpl(MethodImplOptions.Synchronized)]
	public void AddCountdownFinishedListener(Action listener)
	{
		this.onCountdownFinished = (Action)Delegate.Combine(this.onCountdownFinished, listener);
	}

	[MethodImpl(MethodImplOptions.Synchronized)]
	public void RemoveCountdownFinishedListener(Action listener)
	{
		this.onCountdownFinished = (Action)Delegate.Remove(this.onCountdownFinished, listener);
	}

	[MethodImpl(MethodImplOptions.Synchronized)]
	public void AddItemsLoadedListener(Action<RoundEntry[]> listener)
	{
		this.onItemsLoaded = (Action<RoundEntry[]>)Delegate.Combine(this.onItemsLoaded, listener);
	}

	[MethodImpl(MethodImplOptions.Synchronized)]
	public void RemoveItemsLoadedListener(Action<RoundEntry[]> listener)
	{
		this.onItemsLoaded = (Action<RoundEntry[]>)Delegate.Remove(this.onItemsLoaded, listener);
	}

	[Inject]
	internal IServiceRequestFactory RequestFactory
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

	[Inject]
	internal GameObjectFactory PrefabFactory
	{
		private get
		{
			return this.prefabFactory;
		}
		set
		{
			this.prefabFactory = value;
		}
	}

	[Inject]
	internal IWallet Wallet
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

	public int GetPremiumSpeed()
	{
		return this.premiumSpeed;
	}

	private void SetPremiumSpeed(int value)
	{
		this.premiumSpeed = value;
	}

	public int GetPremiumArmor()
	{
		return this.premiumArmor;
	}

	private void SetPremiumArmor(int value)
	{
		this.premiumArmor = value;
	}

	public int GetPremiumCapacity()
	{
		return this.premiumCapacity;
	}

	private void SetPremiumCapacity(int value)
	{
		this.premiumCapacity = value;
	}

	public TimeSpan GetRemainingTime()
	{
		return this.remainingTime;
	}

	public bool IsReady()
	{
		return !this.isBusy;
	}

	public bool IsCountingDown()
	{
		return this.isCountingDown;
	}

	/// <summary>
	/// Finishing needs a negative remainder, not exactly zero. Example: 1 s left and 0.6 s steps
	/// give 0.4, then -0.2, which stops the countdown and fires onCountdownFinished once.
	/// </summary>
	public void Tick(float deltaTime)
	{
		if (this.isCountingDown)
		{
			TimeSpan elapsed = TimeSpan.FromSeconds((double)deltaTime);
			this.remainingTime -= elapsed;
			if (this.remainingTime < TimeSpan.Zero)
			{
				this.isCountingDown = false;
				this.onCountdownFinished();
			}
		}
	}

	public void OnFrameworkInitialized()
	{
		this.LoadPremiumItems();
		this.RequestRemainingTime();
	}

	/// <summary>
	/// A zero TimeSpan from the server starts no countdown. Any other value starts one and notifies
	/// the tick listeners once.
	/// </summary>
	public void RequestRemainingTime()
	{
		TimeSpanRequest timeSpanRequest = this.RequestFactory.Create<TimeSpanRequest>();
		timeSpanRequest.SetAnswer(new ServiceAnswer<TimeSpan>(delegate(TimeSpan time)
		{
			if (time != TimeSpan.Zero)
			{
				this.isCountingDown = true;
				this.remainingTime = time;
				Telemetry.ShowSavePrompt();
				this.onCountdownTick(this.remainingTime);
			}
		}, new Action<ServiceBehaviour>(this.OnRequestFailed)));
		timeSpanRequest.Execute();
	}

	/// <summary>
	/// Each result entry is stored at the slot given by its azq, not by loop order. Exactly six
	/// entries are read. The mapping is result.index to speed, result.capacity to armor and
	/// result.version to capacity.
	/// </summary>
	private void LoadPremiumItems()
	{
		this.PremiumItems = new RoundEntry[6];
		IServiceCommand itemsRequest = this.RequestFactory.Create<IServiceCommand, int>(6);
		itemsRequest.SetAnswer(new ServiceAnswer<ResultBuffer>(delegate(ResultBuffer result)
		{
			for (int i = 0; i < 6; i++)
			{
				RoundEntry entry = new RoundEntry();
				entry.azn = result.items[i].azn;
				entry.azo = result.items[i].azo;
				entry.azp = result.items[i].azp;
				this.PremiumItems[result.items[i].azq] = entry;
			}
			this.SetPremiumSpeed(result.index);
			this.SetPremiumArmor(result.capacity);
			this.SetPremiumCapacity(result.version);
			this.isBusy = false;
			this.onItemsLoaded(this.PremiumItems);
		}, new Action<ServiceBehaviour>(this.OnRequestFailed)));
		itemsRequest.Execute();
	}

	/// <summary>
	/// The dialog is deferred until the wallet next reports a change.
	/// </summary>
	public void BeginPurchase(uint itemIndex)
	{
		this.selectedItemIndex = itemIndex;
		this.Wallet.AddWalletChangedListener(new Action<uint, uint>(this.OnWalletChanged));
	}

	/// <summary>
	/// Unsubscribes first, so each BeginPurchase gets at most one reaction. Without a PurchaseView
	/// nothing is shown, but the subscription is still dropped. The balance is compared with the
	/// selected entry's azo.
	/// </summary>
	private void OnWalletChanged(uint previousBalance, uint currentBalance)
	{
		this.Wallet.RemoveWalletChangedListener(new Action<uint, uint>(this.OnWalletChanged));
		if (this.PurchaseView != null)
		{
			if (currentBalance >= this.PremiumItems[this.selectedItemIndex].azo)
			{
				this.PurchaseView.ShowConfirmationDialog(this.PremiumItems[this.selectedItemIndex].azn, this.PremiumItems[this.selectedItemIndex].azo);
			}
			else
			{
				this.PurchaseView.ShowNotEnoughMoneyDialog();
			}
		}
	}

	/// <summary>
	/// Uses the index stored by BeginPurchase. The answer rebuilds the wallet balance from the
	/// first two values, sets the countdown from Duration and reports the index and the entry's azo
	/// to Telemetry.
	/// </summary>
	public void ConfirmPurchase()
	{
		this.isBusy = true;
		this.ShowLoadingIcon();
		si purchaseRequest = this.RequestFactory.Create<si, uint>(this.selectedItemIndex);
		purchaseRequest.SetAnswer(new ServiceAnswer<TimedSampleData>(delegate(TimedSampleData result)
		{
			this.isBusy = false;
			this.HideLoadingIcon();
			this.isCountingDown = true;
			this.Wallet.SetBalance(new Balance(result.Values[0], result.Values[1]));
			this.remainingTime = result.Duration;
			this.onCountdownTick(this.remainingTime);
			Telemetry.IncrementIndexedCounter(this.selectedItemIndex, this.PremiumItems[this.selectedItemIndex].azo);
		}, new Action<ServiceBehaviour>(this.OnRequestFailed)));
		purchaseRequest.Execute();
	}

	/// <summary>
	/// Clears isBusy even after a failed item load, so IsReady can report true while PremiumItems
	/// holds only null slots.
	/// </summary>
	private void OnRequestFailed(ServiceBehaviour behaviour)
	{
		ErrorWindow.ShowStandardErrorWindow(behaviour);
		this.HideLoadingIcon();
		this.isBusy = false;
	}

	public void ShowLoadingIcon()
	{
		this.loadingIcon = this.PrefabFactory.Build(Prefabs.ServiceLoadingIcon);
		this.loadingIcon.SetActive(true);
	}

	public void HideLoadingIcon()
	{
		if (this.loadingIcon != null)
		{
			UnityEngine.Object.Destroy(this.loadingIcon);
		}
	}

	public RoundEntry[] PremiumItems;

	private uint selectedItemIndex;

	private bool isBusy;

	private bool isCountingDown;

	private GameObject loadingIcon;

	private TimeSpan remainingTime;

	public BuyPremiumView PurchaseView;

	private Action<TimeSpan> onCountdownTick;

	private Action onCountdownFinished;

	private Action<RoundEntry[]> onItemsLoaded;

	private IServiceRequestFactory requestFactory;

	private GameObjectFactory prefabFactory;

	private IWallet wallet;

	private int premiumSpeed;

	private int premiumArmor;

	private int premiumCapacity;
}
