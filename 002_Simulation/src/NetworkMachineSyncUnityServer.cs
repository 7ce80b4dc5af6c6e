/*
 * On Awake, registers itself with NetworkRoot. It sends machine data to every peer through an RPC
 * named after the client's receiving method.
 */
using UnityEngine;
using Svelto.IoC;

public sealed class NetworkMachineSyncUnityServer : MonoBehaviour
{
	void Awake()
	{
        NetworkRoot.Instance().SetObservedComponent(this);
	}

    public void SendData(byte[] data)
	{
		networkView.RPC("ReceiveIndividualMachineDataFromServer", RPCMode.All, data);
	}
	
	/// <summary>
	/// This is declared so the RPC also resolves here, because RPCMode.All includes the sender, and
	/// it ignores the data.
	/// </summary>
	[RPC]
	void ReceiveIndividualMachineDataFromServer(byte[] data)
	{
		//I do NOT need server data on server
	}

	//external dependency
	[Inject] 
    internal ServerMachineSyncService ServerMachineSync { private get { return _serverMachineSync; } 
                                                     set { _serverMachineSync = value;} }
	ServerMachineSyncService _serverMachineSync;
}
