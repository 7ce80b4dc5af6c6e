/*
 * Holding Escape shows the pause menu. As a chain listener, it quits the application on a
 * ButtonType Confirm message and hides the menu on Cancel.
 */
using System;
using UnityEngine;
using Svelto.Communication.SignalChain;

public sealed class SetupSplashScreenPauseMenu : MonoBehaviour, IChainListener
{
    public GameObject pauseMenuObject;

    void Update()
    {
        if (Input.GetKey(KeyCode.Escape))
        {
            pauseMenuObject.SetActive(true);
        }
    }

    public void Listen<T>(T message)
    {
        // Messages of any type other than ButtonType become null here and are ignored.
        var msg = message as ButtonType?;
        if (msg != null)
        {
            // Unwraps the nullable value so it can be compared with the enum members.
            var button = (ButtonType)Convert.ToInt32(msg);
            if (button == ButtonType.Confirm)
                Application.Quit();

            if (button == ButtonType.Cancel)
                pauseMenuObject.SetActive(false);
        }
    }
}
