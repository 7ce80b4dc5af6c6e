/*
 * Shows repair progress as a percent label and a filled sprite, and hands itself to
 * MothershipRepairController once injected. InitializeValues must run before AddHealth or
 * InstantRepair. totalHealth must not be zero, because both the label and the fill divide by it.
 */
using Mothership;
using Svelto.IoC;
using UnityEngine;

public class MothershipHealthBarView : MonoBehaviour, InjectableBehaviour
{
    //Labels
    public UILabel healthPercentLabel;

    //Sprites
    public UISprite red;

    //Internal variables
    private int totalHealthValue;
    private int currentHealthValue;

    MothershipRepairController _repairController;
    [Inject]
    internal MothershipRepairController RepairController
    {
        private get { return _repairController; }
        set { _repairController = value; }
    }

    public void OnDependenciesInjected()
    {
        RepairController.SetHealthBarView(this);
    }

    #region Initialization
    public void InitializeValues(int currentHealth, int totalHealth)
    {
        totalHealthValue = totalHealth;
        currentHealthValue = currentHealth;

        // Integer division truncates, so 2 of 3 health shows 66%.
        healthPercentLabel.text = ((currentHealthValue * 100) / totalHealthValue) + "%";

        red.fillAmount = (float)currentHealthValue / (float)totalHealthValue;
    }

    public void InstantRepair()
    {
        // Adds exactly the missing amount, which leaves current equal to total, shows 100% and
        // fills the bar.
        AddHealth(totalHealthValue - currentHealthValue);
    }

    #endregion Initialization

    #region Public Interface
    /// <summary>
    /// The new sum is not clamped to the total.
    /// </summary>
    public void AddHealth(int health)
    {
        //Update the current health value
        currentHealthValue += health;

        //Update the percentage label
        healthPercentLabel.text = ((currentHealthValue * 100) / totalHealthValue) + "%";

        //Update the health bar
        red.fillAmount = (float)currentHealthValue / (float)totalHealthValue;
    }

    #endregion Public Interface
}
