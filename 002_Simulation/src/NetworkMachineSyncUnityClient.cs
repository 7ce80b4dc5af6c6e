/*
 * On Awake, registers itself with NetworkRoot. It hands machine data that arrives by RPC from the
 * server to the injected ClientMachineSyncService.
 */
using UnityEngine;
using Svelto.IoC;

public sealed class NetworkMachineSyncUnityClient : MonoBehaviour
{
	void Awake()
	{
        NetworkRoot.Instance().SetObservedComponent(this);
	}

    /// <summary>
    /// This name must match the RPC name the server sends.
    /// </summary>
    [RPC]
    void ReceiveIndividualMachineDataFromServer(byte[] data)
	{
		MachineSync.ReceiveData (data);
	}

	//external dependency
	[Inject] 
    internal ClientMachineSyncService MachineSync { private get { return _machineSync; } 
                                                     set { _machineSync = value;} }
	ClientMachineSyncService _machineSync;
}
