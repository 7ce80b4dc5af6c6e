/*
 * On click, toggles to no screen, then runs a sandbox start command built from the injected config
 * flags.
 */
using Svelto.IoC;
using UnityEngine;

public sealed class EnterPlanetSandboxButton : MonoBehaviour
{		
	[Inject] internal ConfigFlags Context { private get; set; }
	[Inject] internal GuiScreenManager Navigator { private get; set; }
	#region Private Methods
	void OnClick()
	{
		Navigator.ToggleScreen(GuiScreens.None, GuiInputType.Toggle);
		var command = new SandboxStartCommand(Context);
		command.Execute();
	}
	#endregion
}
