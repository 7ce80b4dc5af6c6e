/*
 * Shows repair status. After injection it registers with MothershipRepairController and subscribes
 * to its repair started and finished events. It then starts with the object and all labels hidden
 * but the auto-repair-on panel active. Those events later show and hide that panel, and OnDestroy
 * removes both listeners so the controller keeps no callbacks to a destroyed display. Start moves
 * the display above the transform from DrivingSeatTracker when one exists.
 */
using Fabric;
using Svelto.IoC;
using Svelto.Context;
using UnityEngine;

public sealed class RepairTimerDisplay : MonoBehaviour, InjectableBehaviour
{
    public UILabel repairCostOnLabel;

    public UILabel repairCostOffLabel;

    public UILabel pushRLabel;

    public GameObject autoRepairOffPanel;

    public UILabel autorepairLabel;

    public UISprite autorepairSprite;

    public GameObject autoRepairOnPanel;
    private MothershipRepairController repairService;
    private DrivingSeatTracker repairTimerSource;
    [Inject]
    internal MothershipRepairController RepairService
    {
        private get
        {
            return repairService;
        }
        set
        {
            repairService = value;
        }
    }
    [Inject]
    internal DrivingSeatTracker RepairTimerSource
    {
        private get
        {
            return repairTimerSource;
        }
        set
        {
            repairTimerSource = value;
        }
    }
    public void OnDependenciesInjected()
    {
        RepairService.SetRepairTimerDisplay(this);
        RepairService.AddRepairStartedListener(OnRepairStarted);
        RepairService.AddRepairFinishedListener(OnRepairFinished);
        base.gameObject.SetActive(false);
        autoRepairOffPanel.SetActive(false);
        autoRepairOnPanel.SetActive(true);
        repairCostOnLabel.gameObject.SetActive(false);
        repairCostOffLabel.gameObject.SetActive(false);
        pushRLabel.gameObject.SetActive(false);
        autorepairLabel.gameObject.SetActive(false);
        autorepairSprite.gameObject.SetActive(false);
    }
    private void OnDestroy()
    {
        RepairService.RemoveRepairFinishedListener(OnRepairFinished);
        RepairService.RemoveRepairStartedListener(OnRepairStarted);
    }
    private void OnRepairStarted()
    {
        autoRepairOnPanel.SetActive(true);
    }

    private void OnRepairFinished()
    {
        autoRepairOnPanel.SetActive(false);
    }
	private void Start()
	{
        var seatTransform = RepairTimerSource.GetSeatTransform();
        if (seatTransform != null)
        {
            // Vector3.up lifts the display one world unit above the seat, so a seat at (2,0,5)
            // puts it at (2,1,5). With no seat, the display keeps its scene position.
            base.transform.position = seatTransform.position + Vector3.up;
        }
    }
}
