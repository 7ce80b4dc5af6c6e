/*
 * Hands the inspector-set garage camera position and target to the mediator once, right after
 * injection; later edits to these fields are not sent.
 */
using UnityEngine;
using Svelto.IoC;

public sealed class GarageData2 : MonoBehaviour, InjectableBehaviour
{
    public Vector3 garageCameraPosition = new Vector3(-0.75f, 4f, 7f);
    public Vector3 garageCameraTarget = new Vector3(3, 0.2f, 3);

    FrameworkEvents _garageMediator;
    [Inject] internal FrameworkEvents GarageMediator { private get { return _garageMediator; } set { _garageMediator = value; } }

    public void OnDependenciesInjected()
    {
        GarageMediator.SetGarageCameraPosition(garageCameraPosition);
        GarageMediator.SetGarageCameraTarget(garageCameraTarget);
    }
}
