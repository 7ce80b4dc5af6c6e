/*
 * On click, selects the configured cube type if the player owns at least one, records telemetry
 * and bubbles the cube ID up the transform hierarchy. Otherwise it plays an error sound. The
 * holder and the inventory are supplied by injection.
 */
using UnityEngine;

public sealed class SetCurrentCubeTypeCommand : MonoBehaviour
{
    public CubeTypeID cube;

    Svelto.Communication.SignalChain.BubbleSignal<Svelto.Communication.SignalChain.IChainRoot> _currenCubeChain;
    ICubeHolder cubeHolder;
    CubeDepotStorage cubeList;

    void Awake()
    {
         // The signal starts from this transform, so the dispatch bubbles up through its parents.
         _currenCubeChain = new Svelto.Communication.SignalChain.BubbleSignal<Svelto.Communication.SignalChain.IChainRoot> (transform);
    }
    
    void OnClick()
    {
        // Nothing happens until the holder is injected. The inventory is read without a null check
        // once the holder exists.
        if (cubeHolder != null)
            if (cubeList.GetOwnedCount(cube) > 0)
            {
                cubeHolder.selectedCubeID = cube;
                Telemetry.ShowLevelComplete();
                _currenCubeChain.Dispatch(cube);
           }
           else Fabric.EventManager.Instance.PostEvent(AudioFabricEvent.Name(AudioFabricGameEvents.UIButtonError));

    }
    [Svelto.IoC.Inject]
    internal ICubeHolder CubeHolder
    {
        private get { return cubeHolder; }
        set { cubeHolder = value; }
    }

    [Svelto.IoC.Inject]
    internal CubeDepotStorage Inventory
    {
        private get { return cubeList; }
        set { cubeList = value; }
    }
}
