/*
 * Spins a jammer cube's top faster the more enemy radars target its machine, and plays a sound
 * when the first one arrives. It looks up its machine's cube-instance ID in Start, then counts
 * radar entered and left events for that ID only. It stays registered with the jammer tracker
 * while enabled.
 */
using UnityEngine;


public class CubeRadarJammer : MonoBehaviour 
{
    public Transform top;
	
    int enemyRadarCount;
	float currentRotationSpeed;
    float step;
    int myCubeInstanceID;

    public float power = 2;
    float currentPower;
    public float minSpeed = 180;
    public float maxSpeed = 1080;

    bool effectsMachineSubscribed;
    bool cubeInstanceIDsubscribed;

    [Svelto.IoC.Inject] internal GameStateService Registry { private get; set; }
    [Svelto.IoC.Inject] internal RadarJammerTracker Registrar { private get; set; }
    [Svelto.IoC.Inject] internal RadarEventHub EventBus { private get; set; }

    void OnClientCubeInstanceAdded(int id, CubeEnemyRadar radar)
    {
        if (id == myCubeInstanceID)
        {
            enemyRadarCount++;
            // The sound plays only when the count goes from zero to one, and only if the machine
            // is on screen.
            if (enemyRadarCount == 1 && Registry.IsCubeInstanceOnScreen(id))
            {
                Fabric.EventManager.Instance.PostEvent(ResourceStrings.DecodeString(-1506108106), Fabric.EventAction.PlaySound, null, this.gameObject);
            }
            
            UpdateSpeed();
        }
    }

    void OnClientCubeInstanceRemived(int id, CubeEnemyRadar radar)
    {
        if (id == myCubeInstanceID)
        {
            enemyRadarCount--;
            UpdateSpeed();
        }
    }

	void Start () 
	{
        currentPower = power;

        currentRotationSpeed = 0;

        // Splits the speed range into nine steps so that counts 1 to 10 span minSpeed to maxSpeed;
        // with the defaults, a step is 100.
        step = (maxSpeed - minSpeed) / 9.0f;

        GameObject root = GameObjectUtils.FindRootObject(transform);
        myCubeInstanceID = Registry.GetCubeInstanceID(root);
        cubeInstanceIDsubscribed = Registry.IsCubeInstanceInSights(myCubeInstanceID);

        effectsMachineSubscribed = true;

        // Unity calls OnEnable before Start, while the flag is still false, so the first
        // subscription happens here instead.
        OnEnable();
	}
	
	void Update () 
	{
		top.Rotate(-Vector3.up * currentRotationSpeed * Time.deltaTime, Space.Self);
	}

    public float GetPower()
    {
        return currentPower;
    }

    void UpdateSpeed()
    {
        int radarCount = Mathf.Min(enemyRadarCount, 10);

        // With the defaults, 3 radars give 180 + 100 * 2 = 380 degrees per second, and 10 or more
        // give 1080. A count of zero or below stops the spin.
        currentRotationSpeed = enemyRadarCount <= 0 ? 0 : minSpeed + step * (radarCount - 1);
    }

    void OnDisable()
    {
        if (effectsMachineSubscribed)
        {
            Registrar.RemoveJammer(myCubeInstanceID, cubeInstanceIDsubscribed, this);
            EventBus.RemoveRadarEnteredListener(OnClientCubeInstanceAdded);
            EventBus.RemoveRadarLeftListener(OnClientCubeInstanceRemived);
        }
    }

    void OnEnable()
    {
        if (effectsMachineSubscribed)
        {
            Registrar.AddJammer(myCubeInstanceID, this);
            EventBus.AddRadarEnteredListener(OnClientCubeInstanceAdded);
            EventBus.AddRadarLeftListener(OnClientCubeInstanceRemived);
        }
    }
}
