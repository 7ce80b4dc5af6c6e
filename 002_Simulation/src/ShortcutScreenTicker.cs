/*
 * Polls input once per tick and turns it into a screen shortcut for GuiScreenManager. Nothing
 * happens while the manager's mode is None. In AnyKeyClear mode any key press sends
 * GuiScreens.None. Otherwise a chain of InputManager checks is tried in order, and the first that
 * succeeds picks the screen.
 */
using Framework.Tick;
using Rewired;
using UnityEngine;

internal sealed class ShortcutScreenTicker : ITickable {
    private GuiScreenManager screenManager;

    public ShortcutScreenTicker(GuiScreenManager a)
    {
        this.screenManager = a;
    }

    public void Tick(float _)
    {
        if (this.screenManager.GetShortCutMode()!=ShortCutMode.None) {
            if (this.screenManager.GetShortCutMode()==ShortCutMode.AnyKeyClear) {
                if (Input.anyKeyDown) {
                    this.screenManager.HandleShortCut(GuiScreens.None);
                }
                // This return makes AnyKeyClear exclusive: the named-screen checks below are
                // skipped even on ticks with no key press.
                return;
            }

            // Two separate inputs lead to the same dialogue, and either one is enough.
            if (InputManager.nqy().nrb(ResourceStrings.DecodeString(-1506096643))||InputManager.nqy().nrb(ResourceStrings.DecodeString(-1506096662))) {
                this.screenManager.HandleShortCut(GuiScreens.EnterPlanetDialogue);
                return;
            }

            // Each match returns at once, so if several inputs fire in one tick only the earliest
            // check in this order is handled, giving at most one HandleShortCut per tick.
            if (InputManager.nqy().nrb(ResourceStrings.DecodeString(-1506096680))) {
                this.screenManager.HandleShortCut(GuiScreens.CubeSelector);
                return;
            }

            if (InputManager.nqy().nrb(ResourceStrings.DecodeString(-1506096719))) {
                this.screenManager.HandleShortCut(GuiScreens.CubeDepot);
                return;
            }

            if (InputManager.nqy().nrb(ResourceStrings.DecodeString(-1506096725))) {
                this.screenManager.HandleShortCut(GuiScreens.TechTree);
                return;
            }

            if (InputManager.nqy().nrb(ResourceStrings.DecodeString(-1506096762))) {
                this.screenManager.HandleShortCut(GuiScreens.GalaxyCash);
                return;
            }

            if (InputManager.nqy().nrb(ResourceStrings.DecodeString(-1506093445))) {
                this.screenManager.HandleShortCut(GuiScreens.Garage);
                return;
            }

            if (InputManager.nqy().nrb(ResourceStrings.DecodeString(-1506093464))) {
                this.screenManager.HandleShortCut(GuiScreens.BuyPremium);
                return;
            }

            if (InputManager.nqy().nrb(ResourceStrings.DecodeString(-1506093500))) {
                this.screenManager.HandleShortCut(GuiScreens.Social);
                return;
            }

            if (InputManager.nqy().nrb(ResourceStrings.DecodeString(-1506111359))) {
                this.screenManager.HandleShortCut(GuiScreens.PauseMenu);
                return;
            }

            if (InputManager.nqy().nrb(ResourceStrings.DecodeString(-1506093519))) {
                this.screenManager.HandleShortCut(GuiScreens.RobotShop);
            }
        }
    }
}
