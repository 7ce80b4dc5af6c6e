/*
 * Reports a lost game to a service request built from the injected factory, with the loss reason
 * wrapped in a LoseReasonHolder. Success does nothing further. Failure opens an error window from
 * the service's error details.
 */
using System;
using Svelto.IoC;
using Svelto.ServiceLayer;

internal sealed class LoseGameCommand : ICommand
{
	private LoseType m_lostType;

	private IServiceRequestFactory m_serviceRequestFactory;

	private PremiumPurchaseController m_gameState;

	/// <summary>
	/// The reason is only stored here; nothing is sent until Execute.
	/// </summary>
	public LoseGameCommand(LoseType lostType)
	{
		this.m_lostType = lostType;
	}

	[Inject]
	public IServiceRequestFactory RequestFactory
	{
		private get
		{
			return this.m_serviceRequestFactory;
		}
		set
		{
			this.m_serviceRequestFactory = value;
		}
	}

	[Inject]
	public PremiumPurchaseController GameState
	{
		private get
		{
			return this.m_gameState;
		}
		set
		{
			this.m_gameState = value;
		}
	}

	public void Execute()
	{
		IServiceInjector serviceRequest = this.RequestFactory.Create<IServiceInjector, LoseReasonHolder>(new LoseReasonHolder(this.m_lostType));
		// The answer callbacks are attached before Execute, so they are in place when the request
		// completes.
		serviceRequest.SetAnswer(new ServiceAnswer(new Action(this.OnSuccess), new Action<ServiceBehaviour>(this.OnFailure)));
		serviceRequest.Execute();
	}

	private void OnSuccess()
	{
	}

	private void OnFailure(ServiceBehaviour behaviour)
	{
		// Title and body come from the failed service behaviour, the third value is a decoded
		// resource string, and behaviour.Retry is handed to the window.
		ErrorWindow.ShowErrorWindow(new GenericErrorData(behaviour.errorTitle, behaviour.errorBody, ResourceStrings.DecodeString(-1506112093), behaviour.Retry));
	}
}
