/*
 * Command that, when executed, passes the float carried by its argument to the injected navigation
 * service's hqk method.
 */
using Svelto.ServiceLayer;
using Svelto.Tasks;
using UnityEngine;

internal sealed class NavigateToTargetCommand : CommandBase, ICommand
{
	private GameStateService2 navigation;

	private FloatValueSerializer data;

	public NavigateToTargetCommand()
	{
	}

	[Svelto.IoC.Inject]
	public GameStateService2 Navigation
	{
		private get
		{
			return this.navigation;
		}
		set
		{
			this.navigation = value;
		}
	}

	public ICommand SetArgument<T>(T value)
	{
		// An argument that is not a FloatValueSerializer leaves data null, and Execute then
		// throws.
		this.data = (value as FloatValueSerializer);
		return this;
	}

	public void Execute()
	{
		this.Navigation.hqk(this.data.Value);
	}
}
