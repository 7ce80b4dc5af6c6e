/*
 * On click, toggles the practice mode screen through the injected screen manager.
 */
using Svelto.IoC;
using UnityEngine;

public sealed class EnterPlanetSinglePlayerButton : MonoBehaviour
{	
	[Inject] internal GuiScreenManager Navigator { private get; set; }
		
	#region Private Methods
	void OnClick()
	{
		Navigator.ToggleScreen(GuiScreens.PracticeMode, GuiInputType.Toggle);
	}
	#endregion
}
