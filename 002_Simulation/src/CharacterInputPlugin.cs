/*
 * Turns per-frame input readings into an InputCharacterData value and hands it to every registered
 * CharacterInputComponent. A cursor-mode switch sets two gates, whether it arrives through the
 * constructor's OnSwitch handler or a direct OnCursorModeChanged call. When allInputEnabled is
 * true, every axis and button gets through; when only mouseInputEnabled is true, just the two
 * mouse axes get through. Execute reads the InputManager values on each call and fills the data
 * object only for the gates that are open. It always invokes the listeners, so they receive an
 * empty data object while input is gated off.
 */
using System;
using Framework.ES;
using UnityEngine;

internal sealed class CharacterInputPlugin : IComponent, IInputPlugin
{
    /// <summary>
    /// Set only by the cursor-mode mapping; when true it also opens the mouse axes in Execute.
    /// </summary>
    private bool allInputEnabled;

    private bool mouseInputEnabled;

    /// <summary>
    /// Highest whole 0.1 step already reported for the zoom-in reading; reset to 0 when that
    /// reading returns to zero.
    /// </summary>
    private int zoomInSteps;

    /// <summary>
    /// Same as zoomInSteps, for the zoom-out reading.
    /// </summary>
    private int zoomOutSteps;

    /// <summary>
    /// Starts with an empty delegate, so Execute can invoke it without a null check even after
    /// every component is unregistered.
    /// </summary>
    private System.Action<InputCharacterData> onCharacterInput = delegate { };

    public CharacterInputPlugin(ICursorMode cursorMode)
    {
        this.allInputEnabled = true;
        this.mouseInputEnabled = true;
        // LockAllInput opens every input and LockNoKeyInput opens only the mouse axes. Because
        // both flags are cleared first, any other mode closes both gates.
        cursorMode.OnSwitch += delegate(Mode mode)
        {
            this.allInputEnabled = false;
            this.mouseInputEnabled = false;
            if (mode == Mode.LockAllInput)
            {
                this.allInputEnabled = true;
                return;
            }
            if (mode == Mode.LockNoKeyInput)
            {
                this.mouseInputEnabled = true;
            }
        };
    }

    /// <summary>
    /// Applies the same mapping as the constructor's OnSwitch handler, for callers that push the
    /// mode directly.
    /// </summary>
    public void OnCursorModeChanged(Mode mode)
    {
        this.allInputEnabled = false;
        this.mouseInputEnabled = false;
        if (mode == Mode.LockAllInput)
        {
            this.allInputEnabled = true;
            return;
        }
        if (mode == Mode.LockNoKeyInput)
        {
            this.mouseInputEnabled = true;
        }
    }

    public void RegisterComponent(IInputComponent component)
    {
        // Components of any other type are ignored; registering the same component twice
        // subscribes its handler twice.
        if (component is CharacterInputComponent)
        {
            this.onCharacterInput += new System.Action<InputCharacterData>((component as CharacterInputComponent).HandleCharacterInput);
        }
    }

    public void UnregisterComponent(IInputComponent component)
    {
        if (component is CharacterInputComponent)
        {
            // A new delegate over the same target and method compares equal, so this removes one
            // earlier subscription of that component.
            this.onCharacterInput -= new System.Action<InputCharacterData>((component as CharacterInputComponent).HandleCharacterInput);
        }
    }

    public void Execute()
    {
        InputCharacterData input = new InputCharacterData();
        if (this.allInputEnabled || this.mouseInputEnabled)
        {
            float num = InputManager.nqy().nqz(ResourceStrings.DecodeString(-1506112872));
            if (num != 0f)
            {
                input.Set(CharacterInputAxis.MOUSE_X, num);
            }
            float num2 = InputManager.nqy().nqz(ResourceStrings.DecodeString(-1506112885));
            if (num2 != 0f)
            {
                input.Set(CharacterInputAxis.MOUSE_Y, num2);
            }
        }
        if (this.allInputEnabled)
        {
            float num3 = InputManager.nqy().nqz(ResourceStrings.DecodeString(-1506112642));
            if (num3 != 0f)
            {
                input.Set(CharacterInputAxis.HORIZONTAL, num3);
            }
            float num4 = InputManager.nqy().nqz(ResourceStrings.DecodeString(-1506112659));
            if (num4 != 0f)
            {
                input.Set(CharacterInputAxis.VERTICAL, num4);
            }
            bool jumpPressed = InputManager.nqy().nrf(ResourceStrings.DecodeString(-1506112674));
            if (jumpPressed)
            {
                input.Set(CharacterInputAxis.JUMP, 1f);
            }
            bool crouchPressed = InputManager.nqy().nrf(ResourceStrings.DecodeString(-1506112701));
            if (crouchPressed)
            {
                input.Set(CharacterInputAxis.CROUCH, 1f);
            }
            bool pulsePressed = InputManager.nqy().nrf(ResourceStrings.DecodeString(-1506112714));
            if (pulsePressed)
            {
                input.Set(CharacterInputAxis.PULSE_AR, 1f);
            }
            bool lightPressed = InputManager.nqy().nrf(ResourceStrings.DecodeString(-1506112712));
            if (lightPressed)
            {
                input.Set(CharacterInputAxis.TOGGLE_LIGHT, 1f);
            }
            float num5 = InputManager.nqy().nqz(ResourceStrings.DecodeString(-1506112747));
            if (num5 != 0f)
            {
                input.Set(CharacterInputAxis.FIRE_1, num5);
            }
            float num6 = InputManager.nqy().nqz(ResourceStrings.DecodeString(-1506112744));
            // Unlike the other readings, FIRE_2 is set even when the value is zero.
            input.Set(CharacterInputAxis.FIRE_2, num6);
            float num7 = InputManager.nqy().nqz(ResourceStrings.DecodeString(-1506112757));
            if (num7 != 0f)
            {
                input.Set(CharacterInputAxis.ZOOM_IN_OUT, num7);
            }
            float num8 = InputManager.nqy().nqz(ResourceStrings.DecodeString(-1506112518));
            if (num8 != 0f)
            {
                // Converts the analog reading into 0.1-wide steps and reports a single +1 zoom
                // only when a higher step is reached. A reading of 0.35 gives floor(3.5) = 3,
                // which emits once if the stored step was 2 and then stays silent while the
                // reading holds at 0.35.
                int num9 = Mathf.FloorToInt(num8 / 0.1f);
                if (num9 > this.zoomInSteps)
                {
                    input.Set(CharacterInputAxis.ZOOM_IN_OUT, 1f);
                    this.zoomInSteps = num9;
                }
            }
            else
            {
                this.zoomInSteps = 0;
            }
            float num10 = InputManager.nqy().nqz(ResourceStrings.DecodeString(-1506112532));
            if (num10 != 0f)
            {
                // Mirror of the zoom-in logic with -1; it runs after the zoom-in check in the same
                // call.
                int num11 = Mathf.FloorToInt(num10 / 0.1f);
                if (num11 > this.zoomOutSteps)
                {
                    input.Set(CharacterInputAxis.ZOOM_IN_OUT, -1f);
                    this.zoomOutSteps = num11;
                }
            }
            else
            {
                this.zoomOutSteps = 0;
            }
            bool spotPressed = InputManager.nqy().nrf(ResourceStrings.DecodeString(-1506112547));
            if (spotPressed)
            {
                input.Set(CharacterInputAxis.SPOT, 1f);
            }
            bool reloadPressed = InputManager.nqy().nrf(ResourceStrings.DecodeString(-1506112574));
            if (reloadPressed)
            {
                input.Set(CharacterInputAxis.RELOAD, 1f);
            }
            bool selectCubePressed = InputManager.nqy().nrf(ResourceStrings.DecodeString(-1506112587));
            if (selectCubePressed)
            {
                input.Set(CharacterInputAxis.SELECT_CUBE, 1f);
            }
        }
        this.onCharacterInput(input);
    }
}
