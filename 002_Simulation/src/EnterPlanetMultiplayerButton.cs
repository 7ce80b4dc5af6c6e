/*
 * On click, clears the profile's rematch flag, then toggles the battle countdown screen.
 */
using Svelto.IoC;
using UnityEngine;

public sealed class EnterPlanetMultiplayerButton : MonoBehaviour
{	
	[Inject] internal GuiScreenManager Navigator { private get; set; }
	[Inject] internal PlayerProfile Session { private get; set; }
		
	#region Private Methods
	void OnClick()
	{
		Session.isRematching = false;
		Navigator.ToggleScreen(GuiScreens.BattleCountdown, GuiInputType.Toggle);
	}
	#endregion
}
