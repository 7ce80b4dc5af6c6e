using System.Collections.Generic;
using Svelto.IoC;
using UnityEngine;


sealed class AudioStateController2 : InjectableBehaviour
{
    int _numberOfMachinesThatDetectedMe = 0;

    bool _isConnectedMusicOn = false;
	float _countDown;
	float _foreignCountDown;

	[Inject]
	public GameStateService Config { private get; set; }

	[Inject]
	public IItemService Registry { private get; set; }

    public void OnDependenciesInjected()
	{
        _validationOfUserMachine();
    }

    /// <summary>
    /// The local machine and other machines get different audio callbacks; the counter tracks how
    /// many machines are currently connected.
    /// </summary>
    void _validationOfUserMachine()
	{
        int iLocalMachineID1 = MachineCatalog.GetCurrentIndex();

        HashSet<int> machineNetIds = MachineCatalog.GetDistinctIndices();

        foreach (int j in machineNetIds)
        {
            if (j == iLocalMachineID1)
            {
                Registry.bmq(j, _localPlayerEnters);

                // Leaving lowers the count that entering raised and updates the connected music.
                Registry.bmu(j, delegate {

                    _numberOfMachinesThatDetectedMe--;

                    _manageLocalMachineLifeState();

                    Fabric.EventManager.Instance.PostEvent("Player_Destroyed", Fabric.EventAction.PlaySound);
                });

                Registry.bmw(j, _machineDetachedCube);

                Registry.bmy(j, delegate
                {
                    Fabric.EventManager.Instance.PostEvent("Player_Destroyed", Fabric.EventAction.PlaySound);
                });

                Registry.bms(j, delegate
                {
                    // The 2 second countdown keeps repeated explosion events from replaying the
                    // cue; _countDown starts at 0, so the first event plays.
                    if (_countDown <= 0)
                    {
                        TaskRunner.Instance.Run(coWaitThenSwitchPastGarageMan());
                        Fabric.EventManager.Instance.PostEvent("Player_Destroyed", Fabric.EventAction.PlaySound);
                    }
                });
            }
            else
            {
                Registry.bmq(j, delegate {
                    
                    _numberOfMachinesThatDetectedMe++;

                    _manageLocalMachineLifeState();

                    Fabric.EventManager.Instance.PostEvent("foreignMachineTrigger", Fabric.EventAction.PlaySound); });
                Registry.bmu(j, delegate {

                    _numberOfMachinesThatDetectedMe--;

                    _manageLocalMachineLifeState();

                    Fabric.EventManager.Instance.PostEvent("foreignMachineDetachDeath", Fabric.EventAction.PlaySound); });

                Registry.bmw(j, delegate { Fabric.EventManager.Instance.PostEvent("foreignMachineTrigger", Fabric.EventAction.PlaySound); });
                Registry.bmy(j, _foreignMachineWentMissing);

                Registry.bms(j, _foreignMachineFinalExplosion);
            }
        }
    }

    System.Collections.IEnumerator coWaitThenSwitchPastGarageMan()
    {
        _countDown = 2f;

        while ((_countDown -= Time.deltaTime) > 0) yield return null;

    }

    void _foreignMachineFinalExplosion()
    {
        if (_foreignCountDown <= 0)
        {
            TaskRunner.Instance.Run(coSwitchGarageMan());
            Fabric.EventManager.Instance.PostEvent("foreignMachineDetachDeath", Fabric.EventAction.PlaySound);
        }
    }

    System.Collections.IEnumerator coSwitchGarageMan()
    {
        _foreignCountDown = 2f;

        while ((_foreignCountDown -= Time.deltaTime) > 0) yield return null;

    }

    void _localPlayerEnters()
    {
        _numberOfMachinesThatDetectedMe++;

        _manageLocalMachineLifeState();

        Fabric.EventManager.Instance.PostEvent("Player_Enters_Machine", Fabric.EventAction.PlaySound);
    }

    void _machineDetachedCube()
    {
        Fabric.EventManager.Instance.PostEvent("Player_Enters_Machine", Fabric.EventAction.PlaySound);
    }

    void _foreignMachineWentMissing()
    {
        Fabric.EventManager.Instance.PostEvent("foreignMachineCubeDeath", Fabric.EventAction.PlaySound);
    }

    /// <summary>
    /// Connected music starts when the count first goes above zero and stops when it returns to
    /// zero, never posting twice in a row.
    /// </summary>
    void _manageLocalMachineLifeState()
    {
        if (_numberOfMachinesThatDetectedMe > 0)
        {
            if (!_isConnectedMusicOn)
            {
                Fabric.EventManager.Instance.PostEvent("Music_Connected", Fabric.EventAction.PlaySound);
                _isConnectedMusicOn = true;
            }
        }
        else if (_isConnectedMusicOn)
        {
            Fabric.EventManager.Instance.PostEvent("Music_Connected", Fabric.EventAction.StopSound);
            _isConnectedMusicOn = false;
        }
    }
}
