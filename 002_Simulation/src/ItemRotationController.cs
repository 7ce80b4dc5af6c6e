/*
 * Tracks a set of WeaponController items and hands out timed claims on them. Each change to the
 * set picks a cooldown from a static per-level table and redraws two random groups of items, one
 * with a token and one without. UpdateFromObject runs the frame logic: it finds the owner's
 * IMachineControl once, counts down the cooldown and a second timer, and refills the groups when
 * both are empty. TryClaimItem grants a token claim once the cooldown has run out, which restarts
 * the cooldown on the next update and arms the tokenless group; tokenless items can then be
 * claimed after the second timer ends.
 */
using UnityEngine;

sealed class ItemRotationController : FireTiming
{
    /// <summary>
    /// Static, so SetSharedSpeed and GetSharedSpeed read and write one value shared by every
    /// instance.
    /// </summary>
    public static float sharedSpeed = 0;

    /// <summary>
    /// Cooldown per item count: with n items the entry at min(n, Length) - 1 is used, so counts
    /// past the table's end reuse its last entry.
    /// </summary>
    static private float[] MinDistancePerLevel;
    static private float HalfCapacityTime;

    float m_MinDistance;

    System.Collections.Generic.List<WeaponController> m_spawnedMines = new System.Collections.Generic.List<WeaponController>();
    Svelto.DataStructures.FasterList<WeaponController> m_spawnedShipsWithToken = new Svelto.DataStructures.FasterList<WeaponController>();
    Svelto.DataStructures.FasterList<WeaponController> m_spawnedShipsWithoutToken = new Svelto.DataStructures.FasterList<WeaponController>();

    /// <summary>
    /// Remaining cooldown in seconds, lowered by frame time on each update; a token claim needs it
    /// at or below zero.
    /// </summary>
    float m_capacity = 0.01f;
    /// <summary>
    /// Counts down from HalfCapacityTime after each token claim; tokenless claims wait for it to
    /// reach zero.
    /// </summary>
    float m_HalfCapacityTimer;

    /// <summary>
    /// Set by a token claim and consumed on the next update, which restarts the cooldown there
    /// rather than inside TryClaimItem.
    /// </summary>
    bool m_GainedOwnership;
    bool m_HalfTimerActive;
    bool m_PointerPassed = false;
    /// <summary>
    /// Marks a claim made since the last update; cleared on each update, so GetChanged reports only
    /// that window.
    /// </summary>
    bool m_Exhausted;

    /// <summary>
    /// Both events start with a no-op handler, so raising them needs no null check.
    /// </summary>
    event System.Action onMineSpawned = () => { };
    event System.Action onMinesEmpty = () => { };

    IMachineControl m_controller;

    public ItemRotationController()
    {
        // Gives the static table an empty default so its Length and the index math work before
        // SetDistanceSteps is called; with it empty the cooldown stays zero.
        if (MinDistancePerLevel == null)
            MinDistancePerLevel = new float[0];
    }

    public void AddOnAllRemoved(System.Action callback)
    {
        onMinesEmpty += callback;
    }

    public void RemoveOnAllRemoved(System.Action callback)
    {
        onMinesEmpty -= callback;
    }

    public void AddOnFirstAdded(System.Action callback)
    {
        onMineSpawned += callback;
    }

    public void RemoveOnFirstAdded(System.Action callback)
    {
        onMineSpawned -= callback;
    }

    public void SetMachineControl(IMachineControl control)
    {
        m_controller = control;
    }

    IMachineControl GetController()
    {
        return m_controller;
    }                                  

    public static float[] GetDistanceSteps()
    {
        return MinDistancePerLevel;
    }

    public static void SetDistanceSteps(float[] array)
    {
        MinDistancePerLevel = array;
    }

    public static void SetCooldownDuration(float time)
    {
        HalfCapacityTime = time;
    }

    public float GetMinDistance()
    {
        return m_MinDistance;
    }

    public int GetMinesCount()
    {
        return m_spawnedMines.Count;
    }

    public int GetItemTotal()
    {
        return m_spawnedMines.Count;
    }

    public void SetSharedSpeed(float speed)
    {
        sharedSpeed = speed;
    }

    public float GetSharedSpeed()
    {
        return sharedSpeed;
    }

    public bool IsAlwaysEnabled()
    {
        return true;
    }

    public bool GetWasFiring()
    {
        return m_PointerPassed;
    }

    public bool GetChanged()
    {
        return m_Exhausted;
    }

    public float GetFillRatio()
    {
        // Zero capacity is a full ratio, also with a zero min distance, where the division would
        // give NaN; Clamp01 keeps the ratio in range for positive values.
        if (m_capacity == 0f)
            return 1f;
        // Example: capacity 0.5 of a 2 second cooldown gives 1 - 0.25 = 0.75; a negative capacity
        // pushes the result past 1, which clamps to 1.
        return Mathf.Clamp01(1 - m_capacity / m_MinDistance);
    }

    public void ResetState()
    {
            
    }

    public void OnIndexChanged(int pointerId)
    {
    }

    public void UpdateFromObject(GameObject ownerGameObject)
    {
        // The controller is looked up lazily; if none is found the update is skipped and the
        // lookup is retried on the next call.
        if (GetController() == null)
            GetComponent(ownerGameObject);

        if (GetController() == null)
            return;

        UpdateTimers();
    }
         
    void UpdateTimers()
    {
        // Both counters keep falling below zero while idle, so claims only check their sign.
        m_capacity -= Time.deltaTime; 
        m_HalfCapacityTimer -= Time.deltaTime;

        // The cooldown restarts from the current min distance one update after the token claim,
        // and every item in the tokenless group is armed.
        if (m_GainedOwnership)
        {
            m_GainedOwnership = false;
            m_capacity = m_MinDistance;
            for (int i = 0; i < m_spawnedShipsWithoutToken.Count; i++)
            {
                m_spawnedShipsWithoutToken[i].IsArmed = true;
            }
        }         
                                   
        // GetWasFiring stays true after a claim until the fire input is released.
        if (GetController().fire1 < 0.1f)
        {
            m_PointerPassed = false;
        }

        m_Exhausted = false;

        // A fresh draw cancels the half timer, so the new tokenless group can't be claimed until
        // the next token claim restarts it.
        if(SpawnShips())
            m_HalfTimerActive = false;
    }

    private void GetComponent(GameObject ownerGameObject)
    {
        var components = ownerGameObject.GetComponents<MonoBehaviour>();
        foreach (var c in components)
        {
            if (c is IMachineControl)
            {
                SetMachineControl(c as IMachineControl);
                break;
            }
        }
    }

    public void AddItem(WeaponController ship)
    {
        MinedShip(ship);
    }

    void MinedShip(WeaponController ship)
    {
        // Checked before adding, so the event fires only on the move from zero items to one.
        if (GetMinesCount() == 0)
        {
            onMineSpawned();                      
        }

        m_spawnedMines.Add(ship);    

        UpdateSpawnDistance();
    }

    public void PointerRemoved(WeaponController ship)
    {
        UnMinedShip(ship);
    }

    void UnMinedShip(WeaponController ship)
    {
        m_spawnedMines.Remove(ship);

        UpdateSpawnDistance();

        if (GetMinesCount() == 0)
        {
            onMinesEmpty();
        }
    }

    internal System.Collections.Generic.List<WeaponController> GetActiveItems()
    {
        return m_spawnedMines;
    }

    void UpdateSpawnDistance()
    {
        // Example: 4 items and a 3 entry table give index 3 and the third entry; no items give a
        // zero cooldown.
        int damageIndex = Mathf.Min(m_spawnedMines.Count, MinDistancePerLevel.Length);
        if (damageIndex == 0)
            m_MinDistance = 0;
        else
            m_MinDistance = MinDistancePerLevel[damageIndex - 1];

        // A shorter cooldown takes effect at once; a longer one does not extend a countdown
        // already running.
        if (m_capacity > m_MinDistance)
        {
            m_capacity = m_MinDistance;
        }

        // Clearing both groups makes SpawnShips redraw from the current set, so removed items drop
        // out of them.
        m_spawnedShipsWithToken.Clear();                     
        m_spawnedShipsWithoutToken.Clear();
        SpawnShips();
    }

    public bool TryClaimItem(WeaponController ship)
    {
        return CheckPointToSpawnMap(ship);
    }

    bool CheckPointToSpawnMap(WeaponController ship)
    {
        bool spawnedMines = false;

        if (m_capacity <= 0f)
        {
            if (m_spawnedShipsWithToken.Contains(ship))
            {
                m_spawnedShipsWithToken.Remove(ship);
                m_GainedOwnership = true;
                m_HalfTimerActive = true;
                // Only the half timer is set here; the cooldown itself restarts on the next update
                // through m_GainedOwnership.
                m_HalfCapacityTimer = HalfCapacityTime;      
                spawnedMines = true;
            }
        }
        else
        {
            if (m_HalfCapacityTimer <= 0f)
            {
                if (m_HalfTimerActive && m_spawnedShipsWithoutToken.Contains(ship))
                {
                    m_spawnedShipsWithoutToken.Remove(ship);
                    spawnedMines = true;
                }
            }
        }

        if (spawnedMines)
        {
            m_PointerPassed = true; 
            m_Exhausted = true;
        }

        return spawnedMines;
    }

    bool SpawnShips()
    {
        bool spawnedShips = false;

        if (m_spawnedShipsWithoutToken.Count == 0 && m_spawnedShipsWithToken.Count == 0)
        {
            if (m_spawnedMines.Count > 0)
            {
                WeaponController ship;
                // Only as many items as the table has entries take part, and the token group gets
                // the larger share. Example: 5 items and a 3 entry table give mineSize 3, half 1,
                // rest 2.
                int mineSize = Mathf.Min(m_spawnedMines.Count, MinDistancePerLevel.Length);

                int half = mineSize / 2;
                int rest = mineSize - half;

                m_spawnedShipsWithToken.Clear();
                m_spawnedShipsWithoutToken.Clear();

                // Random picks repeat until enough distinct items are found; this ends because
                // rest plus half equals mineSize, which never exceeds the item count.
                while (m_spawnedShipsWithToken.Count < rest)
                {
                    var ts = m_spawnedMines[UnityEngine.Random.Range(0, m_spawnedMines.Count)];
                    if (!m_spawnedShipsWithToken.Contains(ts))
                        m_spawnedShipsWithToken.Add(ts);
                }

                while (m_spawnedShipsWithoutToken.Count < half)
                {
                    ship = m_spawnedMines[UnityEngine.Random.Range(0, m_spawnedMines.Count)];

                    if (!m_spawnedShipsWithToken.Contains(ship) && !m_spawnedShipsWithoutToken.Contains(ship)) 
                        m_spawnedShipsWithoutToken.Add(ship);
                }                             

                spawnedShips =  true;
            } 
        }

        return spawnedShips;
    }      
}
