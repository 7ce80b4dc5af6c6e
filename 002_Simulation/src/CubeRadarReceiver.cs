/*
 * Watches for tracked enemy radar units within range of this receiver and spins its inner sphere
 * while one is in range, playing a sound on first detection. A receiver registers with the tracker
 * only when its machine is on screen; otherwise it destroys itself in Start.
 */
using UnityEngine;
using System.Collections.Generic;

public sealed class CubeRadarReceiver : MonoBehaviour 
{
    public float range;
    public Transform innerSphere;
    public float rotatingSpeed = 180;
    bool subscribedToEffectsmachine;

    static int uniqueID;
    int instanceID;
    float detectionRange;
    int cubeInstanceID;
    bool jammerDetected;
    Vector3 rotationSpeed;

    [Svelto.IoC.Inject] internal GameStateService Registry { private get; set; }
    [Svelto.IoC.Inject] internal EnemyRadarTracker Hub { private get; set; }

	void Start () 
	{
        // The static counter gives each receiver a different starting value, which staggers their
        // range checks across frames.
        instanceID = uniqueID;
        uniqueID += 1;
        detectionRange = range;
        GameObject root = GameObjectUtils.FindRootObject(transform);
        cubeInstanceID = Registry.GetCubeInstanceID(root);

        rotationSpeed = new Vector3(0, -rotatingSpeed, 0);

        if (Registry.IsCubeInstanceOnScreen(cubeInstanceID))
            Hub.RegisterReceiver(this);
        else
            Destroy(this);

        subscribedToEffectsmachine = true;
	}
    
    void Update()
    {
        ControlJammer();
        UpdateRotation();
    }

    public float GetRange()
    {
        return detectionRange;
    }

    void ControlJammer()
    {
        // instanceID doubles as a frame counter: checks start once it passes 30 and repeat every
        // frame while a radar stays in range, and the counter resets to 0 when none is. A receiver
        // starting at 0 waits 31 frames before its first check; one starting at 31 or higher
        // checks on its first frame.
        if (instanceID > 30)
        {
            List<CubeEnemyRadar> currentJammers = Hub.GetTrackedEnemies();
            for (int i = 0; i < currentJammers.Count; i++)
            {
                float diff = (transform.position - currentJammers[i].vertTrans.position).sqrMagnitude;
                // Comparing squared distances avoids a square root per radar.
                bool inRange = diff < detectionRange * detectionRange;
                
                if (inRange)
                {
                    SetJammerDetection(true);
                    return;
                }
            }

            instanceID = 0;
            SetJammerDetection(false);
        }
        else
        {
            instanceID++;
        }
    }

    void SetJammerDetection(bool result)
    {
        // The sound plays only on the change from undetected to detected.
        if(jammerDetected != result)
        {
            if (result)
            {
                Fabric.EventManager.Instance.PostEvent(ResourceStrings.DecodeString(-1506108115), Fabric.EventAction.PlaySound, null, this.gameObject);
            }
        }
        jammerDetected = result;
    }

    void UpdateRotation()
    {
        if (jammerDetected)
        {
            innerSphere.Rotate(rotationSpeed * Time.deltaTime, Space.Self);
        }
    }

    void OnEnable()
    {
        // The flag skips the OnEnable call that Unity makes before Start, which itself registers
        // the receiver or destroys it.
        if (subscribedToEffectsmachine && Registry.IsCubeInstanceOnScreen(cubeInstanceID))
            Hub.RegisterReceiver(this);
    }

    void OnDisable()
    {
        if (subscribedToEffectsmachine && Registry.IsCubeInstanceOnScreen(cubeInstanceID))
            Hub.UnregisterReceiver(this);
    }

}
