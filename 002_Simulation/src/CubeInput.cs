/*
 * Keeps a per-frame snapshot of driving, fire, radar-pulse and light inputs for one cube by
 * polling the nearest IMachineControl among its ancestors. A coroutine started in Awake runs every
 * frame until the transform is gone. While no controller is found it keeps searching and reports
 * neutral input. Once one is found it copies the controller's axes and buttons, flipping the
 * forward and turning axes when their toggles are set, and callers read only the boolean
 * properties.
 */
using System.Collections;
using UnityEngine;

public sealed class CubeInput : MonoBehaviour
{
    float _inputForward;
    float _inputRight;
    float _inputUp;

    bool _inputFire;
    bool _inputFire2;
    bool _inputPulse;
    bool _toggleLights;
    bool _toggleForwardInputs;
    bool _toggleTurningInputs;

    Transform _T;

    public IMachineControl inputWrapper = null;

    public bool Forward { get { return _inputForward > 0; } }
    public bool Back    { get { return _inputForward < 0; } }
    public bool Right   { get { return _inputRight > 0; } }
    public bool Left    { get { return _inputRight < 0; } }
    public bool Up      { get { return _inputUp > 0; } }
    public bool Down    { get { return _inputUp < 0; } }
    public bool Fire    { get { return _inputFire; } }
    public bool Fire2   { get { return _inputFire2; } }
    public bool LightToggle     { get { return _toggleLights; } }
    public bool PulseAR         { get { return _inputPulse; } }
    public bool ToggleForwardInput  { get { return _toggleForwardInputs; } }
    public bool ToggleTurningInput  { get { return _toggleTurningInputs; } }

    void Awake()
    {
        _T = transform;
        TaskRunner.Instance.Run(PollMyParentForMachineControl());
    }

    void TryFindMyParentsInputWrapper()
    {
        if (_T != null)
        {
            // Stops at the first ancestor that holds a controller; if that ancestor holds several,
            // the last one listed wins.
            for (Transform test = _T.parent; test != null && inputWrapper == null; test = test.parent)
            {
                var componentsInParent = test.GetComponents<MonoBehaviour>();

                foreach (MonoBehaviour monoBehaviour in componentsInParent)
                {
                    if (monoBehaviour is IMachineControl)
                    {
                        inputWrapper = monoBehaviour as IMachineControl;
                    }

                }
            }
        }
    }

    IEnumerator PollMyParentForMachineControl()
    {

        while (_T != null)
        {

            if ( inputWrapper ==null )
            {
                TryFindMyParentsInputWrapper();

                _inputForward = 0;
                _inputRight = 0;
                _inputUp = 0;
                _inputFire = false;
                _inputFire2 = false;
                _inputPulse = false;
                _toggleLights = false;
            }
            else
            {
                _inputForward = inputWrapper.forwardAxis;
                _inputRight = inputWrapper.horizontalAxis;

                // The inversion flags change only through ToggleDirection and Reset, so they
                // persist while no controller is found.
                if (_toggleForwardInputs)
                    _inputForward *= -1;
                if (_toggleTurningInputs)
                    _inputRight *= -1;

                // Up takes priority when both up and down are held.
                if (inputWrapper.moveUpwards)
                    _inputUp = 1;
                else if (inputWrapper.moveDown)
                    _inputUp = -1;
                else
                    _inputUp = 0;
           

                // Analogue fire values count as pressed above .001.
                _inputFire = inputWrapper.fire1 > .001f;
                _inputFire2 = inputWrapper.fire2 > .001f;
                _inputPulse = inputWrapper.pulseAR;
                _toggleLights = inputWrapper.toggleLight;
            }

            yield return null;
        }
    }

    public void Reset()
    {
        // Clears only the direction inversions; the polled inputs refresh on the next frame.
        _toggleForwardInputs = false;
        _toggleTurningInputs = false;
    }

    public void ToggleDirection(bool motorised, bool steering)
    {
        // Each call flips the chosen flags, so two identical calls restore the original direction.
        if (motorised)
            _toggleForwardInputs = !_toggleForwardInputs;
        if(steering)
            _toggleTurningInputs = !_toggleTurningInputs;
    }

    public void ClearPulseAR()
    {
        // inputWrapper is dereferenced without a check, so this must run only after a controller
        // has been found. Clearing both sides stops the next poll from reading the pulse again.
        inputWrapper.pulseAR = false;
        _inputPulse = false;
    }
}
