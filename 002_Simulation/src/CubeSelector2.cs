/*
 * Shows and hides the cube selector menu, and tells SelectorMediator when a cube type is picked
 * through the signal chain. It registers itself with the mediator in Start and starts hidden; each
 * Show also reports to Telemetry.
 */
using UnityEngine;
using Svelto.Communication.SignalChain;

public sealed class CubeSelector2 : MonoBehaviour, IChainListener, IChainRoot
{
    bool isActive;
    [Svelto.IoC.Inject] internal SelectorMediator Mediator { private get; set; }

    void Start()
    {
        Mediator.CubeSelector = this;
        Hide();
    }

    public void Show()
    {
        isActive = true;
        gameObject.SetActive(true);
        CubeSelectorLayout layout = gameObject.GetComponentInChildren<CubeSelectorLayout>();

        if (layout != null)
        {
            layout.ShowCubeSelector();
        }
        Telemetry.ShowPurchaseDialog();
    }

    public void Hide()
    {
        isActive = false;
        gameObject.SetActive(false);
    }

    public bool IsActive()
    {
        return isActive;
    }

    public void Listen<T>(T message)
    {
        // Messages of any other type are ignored.
        if (message is CubeTypeID)
            Mediator.OnCubeSelected();
    }
}
