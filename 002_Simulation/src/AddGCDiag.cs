/*
 * Hides the assigned panel when a ButtonType message with value GetGCYes or GetGCNo arrives
 * through the signal chain; other message types and values are ignored.
 */
using UnityEngine;
using Svelto.Communication.SignalChain;
using Svelto.IoC;
using System;

public sealed class AddGCDiag : MonoBehaviour, IChainListener
{
    public UIPanel panel;
    
    void Start()
    {
    }

    #region IChainListener implementation

    public void Listen<T>(T message)
    {
        if (message is ButtonType)
        {
            // Convert.ToInt32 reads the boxed enum through IConvertible to get its integer value.
            ButtonType type = (ButtonType)Convert.ToInt32(message);

            if (type == ButtonType.GetGCYes)
            {
                panel.gameObject.SetActive(false);
            }

            if (type == ButtonType.GetGCNo)
            {
                panel.gameObject.SetActive(false);
            }
        }
    }

    #endregion
}
