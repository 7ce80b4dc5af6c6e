/*
 * Drives a rail gun crosshair with two variants: big while aiming, little otherwise. The
 * constructor gathers each variant's moveable sprites into marker lists and collects every sprite
 * under the transparency parents for alpha changes. It then starts in the little, not-aiming
 * state. RefreshFromData reads the crosshair settings on each call. It switches variant on an aim
 * change, then sets alpha, charge cells and the rotation of the charge indicator.
 * ApplyAccuracyOffset moves the active variant's markers using the _activeSprites list chosen by
 * the aim switch.
 */
using System.Collections.Generic;
using UnityEngine;

internal sealed class RailGunCrosshairView : CrosshairView
{
    private RailGunCrosshairInfo    _crosshairInfo;

    private UISprite[]              _bigSprites;
    private UISprite[]              _littleSprites;

    private bool                    _isAiming;

    /// <summary>
    /// The transform and transition lists for a variant are built from the same parent, so each
    /// sprite gets two markers with the same transform and starting position.
    /// </summary>
    private List<ArrowMarker>       _bigTransformSprites        = new List<ArrowMarker>();
    private List<ArrowMarker>       _littleTransformSprites     = new List<ArrowMarker>();
    private List<ArrowMarker>       _bigTransitionSprites       = new List<ArrowMarker>();
    private List<ArrowMarker>       _littleTransitionSprites    = new List<ArrowMarker>();

    internal RailGunCrosshairView(GameObject target, GameObject poolRoot, WeaponManager weaponManager, CrosshairWidget widget) : base(target, poolRoot, weaponManager, widget)
    {
        _crosshairInfo = widget.RailGunCrosshair;

        InitializeSpriteEntries();

        List<UISprite> possibleSprite = new List<UISprite>();

        for (int i = 0; i < _crosshairInfo.bigInfo.transparencyParents.Length; i++)
            possibleSprite.AddRange(_crosshairInfo.bigInfo.transparencyParents[i].GetComponentsInChildren<UISprite>(true));

        _bigSprites = possibleSprite.ToArray();

        possibleSprite = new List<UISprite>();

        for (int i = 0; i < _crosshairInfo.littleInfo.transparencyParents.Length; i++)
            possibleSprite.AddRange(_crosshairInfo.littleInfo.transparencyParents[i].GetComponentsInChildren<UISprite>(true));

        _littleSprites = possibleSprite.ToArray();

        // Only the big parent is hidden here. _isAiming starts false, so AdjustForAimState first
        // runs when aiming turns on.
        _crosshairInfo.bigParent.SetActive(false);
    }

    internal void InitializeSpriteEntries()
    {
        UISprite[] sprites = _crosshairInfo.bigInfo.moveableSpritesParent.GetComponentsInChildren<UISprite>(true);

        foreach(UISprite sprite in sprites)
        {
            _bigTransformSprites.Add(new ArrowMarker(sprite.transform, sprite, sprite.transform.localPosition));
        }

        sprites = _crosshairInfo.bigInfo.moveableSpritesParent.GetComponentsInChildren<UISprite>(true);

        foreach (UISprite sprite in sprites)
        {
            _bigTransitionSprites.Add(new ArrowMarker(sprite.transform, sprite, sprite.transform.localPosition));
        }

        sprites = _crosshairInfo.littleInfo.moveableSpritesParent.GetComponentsInChildren<UISprite>(true);

        foreach (UISprite sprite in sprites)
        {
            _littleTransformSprites.Add(new ArrowMarker(sprite.transform, sprite, sprite.transform.localPosition));
        }

        sprites = _crosshairInfo.littleInfo.moveableSpritesParent.GetComponentsInChildren<UISprite>(true);

        foreach (UISprite sprite in sprites)
        {
            _littleTransitionSprites.Add(new ArrowMarker(sprite.transform, sprite, sprite.transform.localPosition));
            // _oldColour ends up as the colour of the last little sprite.
            _oldColour = sprite.color;
        }

        _activeSprites = _littleTransformSprites;
        _activeTransitionSprite = _littleTransitionSprites;
    }

    internal override void RefreshFromData()
    {
        // UpdateAim runs first so the later steps work on the variant chosen for this refresh. The
        // charge level is floored at 0.
        int chargedCount = CrosshairSettings.GetWeaponCount();
        float maxAlpha = Mathf.Max(CrosshairSettings.GetChargeLevel(), 0f);
        int currentDisplayCount = CrosshairSettings.GetOverheatLimit();
        bool isChargedReady = CrosshairSettings.IsCharged();

        UpdateAim(CrosshairSettings.IsAvailable());
        UpdateIdlAlpha(isChargedReady);
        UpdateCount(chargedCount, currentDisplayCount);
        UpdateCrosshair(maxAlpha);
    }

    private void UpdateAim(bool isAiming)
    {
        // The early return means SetActive calls and list swaps happen only when the aim state
        // changes.
        if (_isAiming == isAiming) return;

        AdjustForAimState(isAiming);

        _isAiming = isAiming;
    }

    private void AdjustForAimState(bool isAiming)
    {
        _crosshairInfo.bigParent.SetActive(isAiming);
        _crosshairInfo.littleParent.SetActive(!isAiming);

        if (isAiming)
        {
            _activeSprites = _bigTransformSprites;
            _activeTransitionSprite = _bigTransitionSprites;
        }
        else
        {
            _activeSprites = _littleTransformSprites;
            _activeTransitionSprite = _littleTransitionSprites;
        }
    }

    private void UpdateIdlAlpha(bool isChargedReady)
    {
        // The active alpha applies when charged or aiming, and only the current variant's sprites
        // are changed.
        bool useActiveAlpha = isChargedReady || _isAiming;
        float alpha = !useActiveAlpha ? _crosshairInfo.idleAlpha : _crosshairInfo.activeAlpha;
        foreach (UISprite sprite in _isAiming ? _bigSprites : _littleSprites)
        {
            sprite.alpha = alpha;
        }
    }

    private void UpdateCount(int chargedCount, int currentDisplayCount)
    {
        RailGunCrosshairInfo.CrossHairInfo info = (_isAiming ? _crosshairInfo.bigInfo : _crosshairInfo.littleInfo);

        // Cells below chargedCount are shown. Cells below currentDisplayCount take the whole
        // charged colour, and the rest take only the RGB of the charging colour and keep their own
        // alpha. With counts 3 and 1 and four cells, cell 0 is charged, cells 1 and 2 are
        // charging, and cell 3 is hidden.
        for (int i = 0; i < info.chargedCells.Length; i++)
        {
            info.chargedCells[i].enabled = i < chargedCount;

            if (i < currentDisplayCount)
            {
                info.chargedCells[i].color = _crosshairInfo.chargedColour;
            }
            else
            {
                Color color = info.chargedCells[i].color;
                color.r = _crosshairInfo.chargingColour.r;
                color.g = _crosshairInfo.chargingColour.g;
                color.b = _crosshairInfo.chargingColour.b;
                info.chargedCells[i].color = color;
            }
        }
    }

    private void UpdateCrosshair(float durationPercentage)
    {
        RailGunCrosshairInfo.CrossHairInfo info = (_isAiming ? _crosshairInfo.bigInfo : _crosshairInfo.littleInfo);

        Quaternion rotation = info.chargeParent.transform.localRotation;
        // A level of 0 gives 90 degrees, 1 gives 0, and 0.25 gives 67.5. Values above 1 are
        // clamped, and x and y are kept.
        float zRotation = 90f * Mathf.Clamp(1f - durationPercentage, 0f, 1f);
        Vector3 eulers = rotation.eulerAngles;
        rotation = Quaternion.Euler(eulers.x, rotation.eulerAngles.y, zRotation);
        info.chargeParent.transform.localRotation = rotation;
    }

    internal override void ApplyAccuracyOffset()
    {
        foreach(ArrowMarker transSprite in _activeSprites)
        {
            // Each marker is placed from its stored rest position, so offsets do not build up
            // between calls. It moves against its own up axis by _adjustedOffset times
            // offsetAtMinAccuracy.
            transSprite.target.localPosition = (transSprite.offset - transSprite.target.up * _adjustedOffset * _crosshairInfo.offsetAtMinAccuracy);
        }
    }
}
