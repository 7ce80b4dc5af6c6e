/*
 * Command that forwards Execute to the wrapped weapon controller's __naeead7755c79b483be564ec8
 * method.
 */
using Svelto.ServiceLayer;
using Svelto.Tasks;
using UnityEngine;

internal sealed class DelegatingCommand : ICommand
{
	private WeaponController controller;

	public DelegatingCommand(WeaponController controller)
	{
		this.controller = controller;
	}

	public void Execute()
	{
		this.controller.__naeead7755c79b483be564ec8();
	}
}
