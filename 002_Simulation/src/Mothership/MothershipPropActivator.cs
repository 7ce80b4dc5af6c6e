/*
 * Switches the hub between the ship, garage and robot shop props and keeps the labels on them up
 * to date. Awake points the three current-prop fields at the normal props. The first size-level
 * change repoints them at the mega props and swaps whichever props are visible. The switch and
 * leave methods always act on the current props, pan or reset the camera, show or hide avatars and
 * then tell FrameworkEvents that the application state changed.
 */
using System;
using Mothership;
using Svelto.IoC;
using UnityEngine;

namespace Mothership
{
    public sealed class MothershipPropActivator : MonoBehaviour, InjectableBehaviour
    {
        public GameObject mothershipProp;
        public GameObject garageProp, robotShopProp;
        public GameObject megaShipProp, megaGarageProp, megaRobotShopProp;

        /// <summary>
        /// These hold the prop set in use; every show, hide and IsMothershipActive check goes
        /// through these fields.
        /// </summary>
        private GameObject currentShipProp, currentGarageProp, currentShopProp;

        public Transform cameraTarget;
        private string formatString;

        public UILabel[] BayNumberLabels;
        public UILabel[] RobotNameLabels;

        public int numberDigits = 2;

        void Awake()
        {
            currentShipProp = mothershipProp;
            currentGarageProp = garageProp;
            currentShopProp = robotShopProp;
        }
        void Start()
        {
            // With numberDigits 2 this is "D2", which pads bay numbers to two digits; for example,
            // 5 becomes "05".
            formatString = "D" + numberDigits.ToString();
        }

        FrameworkEvents _frameworkEvents;
        [Inject]
        internal FrameworkEvents PropRegistry
        {
            private get { return _frameworkEvents; }
            set { _frameworkEvents = value; }
        }
        ViewRegistry _viewRegistry;
        [Inject]
        internal ViewRegistry ViewRegistry
        {
            private get { return _viewRegistry; }
            set { _viewRegistry = value; }
        }
        MothershipSizeTracker _sizeTracker;
        [Inject]
        internal MothershipSizeTracker ShipStateEvents
        {
            private get { return _sizeTracker; }
            set { _sizeTracker = value; }
        }
        CameraRig _cameraRig;
        [Inject]
        internal CameraRig CameraRig
        {
            private get { return _cameraRig; }
            set { _cameraRig = value; }
        }
        AvatarVisibilityController _avatarVisibilityController;
        [Inject]
        internal AvatarVisibilityController PropSwitchService
        {
            private get { return _avatarVisibilityController; }
            set { _avatarVisibilityController = value; }
        }

        public void OnDependenciesInjected()
        {
            PropRegistry.OnEnterMothershipState(this);
            ViewRegistry.Register(this);
            ShipStateEvents.AddLevelListener(new Action<uint>(OnSizeLevelChanged));
        }

        void OnDestroy()
        {
            if (ShipStateEvents != null)
                ShipStateEvents.RemoveLevelListener(new Action<uint>(OnSizeLevelChanged));
        }

        void OnSizeLevelChanged(uint level)
        {
            // Only megaShipProp and megaGarageProp are checked, so megaRobotShopProp must also be
            // assigned whenever these two are. Any level value triggers the swap, and nothing
            // swaps back.
            if (megaShipProp != null && megaGarageProp != null)
            {
                // Each normal prop that is visible is replaced by its mega counterpart, so the
                // screen keeps showing the same area.
                if (mothershipProp.activeSelf)
                {
                    mothershipProp.SetActive(false);
                    megaShipProp.SetActive(true);
                }

                if (garageProp.activeSelf)
                {
                    garageProp.SetActive(false);
                    megaGarageProp.SetActive(true);
                }

                if (robotShopProp.activeSelf)
                {
                    robotShopProp.SetActive(false);
                    megaRobotShopProp.SetActive(true);
                }

                currentShipProp = megaShipProp;
                currentGarageProp = megaGarageProp;
                currentShopProp = megaRobotShopProp;
            }
        }

        public void SwitchToGarageProp()
        {
            // The camera pan is set up first, then exactly one current prop is left active before
            // listeners hear of the state change.
            CameraRig.SetStartAndEndPositionForPan(cameraTarget.position);
            currentGarageProp.SetActive(true);
            currentShipProp.SetActive(false);
            currentShopProp.SetActive(false);
            PropRegistry.OnApplicationStateChange();
            PropSwitchService.HideAvatars();
        }
        
        public void SwitchToRobotShopProp()
        {
            CameraRig.SetStartAndEndPositionForPan(cameraTarget.position);
            currentShipProp.SetActive(false);
            currentGarageProp.SetActive(false);
            currentShopProp.SetActive(true);
            PropRegistry.OnApplicationStateChange();
            PropSwitchService.HideAvatars();
        }

        public void OnLeaveGarageScreen()
        {
            currentGarageProp.SetActive(false);
            // The ship is brought back only when the robot shop prop is not showing; otherwise the
            // camera and avatars are left as they are.
            if (!currentShopProp.activeSelf)
            {
                Camera.main.transform.localPosition = Vector3.zero;
                currentShipProp.SetActive(true);
                PropSwitchService.ShowAvatars();
            }

            PropRegistry.OnApplicationStateChange();
        }
        
        public void OnLeaveRobotShopScreen()
        {
            currentShopProp.SetActive(false);
            if (!currentGarageProp.activeSelf)
            {
                Camera.main.transform.localPosition = Vector3.zero;
                currentShipProp.SetActive(true);
                PropSwitchService.ShowAvatars();
            }

            PropRegistry.OnApplicationStateChange();
        }

        public void SetGarageNameAndBay(string robotName, uint garageId)
        {
            foreach(UILabel label in RobotNameLabels)
            {
                label.text = robotName;
            }
            foreach(UILabel label in BayNumberLabels)
            {
                // garageId is zero-based, so id 0 shows as "Bay 01" with the default two digits.
                label.text = "Bay " + (garageId+1).ToString(formatString);
            }
        }

        public void SetRobotName(string robotName, string tier)
        {
            foreach(UILabel label in RobotNameLabels)
            {
                label.text = robotName;
            }
            foreach(UILabel label in BayNumberLabels)
            {
                // PadLeft pads with spaces, so tier "3" with two digits becomes "Class  3"; longer
                // tiers are left unchanged.
                label.text = "Class " + tier.PadLeft(numberDigits);
            }
        }

        /// <summary>
        /// Reports the current ship prop, which is the mega one after a level change.
        /// </summary>
        public bool IsMothershipActive()
        {
            return currentShipProp.activeSelf;
        }
    }
}
