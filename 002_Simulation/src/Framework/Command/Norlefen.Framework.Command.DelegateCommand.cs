/*
 * Wraps a parameterless delegate as an ICommand; Execute invokes it, and a null delegate throws
 * there.
 */
namespace Framework.Command
{
	public class DelegateCommand : ICommand
	{
		public delegate void ToExecute();

		private DelegateCommand.ToExecute _lambda;

		public DelegateCommand(DelegateCommand.ToExecute lambda)
		{
			this._lambda = lambda;
		}

		public void Execute()
		{
			this._lambda();
		}
	}
}
