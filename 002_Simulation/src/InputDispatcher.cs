/*
 * Polls named input buttons on each Execute and forwards presses to components registered by the
 * interfaces they implement. Each action has a delegate that starts as a static empty method, so
 * it can be invoked with no subscribers; RegisterComponent and UnregisterComponent add or remove a
 * component's handlers, and Execute invokes them.
 */
using UnityEngine;
using Services.Web;
using Services.Web.Messages;
using Svelto.ServiceLayer;

internal sealed class InputDispatcher : Framework.ES.IComponent, IInputPlugin
{
	System.Action<bool> _PerformBack;
	System.Action _PerformSample1;
	private System.Action _PerformSample2;
	private System.Action _PerformSample3;
	private System.Action _PerformSample4;

	public InputDispatcher()
	{
		// Seeding with the empty static methods keeps each delegate non-null even after every
		// component has been unregistered.
		_PerformBack = PerformBack;
		_PerformSample1 = PerformSample1;
		_PerformSample2 = PerformSample2;
		_PerformSample3 = PerformSample3;
		_PerformSample4 = PerformSample4;
	}

	/// <summary>
	/// Synchronized locks this instance for each add or remove.
	/// </summary>
	[System.Runtime.CompilerServices.MethodImpl(
		System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
	void AddPerformBack(System.Action<bool> action)
	{
		_PerformBack += action;
	}

	[System.Runtime.CompilerServices.MethodImpl(
		System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
	void RemovePerformBack(System.Action<bool> action)
	{
		_PerformBack -= action;
	}

	[System.Runtime.CompilerServices.MethodImpl(
		System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
	void AddSample1(System.Action action)
	{
		_PerformSample1 += action;
	}

	[System.Runtime.CompilerServices.MethodImpl(
		System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
	void RemoveSample1(System.Action action)
	{
		_PerformSample1 -= action;
	}

	[System.Runtime.CompilerServices.MethodImpl(
		System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
	void AddSample2(System.Action action)
	{
		_PerformSample2 += action;
	}

	[System.Runtime.CompilerServices.MethodImpl(
		System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
	void RemoveSample2(System.Action action)
	{
		_PerformSample2 -= action;
	}

	[System.Runtime.CompilerServices.MethodImpl(
		System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
	void AddSample3(System.Action action)
	{
		_PerformSample3 += action;
	}

	[System.Runtime.CompilerServices.MethodImpl(
		System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
	void RemoveSample3(System.Action action)
	{
		_PerformSample3 -= action;
	}

	[System.Runtime.CompilerServices.MethodImpl(
		System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
	void AddSample4(System.Action action)
	{
		_PerformSample4 += action;
	}

	[System.Runtime.CompilerServices.MethodImpl(
		System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
	void RemoveSample4(System.Action action)
	{
		_PerformSample4 -= action;
	}

	public void RegisterComponent(IInputComponent component)
	{
		// A component implementing several interfaces is subscribed to each matching action;
		// registering it twice subscribes it twice, and its handlers then run twice per event.
		if (component is ComponentBase)
		{
			_PerformBack +=
				(component as ComponentBase).OnBack;
		}
		
		if (component is IFirstActionComponent)
		{
			_PerformSample1 +=
				(component as IFirstActionComponent).OnFirstAction;
		}
		
		if (component is IThirdActionComponent)
		{
			_PerformSample3 +=
				(component as IThirdActionComponent).OnThirdAction;
		}
		
		if (component is IFourthActionComponent)
		{
			_PerformSample4 +=
				(component as IFourthActionComponent).OnFourthAction;
		}
		
		if (component is ISecondActionComponent)
		{
			_PerformSample2 +=
				(component as ISecondActionComponent).OnSecondAction;
		}
	}
	
	public void UnregisterComponent(IInputComponent component)
	{
		// Delegate removal takes out one matching subscription per call, so each Register needs
		// one Unregister; removing a handler never added leaves the list unchanged.
		if (component is ComponentBase)
		{
			_PerformBack -=
				(component as ComponentBase).OnBack;
		}
		
		if (component is IFirstActionComponent)
		{
			_PerformSample1 -=
				(component as IFirstActionComponent).OnFirstAction;
		}
		
		if (component is IThirdActionComponent)
		{
			_PerformSample3 -=
				(component as IThirdActionComponent).OnThirdAction;
		}
		
		if (component is IFourthActionComponent)
		{
			_PerformSample4 -=
				(component as IFourthActionComponent).OnFourthAction;
		}
		
		if (component is ISecondActionComponent)
		{
			_PerformSample2 -=
				(component as ISecondActionComponent).OnSecondAction;
		}
	}
	
	public void Execute()
	{
		// Back reports true on the press frame and false on release; if both happen in the same
		// frame only the press is reported, since the release is checked in the else branch.
		if (InputManager.GetInstance().GetButtonDown(ResourceStrings.DecodeString(-1506096662)))
			_PerformBack(true);
		else if (InputManager.GetInstance().GetButtonUp(ResourceStrings.DecodeString(-1506096662)))
			_PerformBack(false);

		// The first, third and fourth actions fire on the press frame only, each checked
		// independently, so several can fire in one Execute.
		if (InputManager.GetInstance().GetButtonDown(ResourceStrings.DecodeString(-1506083834)))
			_PerformSample1();

		if (InputManager.GetInstance().GetButtonDown(ResourceStrings.DecodeString(-1506083586)))
			_PerformSample3();

		if (InputManager.GetInstance().GetButtonDown(ResourceStrings.DecodeString(-1506083617)))
			_PerformSample4();
	}

	/// <summary>
	/// Empty targets that seed the delegates in the constructor.
	/// </summary>
	static void PerformBack (bool obj)
	{
	}

	static void PerformSample1 ()
	{
	}
	
	static void PerformSample2 ()
	{
	}

	static void PerformSample3 ()
	{
	}

	static void PerformSample4 ()
	{
	}
}
