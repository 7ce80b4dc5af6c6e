using UnityEngine;

internal sealed class PlasmaCrosshairWidget : CrosshairView
{
  private PlasmaCrosshairInfo _plasmaCrosshair;

  internal PlasmaCrosshairWidget(GameObject crosshair, GameObject parent, WeaponManager weaponManager, CrosshairWidget widget)
    : base(crosshair, parent, weaponManager, widget)
  {
    this._plasmaCrosshair = widget.PlasmaCrosshair;
  }

  internal override void UpdateCharge()
  {
    if (this._plasmaCrosshair.ChargeScale != null)
    {
      float charge = CrosshairSettings.GetChargeLevel();
      // The lower bound stays above zero, so the bar's y scale never becomes exactly 0.
      charge = Mathf.Clamp(charge, 0.0001f, 1f);
      // The flag latches once charge drops below full. Only code outside this method can clear it.
      if (!this._plasmaCrosshair.isCharging)
        this._plasmaCrosshair.isCharging = charge < 1f;
      Color colour = this._plasmaCrosshair.originalColour;
      // While the charged-colour timer runs, the bar is drawn full in the charged colour whatever
      // the real charge is.
      if (this._plasmaCrosshair.chargedColourTime > 0f)
      {
        this._plasmaCrosshair.chargedColourTime -= Time.deltaTime;
        colour = this._plasmaCrosshair.ChargedColour;
        charge = 1f;
      }
      else if (this._plasmaCrosshair.isCharging)
      {
        colour = this._plasmaCrosshair.ChargingColour;
      }
      for (int index = 0; index < this._plasmaCrosshair.chargeSprites.Length; ++index)
        this._plasmaCrosshair.chargeSprites[index].color = colour;
      Vector3 scale = this._plasmaCrosshair.ChargeScale.localScale;
      scale.y = charge;
      this._plasmaCrosshair.ChargeScale.localScale = scale;
    }
  }
}
