/*
 * Ties hint progress to gameplay and UI events. After injection, OnDependenciesInjected asks Hints
 * through enx whether each hint type applies and, if the needed service is also present, attaches
 * the matching handler. Every handler reports its type through Hints.eny and then, when Hints.eoa
 * returns true for that type, detaches itself so later events stop reaching it. Character input
 * and mouse wheel values arrive through the input interfaces and report the movement, look, jump,
 * crouch and rotate types; once Hints.emr holds none of those, the component removes itself from
 * EntitySystemContext. Weapons are not reached by injection and are subscribed separately through
 * SubscribeWeaponShots.
 */
using System.Collections;
using System.Collections.Generic;
using Framework.ES;
using Svelto.DataStructures;
using Svelto.IoC;
using UnityEngine;

/// <summary>
/// Receives character input and wheel values through its input interfaces, and HandleCharacterInput
/// later removes it from EntitySystemContext as a component.
/// </summary>
internal sealed class HintSubscriptionController : InjectableBehaviour, CharacterInputComponent, IComponent, IHandleMouseWheel, IInputComponent
	{
        /// <summary>
        /// Dependencies arrive through public setters marked Inject, while private getters keep
        /// reads inside this class. Most services are null-checked before subscribing, so an absent
        /// one only skips its hints; Hints itself is used unchecked and must be injected.
        /// </summary>
        [Inject]
        public IEntitySystemContext EntitySystemContext
        { private get; set; }

        [Inject]
        public CubeDisconnector DriverSeatEvents
        { private get; set; }

        [Inject]
        public kd Hints
        { private get; set; }

        [Inject]
        public IDispatchWorldSwitching WorldSwitching
        { private get; set; }

        [Inject]
        public hg CubeSelector
        { private get; set; }

        [Inject]
        public nl DepotService
        { private get; set; }

        [Inject]
        public TechTreeScreen TechTreeService
        { private get; set; }

        [Inject]
        public GarageComponent GarageService
        { private get; set; }

        [Inject]
        public IScreenComponent GalaxyShopService
        { private get; set; }

        [Inject]
        public ICubeHolder CubeHolder
        { private get; set; }

        [Inject]
        public ICubeCatalog CubeCatalog
        { private get; set; }

        [Inject]
        public ConnectivityNotifier DamageService
        { private get; set; }

        [Inject]
        public GameStateService WeaponRegistry
        { private get; set; }

        [Inject]
        public PlayerLevel ProgressTracker
        { private get; set; }

        [Inject]
        public CubePlacementController CubePlacementService
        { private get; set; }

        [Inject]
        public CubeInventory CubePurchaseService
        { private get; set; }

        [Inject]
        public DrivingSeatTracker SessionState
        { private get; set; }

        [Inject]
        public TopBarController TopBarService
        { private get; set; }

        [Inject]
        public GuiScreenManager AssetLoader
        { private get; set; }

        [Inject]
        public ActivationValidator HintTypeNotifier
        { private get; set; }

        /// <summary>
        /// Every handler except the weapon one is attached only here, so this must run before any
        /// event can be counted. Each block needs both enx to return true for its type and the
        /// service to be non-null.
        /// </summary>
        public void OnDependenciesInjected()
        {
            // The Always type is reported at once, with no event to wait for.
            Hints.eny(HintType.Always);

            // Both world-switch routines go into the same OnWorldIsSwitching list; which of them
            // reports is decided inside each routine by ConfigFlags.dyd, not here.
            if (Hints.enx(HintType.EnterSimulation) && WorldSwitching != null)
            {
                WorldSwitching.OnWorldIsSwitching.Add(EnterSimulationRoutine());
            }

            if (Hints.enx(HintType.ReturnToWorkshop) && WorldSwitching != null)
            {
                WorldSwitching.OnWorldIsSwitching.Add(ReturnToWorkshopRoutine());
            }

            // Driver-seat and any-cube handlers share the same two registration methods, so one
            // placement can reach both OnDriverSeatPlaced and OnCubePlaced; only the seat handlers
            // filter on the driving seat cube ID.
            if (Hints.enx(HintType.DriverSeatIsPlaced) && DriverSeatEvents != null)
            {
                DriverSeatEvents.__nf6415d1d916aa695c1df27ea(OnDriverSeatPlaced);
            }

            if (Hints.enx(HintType.DriverSeatIsDeleted) && DriverSeatEvents != null)
            {
                DriverSeatEvents.__nb1f88fb5c20553600787bf21(OnDriverSeatDeleted);
            }

            if (Hints.enx(HintType.PlaceAnyCube) && DriverSeatEvents != null)
            {
                DriverSeatEvents.__nf6415d1d916aa695c1df27ea(OnCubePlaced);
            }

            if (Hints.enx(HintType.DeleteAnyCube) && DriverSeatEvents != null)
            {
                DriverSeatEvents.__nb1f88fb5c20553600787bf21(OnCubeDeleted);
            }

            if (Hints.enx(HintType.OpenCubeSelector) && CubeSelector != null)
            {
                CubeSelector.djh(OnCubeSelectorOpened);
            }

            if (Hints.enx(HintType.OpenDepot) && DepotService != null)
            {
                DepotService.fxv(OnDepotOpened);
            }

            if (Hints.enx(HintType.OpenTechTree) && TechTreeService != null)
            {
                TechTreeService.AddShownListener(OnTechTreeOpened);
            }

            if (Hints.enx(HintType.OpenGarage) && GarageService != null)
            {
                GarageService.AddOpenListener(OnGarageOpened);
            }

            if (Hints.enx(HintType.OpenGalaxyShop) && GalaxyShopService != null)
            {
                GalaxyShopService.__n4f303fdfc3b22ebec0506a34(OnGalaxyShopOpened);
            }

            if (Hints.enx(HintType.PurchaseCube) && CubePurchaseService != null)
            {
                CubePurchaseService.lcw(OnCubePurchased);
            }

            // Up to three handlers can hang on OnCubeSelectedChanged at once; one selection of a
            // rotatable cube reports both SelectRotateableCube and SelectACube, and each handler
            // leaves the event on its own.
            if (Hints.enx(HintType.SelectRotateableCube) && CubeHolder != null)
            {
                CubeHolder.OnCubeSelectedChanged += OnRotatableCubeSelected;
            }

            if (Hints.enx(HintType.SelectNonRotateableCube) && CubeHolder != null)
            {
                CubeHolder.OnCubeSelectedChanged += OnNonRotatableCubeSelected;
            }

            if (Hints.enx(HintType.SelectACube) && CubeHolder != null)
            {
                CubeHolder.OnCubeSelectedChanged += OnAnyCubeSelected;
            }

            // OnCauseDamage and OnPlayerShot both register through dib, so with both hint types
            // enabled a single damage notification reports both types.
            if (Hints.enx(HintType.CauseDamage) && DamageService != null)
            {
                DamageService.dib(OnCauseDamage);
            }

            // Each placement-attempt hint listens on a different CubePlacementService event, so
            // each is detached independently of the others.
            if (Hints.enx(HintType.AttemptPlaceCube_NoneLeft) && CubePlacementService != null)
            {
                CubePlacementService.AddOnCubeSelected(OnPlaceCubeNoneLeft);
            }

            if (Hints.enx(HintType.AttemptPlaceCube_DuplicateDrivingSeat) && CubePlacementService != null)
            {
                CubePlacementService.AddOnRestricted(OnDuplicateDrivingSeatAttempted);
            }

            if (Hints.enx(HintType.AttemptPlaceCube_MultipleGunTypes) && CubePlacementService != null)
            {
                CubePlacementService.AddOnPlaceCube(OnMultipleGunTypesAttempted);
            }

            if (Hints.enx(HintType.PlayerIsShot) && DamageService != null)
            {
                DamageService.dib(OnPlayerShot);
            }

            if (Hints.enx(HintType.OpenTopBar) && TopBarService != null)
            {
                TopBarService.kil(OnTopBarOpened);
            }

            if (Hints.enx(HintType.CloseTopBar) && TopBarService != null)
            {
                TopBarService.kin(OnTopBarClosed);
            }

            // This listener is attached without an enx check and never detached, so every type
            // HintTypeNotifier announces reaches Hints.eny.
            if (HintTypeNotifier != null)
            {
                HintTypeNotifier.AddHintListener(OnCompletedHint);
            }
        }

        /// <summary>
        /// Must be called by whoever owns the weapons; if ShootWeapon does not apply, no weapon is
        /// subscribed. A null array throws on Length.
        /// </summary>
        public void SubscribeWeaponShots(BaseWeapon[] weapons)
        {
            if (Hints.enx(HintType.ShootWeapon))
            {
                for (var i = 0; i < weapons.Length; i++)
                {
                    weapons[i].__nd0bd664163c4aab615d3183d().ekj(OnWeaponShot);
                }
            }
        }

        /// <summary>
        /// Calls Hints.enz with SelfShown and the given value once for each active hint whose
        /// display-until or pause-after event is SelfShown, so two such hints produce two calls.
        /// </summary>
        public void ProcessSelfShown(int go)
        {
            foreach (var hint in Hints.emr)
            {
                if (hint.IsActive)
                {
                    if (hint.DisplayUntilEvent == HintType.SelfShown || hint.PauseAfterEvent == HintType.SelfShown)
                        Hints.enz(HintType.SelfShown, go);
                }
            }
        }

        /// <summary>
        /// Any nonzero axis value counts, positive or negative, so even slight mouse movement
        /// reports MoveMouseToLook.
        /// </summary>
        public void HandleCharacterInput(InputCharacterData inputData)
        {
            // Movement reports CharacterMove and MachineMove together; horizontal 0.3 with
            // vertical 0 still triggers both.
            if (inputData[CharacterInputAxis.HORIZONTAL] != 0.0f || inputData[CharacterInputAxis.VERTICAL] != 0.0f)
            {
                Hints.eny(HintType.CharacterMove);
                Hints.eny(HintType.MachineMove);
            }

            if (inputData[CharacterInputAxis.JUMP] != 0.0f)
            {
                Hints.eny(HintType.CharacterJump);
            }

            if (inputData[CharacterInputAxis.CROUCH] != 0.0f)
            {
                Hints.eny(HintType.CharacterCrouch);
            }

            if (inputData[CharacterInputAxis.MOUSE_X] != 0.0f || inputData[CharacterInputAxis.MOUSE_Y] != 0.0f)
            {
                Hints.eny(HintType.MoveMouseToLook);
            }

            // The scan decides whether this component is still needed: if any hint in emr is one
            // of the five input types or RotateCube, which HandleWheel reports, the component
            // stays; otherwise it removes itself. When emr is null nothing is scanned and the
            // component is kept.
            bool any = false;
            if (Hints.emr != null)
            {
                foreach (var hint in Hints.emr)
                {
                    if (hint.IsOfType(HintType.CharacterMove) || hint.IsOfType(HintType.MachineMove) ||
                        hint.IsOfType(HintType.CharacterJump) || hint.IsOfType(HintType.CharacterCrouch) ||
                        hint.IsOfType(HintType.MoveMouseToLook) || hint.IsOfType(HintType.RotateCube))
                    {
                        any = true;
                        break;
                    }
                }

                if (!any)
                {
                    EntitySystemContext.RemoveComponent(this);
                }
            }
        }

        #region Mouse Scrolling

        /// <summary>
        /// Scrolling in either direction reports RotateCube; zero is ignored.
        /// </summary>
        public void HandleWheel(float value)
        {
            if (value != 0.0f)
            {
                Hints.eny(HintType.RotateCube);
            }
        }

        #endregion

        #region Enter Simulation

        /// <summary>
        /// Because iterator bodies run lazily, ConfigFlags.dyd is read when the switching code
        /// first advances this routine, not when it was added during injection. It reports only
        /// when dyd is true, then yields once.
        /// </summary>
        public IEnumerator EnterSimulationRoutine()
        {
            if (ConfigFlags.dyd)
            {
                Hints.eny(HintType.EnterSimulation);
            }

            yield return null;
        }

        #endregion

        #region Return To Workshop

        /// <summary>
        /// Reports ReturnToWorkshop only when dyd is false, the opposite condition to
        /// EnterSimulationRoutine.
        /// </summary>
        public IEnumerator ReturnToWorkshopRoutine()
        {
            if (!ConfigFlags.dyd)
            {
                Hints.eny(HintType.ReturnToWorkshop);
            }

            yield return null;
        }

        #endregion

        #region DriverSeatIsPlaced

        /// <summary>
        /// Only driving seat cubes count; other placements are ignored and leave the handler
        /// attached. Removal goes through __n9dddaa80afc585c012fbad19, which both placement
        /// handlers use to detach.
        /// </summary>
        public void OnDriverSeatPlaced(Cube meta)
        {
            if (meta.GetData().cubeType.ID == CubeTypeID.DrivingSeatCubeID)
            {
                Hints.eny(HintType.DriverSeatIsPlaced);
                if (Hints.eoa(HintType.DriverSeatIsPlaced))
                {
                    DriverSeatEvents.__n9dddaa80afc585c012fbad19(OnDriverSeatPlaced);
                }
            }
        }

        #endregion

        #region DriverSeatIsDeleted

        public void OnDriverSeatDeleted(Cube meta)
        {
            if (meta.GetData().cubeType.ID == CubeTypeID.DrivingSeatCubeID)
            {
                Hints.eny(HintType.DriverSeatIsDeleted);
                if (Hints.eoa(HintType.DriverSeatIsDeleted))
                {
                    DriverSeatEvents.__nf61881569fbf7001c3cbcfa2(OnDriverSeatDeleted);
                }
            }
        }

        #endregion

        #region PlaceAnyCube

        /// <summary>
        /// Reports on every placed cube whatever its type, unlike OnDriverSeatPlaced, and detaches
        /// once Hints.eoa returns true.
        /// </summary>
        public void OnCubePlaced(Cube meta)
        {
            Hints.eny(HintType.PlaceAnyCube);
            if (Hints.eoa(HintType.PlaceAnyCube))
            {
                DriverSeatEvents.__n9dddaa80afc585c012fbad19(OnCubePlaced);
            }
        }

        #endregion

        #region DeleteAnyCube

        public void OnCubeDeleted(Cube meta)
        {
            Hints.eny(HintType.DeleteAnyCube);
            if (Hints.eoa(HintType.DeleteAnyCube))
            {
                DriverSeatEvents.__nf61881569fbf7001c3cbcfa2(OnCubeDeleted);
            }
        }

        #endregion

        #region OpenCubeSelector

        public void OnCubeSelectorOpened()
        {
            Hints.eny(HintType.OpenCubeSelector);
            if (Hints.eoa(HintType.OpenCubeSelector))
            {
                CubeSelector.dji(OnCubeSelectorOpened);
            }
        }

        #endregion

        #region OpenDepot

        public void OnDepotOpened()
        {
            Hints.eny(HintType.OpenDepot);
            if (Hints.eoa(HintType.OpenDepot))
            {
                DepotService.fxw(OnDepotOpened);
            }
        }

        #endregion

        #region OpenTechTree

        public void OnTechTreeOpened()
        {
            Hints.eny(HintType.OpenTechTree);
            if (Hints.eoa(HintType.OpenTechTree))
            {
                TechTreeService.RemoveShownListener(OnTechTreeOpened);
            }
        }

        #endregion

        #region OpenGarage

        public void OnGarageOpened()
        {
            Hints.eny(HintType.OpenGarage);
            if (Hints.eoa(HintType.OpenGarage))
            {
                GarageService.RemoveOpenListener(OnGarageOpened);
            }
        }

        #endregion

        #region OpenTopBar

        public void OnTopBarOpened()
        {
            Hints.eny(HintType.OpenTopBar);
            if (Hints.eoa(HintType.OpenTopBar))
            {
                TopBarService.kim(OnTopBarOpened);
            }
        }

        #endregion

        #region CloseTopBar

        public void OnTopBarClosed()
        {
            Hints.eny(HintType.CloseTopBar);
            if (Hints.eoa(HintType.CloseTopBar))
            {
                TopBarService.kio(OnTopBarClosed);
            }
        }

        #endregion

        #region OpenGalaxyShop

        public void OnGalaxyShopOpened()
        {
            Hints.eny(HintType.OpenGalaxyShop);
            if (Hints.eoa(HintType.OpenGalaxyShop))
            {
                GalaxyShopService.__n35f8e3f3651d9a2a4b9f325c(OnGalaxyShopOpened);
            }
        }

        #endregion

        #region PurchaseCube

        public void OnCubePurchased()
        {
            Hints.eny(HintType.PurchaseCube);
            if (Hints.eoa(HintType.PurchaseCube))
            {
                CubePurchaseService.lcx(OnCubePurchased);
            }
        }

        #endregion

        #region SelectRotateableCube

        /// <summary>
        /// Looks up the selected type in CubeCatalog and reports only when its cube data allows
        /// rotation; OnNonRotatableCubeSelected below uses the opposite test on canRotate.
        /// </summary>
        public void OnRotatableCubeSelected(CubeTypeID cubes)
        {
            PersistentCubeData cubedata = CubeCatalog.CubeTypeDataOf(cubes).cubeData;
            if (cubedata.canRotate)
            {
                Hints.eny(HintType.SelectRotateableCube);
                if (Hints.eoa(HintType.SelectRotateableCube))
                {
                    CubeHolder.OnCubeSelectedChanged -= OnRotatableCubeSelected;
                }
            }
        }

        #endregion

        #region SelectNonRotateableCube

        public void OnNonRotatableCubeSelected(CubeTypeID cubes)
        {
            PersistentCubeData cubedata = CubeCatalog.CubeTypeDataOf(cubes).cubeData;
            if (!cubedata.canRotate)
            {
                Hints.eny(HintType.SelectNonRotateableCube);
                if (Hints.eoa(HintType.SelectNonRotateableCube))
                {
                    CubeHolder.OnCubeSelectedChanged -= OnNonRotatableCubeSelected;
                }
            }
        }

        #endregion

        #region SelectACube

        /// <summary>
        /// Reports on every selection, whatever the cube type.
        /// </summary>
        public void OnAnyCubeSelected(CubeTypeID cube)
        {
            Hints.eny(HintType.SelectACube);
            if (Hints.eoa(HintType.SelectACube))
            {
                CubeHolder.OnCubeSelectedChanged -= OnAnyCubeSelected;
            }
        }

        #endregion

        #region ShootWeapon

        /// <summary>
        /// gunTypeID is first checked with WeaponRegistry.epn; a false result ignores the shot
        /// entirely.
        /// </summary>
        public void OnWeaponShot(int gunTypeID)
        {
            if (WeaponRegistry.epn(gunTypeID))
            {
                Hints.eny(HintType.ShootWeapon);

                if (Hints.eoa(HintType.ShootWeapon))
                {
                    // Detaching needs the weapon objects, so they are found again as all
                    // BaseWeapon components on the GameObject returned by epu and its children,
                    // and each one drops OnWeaponShot.
                    GameObject barrel = WeaponRegistry.epu(gunTypeID);
                    BaseWeapon[] weapons = barrel.GetComponentsInChildren<BaseWeapon>();
                    foreach (BaseWeapon weapon in weapons)
                    {
                        weapon.__nd0bd664163c4aab615d3183d().ekk(OnWeaponShot);
                    }
                }
            }
        }

        #endregion

        #region CauseDamage

        /// <summary>
        /// The damage arguments are ignored; any notification through dib counts.
        /// </summary>
        public void OnCauseDamage(int target, FasterList<Cube> destroyableCubes, bool value)
        {
            Hints.eny(HintType.CauseDamage);
            if (Hints.eoa(HintType.CauseDamage))
            {
                DamageService.dic(OnCauseDamage);
            }
        }

        #endregion

        #region AttemptPlaceCube

        /// <summary>
        /// The cube type argument is ignored; every notification from this event counts.
        /// </summary>
        public void OnPlaceCubeNoneLeft(CubeTypeID cubeTypeID)
        {
            Hints.eny(HintType.AttemptPlaceCube_NoneLeft);
            if (Hints.eoa(HintType.AttemptPlaceCube_NoneLeft))
            {
                CubePlacementService.RemoveOnCubeSelected(OnPlaceCubeNoneLeft);
            }
        }

        public void OnDuplicateDrivingSeatAttempted()
        {
            Hints.eny(HintType.AttemptPlaceCube_DuplicateDrivingSeat);
            if (Hints.eoa(HintType.AttemptPlaceCube_DuplicateDrivingSeat))
            {
                CubePlacementService.RemoveOnRestricted(OnDuplicateDrivingSeatAttempted);
            }
        }

        public void OnMultipleGunTypesAttempted()
        {
            Hints.eny(HintType.AttemptPlaceCube_MultipleGunTypes);
            if (Hints.eoa(HintType.AttemptPlaceCube_MultipleGunTypes))
            {
                CubePlacementService.RemoveOnPlaceCube(OnMultipleGunTypesAttempted);
            }
        }

        #endregion

        #region PlayerIsShot

        /// <summary>
        /// Reached by the same notifications as OnCauseDamage, but reports PlayerIsShot and
        /// detaches on its own.
        /// </summary>
        public void OnPlayerShot(int target, FasterList<Cube> destroyableCubes, bool result)
        {
            Hints.eny(HintType.PlayerIsShot);
            if (Hints.eoa(HintType.PlayerIsShot))
            {
                DamageService.dic(OnPlayerShot);
            }
        }

        #endregion

        /// <summary>
        /// Forwards whatever type HintTypeNotifier announces to Hints.eny unchanged.
        /// </summary>
        private void OnCompletedHint(HintType type)
        {
            Hints.eny(type);
        }
    }
