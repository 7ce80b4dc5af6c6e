/*
 * Command that copies six flags from its CommandData argument into a ShareFlags and sends them,
 * with three other CommandData values, through the gateway's fzb method.
 */
using Svelto.ServiceLayer;
using Svelto.Tasks;
using UnityEngine;

internal sealed class ServerRequestCommand : CommandBase, ICommand
{
	private CommandData commandData;

	private ServerGateway gateway;

	public ServerRequestCommand()
	{
	}

	[Svelto.IoC.Inject]
	internal ServerGateway Gateway
	{
		private get
		{
			return this.gateway;
		}
		set
		{
			this.gateway = value;
		}
	}

	public ICommand SetArgument<T>(T data)
	{
		// An argument that is not a CommandData leaves commandData null, so Execute throws a
		// NullReferenceException.
		this.commandData = (data as CommandData);
		return this;
	}

	public void Execute()
	{
		ShareFlags flags = new ShareFlags();
		flags.IsVisible = this.commandData.czy;
		flags.IsDirty = this.commandData.czz;
		flags.IsLocked = this.commandData.czx;
		flags.IsReady = this.commandData.czu;
		flags.IsLinked = this.commandData.czw;
		flags.IsActive = this.commandData.czv;
		this.Gateway.fzb(this.commandData.czs, this.commandData.czr, flags, this.commandData.czt);
	}
}
