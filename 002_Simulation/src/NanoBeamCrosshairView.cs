/*
 * Nano beam crosshair view that, on each refresh after the base crosshair update, shows or hides
 * the range indicator as the crosshair settings decide.
 */
using Svelto.IoC;

using UnityEngine;

internal sealed class NanoBeamCrosshairView : CrosshairView
{
    NanoBeamCrosshairInfo nanoBeamCrosshairInfo;
    
    public NanoBeamCrosshairView(GameObject crosshair, GameObject confirmHitHolder, WeaponManager weaponManager, CrosshairWidget widget) : base(crosshair, confirmHitHolder, weaponManager, widget)
    {
        nanoBeamCrosshairInfo = widget.NanoBeamCrosshair;
    }

    internal override void Refresh()
    {
        base.Refresh();
        nanoBeamCrosshairInfo.RangeIndicator.SetActive(CrosshairSettings.ShouldDrawNanoBeamRangeIndicator());
    }
}
