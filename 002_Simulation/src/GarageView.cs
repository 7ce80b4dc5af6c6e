/*
 * Builds and runs the garage bay strip. PopulateSlots clones one thumbnail per bay from a hidden
 * template, lays them out left to right, appends the buy-new-bay button and fills the current
 * bay's header labels. Choosing the current bay's toggle button is deferred to LateUpdate, which
 * also forces a slider refresh a frame later. Button messages from the signal chain go to the
 * confirm presenter or the mediator, and a uint message reports a picked bay to the slots
 * listener, which must be set before such messages arrive. Renames are cleaned by
 * StripIllegalCharacters before reaching that same listener.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Svelto.IoC;
using Svelto.Communication.SignalChain;

public sealed class GarageView : MonoBehaviour, InjectableBehaviour, IChainListener
{
    public GameObject garageSlotObject;
    public GameObject buyNewGarageSlotObject;
    public GameObject garageSlotRoot;

    public UIPanel confirmDialog;
    public UIPanel notEnoughMoneyDialog;
    public UILabel garageSlotCostLabel;

    public UILabel currentGarageNameLabel;
    public UILabel currentRobotRatingLabel;
    public UILabel currentNumberCubesLabel;
    public UILabel bayNumberLabel;

    public UIInput robotNameInput;
    public UISlider _slider;
    public UISliderPanelMover _sliderPanel;

    /// <summary>
    /// Bay clones in bay order, followed by the buy button as the last entry, so a bay id indexes
    /// its own thumbnail.
    /// </summary>
    List<GameObject> createdSlots = new List<GameObject>();

    uint numberOfSlots;
    /// <summary>
    /// Horizontal step between thumbnails in local units.
    /// </summary>
    uint movement = 144;
    string intToStringFormat = ResourceStrings.DecodeString(-1506095691);
    public string thumbnailTierText = ResourceStrings.DecodeString(-1506096534);
    NewGarageButton newSlotButton;
    UIToggleLabelGroup garageSlotToggler;
    GameObject garageToSelect;
    /// <summary>
    /// Set when a toggle selection is pending; LateUpdate clears it once garageToSelect is known.
    /// </summary>
    bool needsLayout;
    bool isVisible = false;
    Vector3 originalLocalPosition = Vector3.zero;

    FrameworkEvents _garageMediator;
    [Inject] internal FrameworkEvents GarageMediator { private get { return _garageMediator; } set { _garageMediator = value; } }

    IRobotTier _robotTierProvider;
    [Inject] internal IRobotTier RobotTierProvider { private get { return _robotTierProvider; } set { _robotTierProvider = value; } }

    GarageConfirmPresenter _viewListener;
    internal void SetViewListener(GarageConfirmPresenter listener)   { _viewListener = listener; }
    GarageConfirmPresenter GetViewListener()                         { return _viewListener; }
    IGarageSlotsListener _slotsListener;
    internal void SetSlotsListener(IGarageSlotsListener listener)    { _slotsListener = listener; }
    IGarageSlotsListener GetSlotsListener()                          { return _slotsListener; }

    public void OnDependenciesInjected()
    {
        GarageMediator.SetGarageView(this);
        
        UIEventListener myListener = robotNameInput.GetComponent<UIEventListener>();
        myListener.onSelect = GarageMediator.OnSelect;
    }

    void OnDestroy()
    {
        // Clears the mediator's reference so it does not keep calling a destroyed view.
        GarageMediator.SetGarageView(null);
    }

    void Start()
    {
        // The template stays hidden; only its clones are shown.
        garageSlotObject.SetActive(false);
        Hide();
        // The template's position is where the first thumbnail goes.
        originalLocalPosition = garageSlotObject.transform.localPosition;
        garageSlotToggler = GetComponent<UIToggleLabelGroup>();
    }

    public void Listen<T>(T message)
    {
        if (message is ButtonType)
        {
            var button = (ButtonType) Convert.ToInt32(message);
            switch (button)
            {
                case ButtonType.Purchase:
                    GetViewListener().WatchWallet();
                    break;

                case ButtonType.Confirm:
                    GetViewListener().Purchase();
                    break;

                case ButtonType.Cancel:
                    GetViewListener().CloseConfirmation();
                    GetViewListener().CloseNotEnoughMoney();
                    break;

                case ButtonType.SelectRobot:
                    GarageMediator.GarageSelectRobot();
                    break;
            }
        }
        else if (message is uint)
        {
            // The double cast through object is needed because a generic T cannot be cast straight
            // to uint.
            var garageID = (uint)(object)message;
            GetSlotsListener().NewBayWasSelected(garageID);
        }
    }

    public void ShowSlots()
    {
        // This covers the buy button too, since it is the last created entry.
        for (int i = 0; i < createdSlots.Count; ++i)
        {
            createdSlots[i].SetActive(true);
        }
    }

    public void Show()
    {
        isVisible = true;
        gameObject.SetActive(true);
        this.confirmDialog.gameObject.SetActive(false);
        this.notEnoughMoneyDialog.gameObject.SetActive(false);

        ShowSlots();
    }

    public void Hide()
    {
        isVisible = false;
        this.gameObject.SetActive(false);
    }

    public bool IsActive()
    {
        return this.isVisible;
    }

    public void PopulateSlots(List<GarageSlotDependency> slots, uint currentGarageSlotId, uint garageSlotPrice)
    {
        try
        {
            // Unity's overloaded == makes a destroyed component equal null, so a call arriving
            // after the view was destroyed is logged and dropped.
            if (this == null || this.gameObject == null)
            {
                Telemetry.LogErrorWithStack(ResourceStrings.DecodeString(-1506096546), ResourceStrings.DecodeString(-1506096546));
                return;
            }

            ClearCreatedGarageSlots();

            numberOfSlots = (uint)slots.Count;

            var thisBayIndex = currentGarageSlotId < numberOfSlots ? (int) currentGarageSlotId : 0;
            // The slider value is saved before the strip is rebuilt and restored after the panel
            // size changes, keeping the scroll position.
            var thisBayX = _slider.value;
            var slotPosition = originalLocalPosition;
            // The toggle array has one entry per bay; an entry stays null where no matching button
            // is found.
            garageSlotToggler.buttonGOs = new UIButton[numberOfSlots];
            // Cleared so a selection from the previous build is never applied.
            this.garageToSelect = null;

            for (uint i = 0; i < numberOfSlots; ++i)
            {
                var bayIndex = (int) i;
                GameObject go = UnityEngine.Object.Instantiate(this.garageSlotObject) as GameObject;
                go.transform.parent = this.garageSlotObject.transform.parent;
                GarageSlot garageSlot = go.GetComponent<GarageSlot>();
                go.transform.localPosition = slotPosition;
                go.transform.localScale = Vector3.one;
                createdSlots.Add(go);
                // The zero-based id is sent on click, while the labels show the one-based bay
                // number.
                garageSlot.buttonBroadcaster.sendValue = i;
                garageSlot.bigLabel.text = (i + 1).ToString(intToStringFormat);
                garageSlot.smallLabel.text = (i + 1).ToString(intToStringFormat);
                garageSlot.bigLabelTitle.text = (i + 1).ToString(intToStringFormat);
                garageSlot.smallLabelTitle.text = (i + 1).ToString(intToStringFormat);
                garageSlot.robotNameLabel.text = slots[bayIndex].name;
                garageSlot.robotRatingLabel.text = thumbnailTierText + RobotTierProvider.GetRobotTierString(slots[bayIndex].robotTier);
                garageSlot.bigx2Label.enabled = slots[bayIndex].canBeRewarded;
                garageSlot.smallx2Label.enabled = slots[bayIndex].canBeRewarded;

                // Example: a template at x 0 with 3 bays places thumbnails at 0, 144 and 288,
                // leaving x at 432 for the buy button.
                slotPosition.x += movement;
                // The UIButton whose tweenTarget is the broadcaster's toggle object becomes this
                // bay's toggle entry, and for the current bay its target is kept for selection.
                UIToggleButtonBroadcaster broadcaster = GameObjectUtils.FindComponentInChildren<UIToggleButtonBroadcaster>(go);

                if (broadcaster != null)
                {
                    UIButton[] buttons = GameObjectUtils.GetComponentsRecursive<UIButton>(broadcaster.gameObject);

                    foreach (UIButton but in buttons)
                    {
                        if (broadcaster.toggleObject == but.tweenTarget.gameObject)
                        {
                            garageSlotToggler.buttonGOs[i] = but;

                            if (thisBayIndex == i)
                            {
                                garageToSelect = but.tweenTarget.gameObject;
                            }

                            break;
                        }
                    }
                }
            }

            // Selection is applied later, in LateUpdate, once garageToSelect is set.
            needsLayout = true;

            //INSTANTIATE THE LAST ONE, THAT'S THE BUTTON TO BUY GARAGESLOTS
            {
                GameObject newSlot = UnityEngine.Object.Instantiate(this.buyNewGarageSlotObject) as GameObject;
                newSlot.transform.parent = this.buyNewGarageSlotObject.transform.parent;
                newSlotButton = newSlot.GetComponent<NewGarageButton>();
                SetNewGarageSlotPrice(garageSlotPrice);
                newSlot.transform.localPosition = slotPosition;
                newSlot.transform.localScale = Vector3.one;
                createdSlots.Add(newSlot);

                // The panel width ends where the buy button sits, 432 in the example above, so the
                // slider range covers every bay.
                _sliderPanel.panelSize.x = slotPosition.x;
                _slider.value = thisBayX;
            }

            // An out-of-range current id is logged as an exception without throwing and replaced
            // by bay 0. With an empty list, slots[0] throws and the catch below logs it.
            if (currentGarageSlotId >= numberOfSlots)
            {
                currentGarageSlotId = 0;
                Debug.LogException(new Exception(ResourceStrings.DecodeString(-1506096617)));
            }

            int index = (int)currentGarageSlotId;
            Debug.Log(ResourceStrings.DecodeString(-1506096419) + currentGarageSlotId);
            SetCurrentGarageData(currentGarageSlotId, slots[index]);
        }
        catch (Exception e)
        {
            Debug.LogException(e);
        }
    }

    void LateUpdate()
    {
        if (needsLayout)
        {
            // While garageToSelect is null, needsLayout stays set and the check repeats every
            // frame.
            if (garageToSelect != null)
            {
                needsLayout = false;
                garageSlotToggler.SelectedButton(garageToSelect);
                TaskRunner.Instance.Run(forceSliderUpdate());
            }
        }
    }

    /// <summary>
    /// Waits one frame so ForceUpdate runs after this frame's toggle selection.
    /// </summary>
    IEnumerator forceSliderUpdate()
    {
        yield return null;
        _slider.ForceUpdate();
    }

    public void SetNewGarageSlotPrice(uint price)
    {
        // Does nothing before PopulateSlots has created the buy button; otherwise it writes the
        // price to every price label the button holds.
        if (newSlotButton != null)
        {
            foreach (var label in newSlotButton.newGaragePriceLabel)
            {
                label.text = price.ToString();
            }
        }
        
    }

    /// <summary>
    /// Updates both the header labels and the bay's thumbnail. garageId must index createdSlots,
    /// and the bay label shows it one-based, so id 2 shows 3 in intToStringFormat.
    /// </summary>
    public void SetCurrentGarageData(uint garageId, GarageSlotDependency garageSlotData)
    {
        string robotName = garageSlotData.name;
        string robotRating = RobotTierProvider.GetRobotTierString(garageSlotData.robotTier);
        string numCubes = garageSlotData.numberCubes.ToString();
        
        currentGarageNameLabel.text = robotName;
        currentRobotRatingLabel.text = robotRating;
        currentNumberCubesLabel.text = numCubes;

        GameObject go = createdSlots[(int)garageId];
        GarageSlot slotGO = go.GetComponent<GarageSlot>();
        slotGO.robotNameLabel.text = robotName;
        slotGO.robotRatingLabel.text = thumbnailTierText + robotRating;
        slotGO.bigx2Label.enabled = garageSlotData.canBeRewarded;
        slotGO.smallx2Label.enabled = garageSlotData.canBeRewarded;

        bayNumberLabel.text = (garageId + 1).ToString(intToStringFormat);
    }

    public void ForceUpdateCurrentSlot(uint garageId)
    {
        // Out-of-range ids are ignored; otherwise the bay's toggle selection is queued for
        // LateUpdate.
        if (garageId < numberOfSlots) 
        {
            UIButton but = garageSlotToggler.buttonGOs[garageId];
            needsLayout = true;
            garageToSelect = but.tweenTarget.gameObject;
        }
    }

    private void ClearCreatedGarageSlots()
    {
        // Destroy takes effect at the end of the frame, while the list is emptied at once so
        // rebuilding starts from an empty list.
        foreach (var garageSlot in createdSlots)
        {
            UnityEngine.Object.Destroy(garageSlot);
        }

        createdSlots.Clear();
    }

    public void ShowConfirmationDialog(uint cost)
    {
        this.confirmDialog.gameObject.SetActive(true);
        this.garageSlotCostLabel.text = cost.ToString();
    }

    public void CloseConfirmationDialog()
    {
        this.confirmDialog.gameObject.SetActive(false);
    }

    public void ShowNotEnoughMoneyDialog()
    {
        this.notEnoughMoneyDialog.gameObject.SetActive(true);
    }

    public void CloseNotEnoughMoneyDialog()
    {
        this.notEnoughMoneyDialog.gameObject.SetActive(false);
    }

    public void OnRobotNameChange()
    {
        // UIInput.current is the input that raised the change event.
        string newName = UIInput.current.value;
        newName = StripIllegalCharacters(newName);
        GetSlotsListener().SetRobotName(newName);
        // Deselecting ends editing after the name is sent.
        robotNameInput.isSelected = false;
    }

    private string StripIllegalCharacters(string newRobotNameText)
    {
        // Trimming happens first, so whatever the later replacements leave at the ends is kept.
        newRobotNameText = newRobotNameText.Trim();
        newRobotNameText = newRobotNameText.Replace(ResourceStrings.DecodeString(-1506113513), string.Empty);
        newRobotNameText = newRobotNameText.Replace(ResourceStrings.DecodeString(-1506113505), string.Empty);
        newRobotNameText = newRobotNameText.Replace(ResourceStrings.DecodeString(-1506113497), string.Empty);
        newRobotNameText = newRobotNameText.Replace(ResourceStrings.DecodeString(-1506113489), string.Empty);
        newRobotNameText = newRobotNameText.Replace(ResourceStrings.DecodeString(-1506113286), ResourceStrings.DecodeString(-1506114569));
        newRobotNameText = newRobotNameText.Replace(ResourceStrings.DecodeString(-1506096449), ResourceStrings.DecodeString(-1506114569));
        return newRobotNameText;
    }
}
