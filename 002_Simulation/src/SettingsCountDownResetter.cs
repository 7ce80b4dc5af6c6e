/*
 * Counts down from 10 seconds on the label while enabled. Once the count passes below zero, it
 * sends Cancel through a signal chain from listener on every frame and shows "Quit Settings".
 * Re-enabling restarts the count at 10.
 */
using UnityEngine;
using Svelto.Communication.SignalChain;

public sealed class SettingsCountDownResetter : MonoBehaviour
{
    public UILabel label;
    private float _cooldown = 10f;
    public Transform listener;

    void OnEnable()
    {
        _cooldown = 10f;
    }

    void Update()
    {
        if(_cooldown >= 0)
        {
            if(label != null)
            {
                // Rounding makes a count of 9.6 display as "10". A count of 0.3 displays as "0".
                label.text = Mathf.Round(_cooldown).ToString() + " HIDDEN SETTINGS";
            }
        } else
        {
            if(listener != null)
            {
                // A new chain is built and Cancel is sent every frame after expiry, until the
                // component is disabled.
                var chain = new SignalChain(listener);
                chain.Send(ButtonType.Cancel);
            }
            if(label != null)
            {
                label.text = "Quit Settings";
            }
        } 
        // Decrementing after the display means the first frame always shows the full count.
        _cooldown -= Time.deltaTime; 
    }
}
