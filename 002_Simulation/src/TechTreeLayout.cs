/*
 * Builds and drives an NGUI tech-tree map. Once injection completes, the tech-tree data and the
 * unlocked-items data load in parallel. A coroutine then places a start-template hex under every
 * node, dead filler hexes around it and a clickable widget hex on top, spreading the work over
 * several frames. Widget hexes are kept in _hexYPositionsDictionary, keyed by grid coordinate, and
 * state refreshes, unlock notifications, button messages and touch hit-testing all read that
 * dictionary. SetStateOfHex recomputes each widget's look from unlock data, countdown state and
 * neighbours, while zooming rescales every child about the panel centre in three fixed steps and
 * is ignored until the build finishes.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Framework.ES;
using Svelto.Communication.SignalChain;
using Svelto.Context;
using Svelto.DataStructures;
using Svelto.IoC;
using Svelto.Tasks;
using UnityEngine;

sealed public class TechTreeLayout : MonoBehaviour, InjectableBehaviour, IComponent, IHandleMouseWheel, IInputComponent, IChainListener
{
    //---------------------------------------------------------------------
	// MonoBehaviour fields
	//---------------------------------------------------------------------

    public GameObject cubeWidget;
    /// <summary>
    /// Its UIPanel is cached in Awake and supplies the world corners used both as touch bounds and
    /// as the zoom centre.
    /// </summary>
    public GameObject panel;
    /// <summary>
    /// Templates cloned through GameObjectFactory: dead hexes fill neighbour cells, and a start hex
    /// is placed under every node position.
    /// </summary>
    public GameObject deadHexTemplate;
    public GameObject startHexTemplate;
    // Hexagon sprite to determine radius of hexagon
    public UISprite hexagonRadiusSprite;
    /// <summary>
    /// Half of this sprite's width is the circumradius of the smaller hexagon a touch must fall
    /// inside to count as a hit on a widget.
    /// </summary>
    public UISprite hexagonSensibleAreaSprite;

    //---------------------------------------------------------------------
	// Injected Private Fields
	//---------------------------------------------------------------------

    [Inject]
    internal ICubeCatalog CubeCatalog
    {
        private get { return _cubeCatalog; }
        set { _cubeCatalog = value; }
    }

    [Inject]
    internal CubeTypeProvider TechTreeData
    {
        private get { return _techTreeData; }
        set { _techTreeData = value; }
    }

    [Inject]
    internal IUnlockedItemsData UnlockedItemsData
    {
        private get { return _unlockedItemsData; }
        set { _unlockedItemsData = value; }
    }

    [Inject]
    internal GameObjectFactory GameObjectFactory
    {
        private get { return _gameObjectFactory; }
        set { _gameObjectFactory = value; }
    }

    [Inject]
    internal PremiumPurchaseController GameTimeService
    {
        private get { return _gameTimeService; }
        set { _gameTimeService = value; }
    }

    [Inject]
    internal IRobotTier RobotTierData
    {
        private get { return _robotTierData; }
        set { _robotTierData = value; }
    }

    [Inject]
    internal SpecialItems SpecialItemsData
    {
        private get { return _specialItemsData; }
        set { _specialItemsData = value; }
    }

    //---------------------------------------------------------------------
	// Public API methods
	//---------------------------------------------------------------------

    public void OnDependenciesInjected()
    {
        //register listeners to the countdown
        GameTimeService.AddCountdownTickListener(OnCountdownTick);
        GameTimeService.AddCountdownFinishedListener(OnCountdownFinished);
        UnlockedItemsData.OnNodesUnlocked += HandleNodesUnlocked;

        // Created before the loads start, so unlock notifications and refreshes that arrive during
        // the build find a dictionary, even if it is only partly filled.
        _hexYPositionsDictionary = new Dictionary<Int3, GameObject>();

        // Both load tasks run in parallel, and CreateAllHexes runs only after both complete, so
        // BuildTree reads the tree and the unlock state together.
        ParallelTaskCollection paralleltask = new ParallelTaskCollection();
        paralleltask.Add(TechTreeData.__n2809d2b8c04234e0b57badd3() as ITask);
        paralleltask.Add(UnlockedItemsData.CreateLoadDataServiceRequest() as ITask);
        paralleltask.onComplete += CreateAllHexes;
        TaskRunner.Instance.Run(paralleltask);
    }

    internal void RefreshAll()
    {
        RefreshHexStates();
    }

    /// <summary>
    /// Refreshes each newly unlocked node's hex if it has been built, and then every built hex in
    /// that node's lil list; hexes not yet registered are skipped.
    /// </summary>
    void HandleNodesUnlocked(uint[] obj)
    {
        for (int i = 0; i < obj.Length; i++)
        {
            CubeColorInfo currentnode = TechTreeData.GetCube((CubeTypeID)obj[i]);
            GameObject outObj;
            if (_hexYPositionsDictionary.TryGetValue(currentnode.lij, out outObj))
            {
                SetStateOfHex(currentnode, outObj);
            }

            foreach (CubeColorInfo child in currentnode.lil)
            {
                GameObject childObj;
                if (_hexYPositionsDictionary.TryGetValue(child.lij, out childObj))
                {
                    SetStateOfHex(child, childObj);
                }
            }
        }
    }

    /// <summary>
    /// Positive values zoom in one step, negative values zoom out one step, and zero does nothing.
    /// </summary>
    public void HandleWheel(float val)
    {
        if (val > 0)
        {
            // scroll forwards
            ZoomIn();
        }
        else if (val < 0)
        {
            // scroll backwards
            ZoomOut();
        }
    }

    //---------------------------------------------------------------------
	// Message Handlers
	//---------------------------------------------------------------------

    public void Listen<T>(T message)
    {
        // T is unconstrained, so the ButtonType value is converted to int before it is compared
        // with the enum cases.
        if (message is ButtonType)
        {
            switch (System.Convert.ToInt32(message))
            {
                case (int)ButtonType.ZoomInHexTechMap:
                    //zoom in
                    ZoomIn();
                    break;

                case (int)ButtonType.ZoomOutHexTechMap:
                    //zoom out
                    ZoomOut();
                    break;
            }
        }
        else if (message is TechTreeCubeButton)
        {
            // The clicked hex and every hex in its node's lil list are refreshed; the lil lookups
            // expect those hexes to be built already.
            TechTreeCubeButton button = (message as TechTreeCubeButton);
            CubeColorInfo nodeValues = TechTreeData.GetCube(button.type);

            //update the button itself
            SetStateOfHex(nodeValues, button.gameObject);
            //update it's children
            foreach (CubeColorInfo temp in nodeValues.lil)
            {
                SetStateOfHex(temp, _hexYPositionsDictionary[temp.lij]);
            }
        }
    }

    //---------------------------------------------------------------------
	// MonoBehaviour callbacks
	//---------------------------------------------------------------------

    void OnDestroy ()
    {
        GameTimeService.RemoveCountdownTickListener ( OnCountdownTick );
        GameTimeService.RemoveCountdownFinishedListener ( OnCountdownFinished );
        UnlockedItemsData.OnNodesUnlocked -= HandleNodesUnlocked;
    }

    /// <summary>
    /// Example: a 100-unit-wide radius sprite gives r = 50, columns 75 apart and rows about 86.6
    /// tall.
    /// </summary>
    void Awake()
    {
        _panel = (UIPanel)panel.GetComponent<UIPanel>();
        // determine radius of hexagon
        // ASSUMES hexagon is scaled equally in all axes
        _hexRadius = hexagonRadiusSprite.width * 0.5f;
        // hexagon horizontal spacing 1.5 * r
        _hexWidth = 3f / 2f * _hexRadius;
        // hexagon vertical height Sqrt(3) * r
        _hexHeight = Mathf.Sqrt(3f) * _hexRadius;
        // Starts at the last choice, 1.0, which matches _zoomLevel's initial value, so the first
        // ratio in ApplyZoom is taken relative to the unscaled layout.
        _zoomLevelIndex = _zoomLevelChoices.Length - 1;
        _sensibleAreaWidth = hexagonSensibleAreaSprite.width * 0.5f;
    }

    void OnDisable()
    {
        _dropObjectCameraSpeed = 0.015f;

        // just in case it failed to being deactivated
        if (loadingIcon)
        {
			loadingIcon.SetActive(false);
		}
    }

    void Start()
    {
        cubeWidget.SetActive(false);
    }

    //---------------------------------------------------------------------
    // Public Methods
    //---------------------------------------------------------------------

    public void ShowTechTree()
    {
        _dropObjectCameraSpeed = 0.065f;

        // Until BuildTree completes, a loading icon is shown instead; it is built once, reused on
        // later calls and hidden by BuildTree at the end.
        if (_isFullyBuilt == false)
        {
            if (loadingIcon == null)
            {
                loadingIcon = GameObjectFactory.Build(Prefabs.ServiceLoadingIcon);
                loadingIcon.name = "TECH TREE ASSETS LOADING ICON";
                loadingIcon.GetComponent<GenericLoadingScreen>().text = "Loading Tech Tree Assets...";
            }
            loadingIcon.SetActive(true);
        }
        else
        {
            UpdateScrollView();
        }
    }

    /// <summary>
    /// Hit-tests a world-space point against the widget hexes. It returns false outside the panel;
    /// otherwise it picks a candidate cell from the offset grid, corrects it near the slanted
    /// edges, and accepts it only if a widget exists there and the point lies inside that widget's
    /// smaller sensible hexagon.
    /// </summary>
    public bool RetrieveTechTreeItem(Vector3 worldPosition, out TechTreeCubeButton techTreeItem)
    {
        techTreeItem = null;

        float scaledHexRadius = _hexRadius * _zoomLevel;
        float scaledHexHeight = _hexHeight * _zoomLevel;
        Vector3[] hexArray = _panel.worldCorners;

        // Determine if the input is in the bounding box of this object
        if (worldPosition.x < hexArray[0].x || worldPosition.x > hexArray[2].x ||
            worldPosition.y < hexArray[0].y || worldPosition.y > hexArray[2].y)
        {
            return false;
        }
        
        Vector3 localPosition = transform.InverseTransformPoint(worldPosition);
        // apply local offset
        localPosition -= middlePoint.transform.localPosition;

        // determine which "rectangle" we're in first
        float scaledHorzSpacing = 1.5f * scaledHexRadius;
        float scaledVertSpacing = scaledHexHeight;
        
        int x, y;
        
        // The int cast truncates toward zero, so negative and positive x need different offsets to
        // land in the right column band. Example at zoom 1 with r = 50: local x = 100 gives (100 +
        // 25) / 75 = 1.67, which is column 1.
        float xOffset = -scaledHexRadius * 0.5f;
        if (localPosition.x < 0) xOffset = scaledHexRadius;
        
        x = (int)((localPosition.x - xOffset) / scaledHorzSpacing);
        
        // Rows use the same truncation trick, plus half a row for odd columns because
        // localPositionFromGrid lifts them by half a hex. Example with column 1 and local y =
        // -100: yOffset = 43.3 + 43.3 = 86.6, and (-100 - 86.6) / 86.6 = -2.15 truncates to -2 and
        // is negated to row 2, whose centre is at -129.9.
        float yOffset = -scaledVertSpacing * 0.5f;
        if (localPosition.y < 0) yOffset = scaledVertSpacing * 0.5f;
        
        if ((x & 1) != 0) yOffset += scaledVertSpacing * 0.5f;
        
        y = -(int)((localPosition.y - yOffset) / scaledVertSpacing);

        // now determine in which triangle it is
        Vector3 grid00 = localPositionFromGrid(new Int3(x, y, 0));
        Vector3 localGridPosition = localPosition - grid00 * _zoomLevel;
        
        // 1.7320508 is √3. This line is the lower-right edge of a flat-topped hex of radius r,
        // running from (r, 0) to (r/2, -√3r/2); a point below it belongs to the lower-right
        // neighbour, which for an even column is one row further down, matching
        // adjacentGridPositions.
        if (localGridPosition.y < localGridPosition.x * 1.7320508f - 1.7320508f * scaledHexRadius)
        {
            if ((x & 1) == 0) y++;
            x++;
        }
        // Mirror test for the upper-right edge from (r, 0) to (r/2, √3r/2); for an odd column, the
        // upper-right neighbour is one row up.
        if (localGridPosition.y > -localGridPosition.x * 1.7320508f + 1.7320508f * scaledHexRadius)
        {
            if ((x & 1) != 0) y--;
            x++;
        }

        GameObject resultObj = null;
        // Only widget hexes are in the dictionary, so start and dead hexes never produce a hit.
        if (_hexYPositionsDictionary.TryGetValue(new Int3(x, y, 0), out resultObj))
        {
            float scaledSensibleAreaWidth = _sensibleAreaWidth * _zoomLevel;
            float scaledSensibleAreaHeight = 1.7320508f * _sensibleAreaWidth * _zoomLevel;

            localGridPosition = localPosition - localPositionFromGrid(new Int3(x, y, 0)) * _zoomLevel;
            
            // Accepts only points inside a smaller concentric hexagon of circumradius
            // _sensibleAreaWidth times zoom, bounded by flat top and bottom edges at half its
            // height and four slanted edges, so touches on the gaps between hexes return nothing.
            if (!(localGridPosition.y > scaledSensibleAreaHeight * 0.5f ||
                localGridPosition.y < -scaledSensibleAreaHeight * 0.5f ||
                localGridPosition.y < localGridPosition.x * 1.7320508f - 1.7320508f * scaledSensibleAreaWidth ||
                localGridPosition.y < -localGridPosition.x * 1.7320508f - 1.7320508f * scaledSensibleAreaWidth ||
                localGridPosition.y > -localGridPosition.x * 1.7320508f + 1.7320508f * scaledSensibleAreaWidth ||
                localGridPosition.y > localGridPosition.x * 1.7320508f + 1.7320508f * scaledSensibleAreaWidth))
            {
                techTreeItem = resultObj.GetComponent<TechTreeCubeButton>();
            }
        }

        return techTreeItem != null;
    }

    //---------------------------------------------------------------------
	// Private Methods
	//---------------------------------------------------------------------

    private void RefreshHexStates()
    {
        // Recomputes every widget's state; this runs on each countdown tick, so its cost grows
        // with the number of built widgets.
        foreach (KeyValuePair<Int3, GameObject> pair in _hexYPositionsDictionary)
        {
            GameObject hexObject = pair.Value;
            TechTreeCubeButton cubeButton = hexObject.GetComponent<TechTreeCubeButton>();
            CubeColorInfo node = TechTreeData.GetCube(cubeButton.type);
            SetStateOfHex(node, hexObject);
        }
    }

    void OnCountdownTick(System.TimeSpan span)
    {
        RefreshHexStates();
    }

    void OnCountdownFinished()
    {
        RefreshHexStates();
    }

    private void ZoomIn()
    {
        // Ignored until BuildTree finishes. The index is clamped to the three choices, so zooming
        // in at 1.0 reapplies 1.0 with a ratio of 1 and moves nothing.
        if (_isFullyBuilt)
        {
            _zoomLevelIndex++;
            if (_zoomLevelIndex >= _zoomLevelChoices.Length)
            {
                _zoomLevelIndex = _zoomLevelChoices.Length - 1;
            }

            ApplyZoom(_zoomLevelChoices[_zoomLevelIndex]);
        }
    }

    private void ZoomOut()
    {
        // Ignored until BuildTree finishes. Clamping at index 0 makes zooming out at 0.5 reapply
        // 0.5 with a ratio of 1.
        if (_isFullyBuilt)
        {
            _zoomLevelIndex--;
            if (_zoomLevelIndex < 0)
            {
                _zoomLevelIndex = 0;
            }

            ApplyZoom(_zoomLevelChoices[_zoomLevelIndex]);
        }
    }

    //applies zoom with scroll
    private void Zoom(float zoom)
    {
        ApplyZoom(_zoomLevel + zoom);
    }

    private void ApplyZoom(float zoom)
    {   
        // A non-positive target is skipped, which also keeps _zoomLevel, later used as a divisor,
        // above zero; the scroll view is refreshed either way.
        if (zoom > float.Epsilon) //skip if zoom min exceeded
        {
            Vector3 tempPos;
            Vector3 tempScale;

            float prevZoomLevel = _zoomLevel;
            _zoomLevel = zoom;

            //get the ratio for new scale
            float ratio = _zoomLevel/prevZoomLevel;

            Vector3[] hexArray = _panel.worldCorners;
            // The midpoint of the panel's lower-left and upper-right world corners, converted into
            // this transform's local space, is the fixed point of the zoom.
            Vector3 center = Vector3.Lerp(hexArray[0], hexArray[2], 0.5f); 

            //calculate middle of the scroll view
            Vector3 middle = transform.InverseTransformPoint(center);

            foreach (Transform child in transform)
            {
                //calculate new position 
                tempPos = child.localPosition - middle;
                tempPos *= ratio;
                child.localPosition = tempPos + middle;

                //calculate new scale
                tempScale = child.localScale;
                tempScale *= ratio;
                child.localScale = tempScale;
            }
        }

        //finally update the anchor points
        UpdateScrollView();
    }

    /// <summary>
    /// Maps an offset-grid cell to its unzoomed local centre: columns step right by 1.5r, rows step
    /// down by √3r, and odd columns are lifted by half a row. Example with r = 50: cell (1, 2)
    /// gives x = 75 and y = -173.2 + 43.3 = -129.9.
    /// </summary>
    private Vector3 localPositionFromGrid(Int3 gridCoord)
    {
        float localX = gridCoord.x * _hexWidth;
        float localY = -gridCoord.y * _hexHeight;

        // do the magic conversion
        localY += (gridCoord.x & 1) * _hexHeight * 0.5f;

        return new Vector3(localX, localY, 0f);
    }

    private bool IsNextToStart(CubeColorInfo node)
    {
        // True for (0, ±1), (±1, 0) and (±1, 1), which are the six neighbours of cell (0, 0) as
        // adjacentGridPositions lists them for an even column.
        return (node.lij.x == 0 && (Mathf.Abs(node.lij.y) == 1)) || (Mathf.Abs(node.lij.x) == 1 && (node.lij.y == 0 || node.lij.y == 1));
    }

    /// <summary>
    /// Returns true as soon as any entry in lil is an unlocked cube or an unlocked special item; an
    /// empty lil gives false.
    /// </summary>
    private bool HasUnlockedChild(CubeColorInfo node)
    {
        foreach (CubeColorInfo eachchild in node.lil)
        {
            CubeTypeID childtypeid = eachchild.lig;
            if (CubeCatalog.IsCubeValid(childtypeid) && UnlockedItemsData.IsCubeUnlocked(childtypeid))
            {
                return true;
            }
            if (SpecialItemsData.IsItemValid(childtypeid.ID) && UnlockedItemsData.IsSpecialItemUnlocked(childtypeid.ID))
            {
                return true;
            }
        }
        return false;
    }

    private void UpdateScrollView()
    {
        // Refreshes the NGUI scroll view so its bounds and scrollbars follow hexes that were added
        // or rescaled.
        UIScrollView uiscrollview = GetComponent<UIScrollView>();
        uiscrollview.UpdatePosition();
        uiscrollview.UpdateScrollbars();
    }

    private GameObject CreateStartHex(Int3 gridcoord)
    {
        GameObject hexObject;
        hexObject = GameObjectFactory.Build(startHexTemplate);
        hexObject.name = "hexStart";
        hexObject.SetActive(true);

        SetHexLocalPosition(gridcoord, hexObject);

        return hexObject;
    }

    private void CreateDeadHex(Int3 gridcoord)
    {
        GameObject hexObject;
        hexObject = GameObjectFactory.Build(deadHexTemplate);
        hexObject.name = "hexDead";
        hexObject.SetActive(true);

        SetHexLocalPosition(gridcoord, hexObject);
    }

    /// <summary>
    /// A node whose lig is neither a catalog cube nor a special item gets no widget; null is
    /// returned and BuildTree leaves that node out of _hexYPositionsDictionary.
    /// </summary>
    private GameObject CreateCloudCubeWidget(CubeColorInfo t)
    {
        // We check if it's a valid cube ID, if so create a cube widget, otherwise create a special item tile
        if (CubeCatalog.IsCubeValid(t.lig))
        {
            return CreateCloudCubeWidgetCube(t);
        }
        else if (SpecialItemsData.IsItemValid(t.lig.ID))
        {
            return CreateCloudCubeWidgetSpecialItem(t);
        }
        return null;
    }

    private GameObject CreateCloudCubeWidgetCube(CubeColorInfo node)
    {
        // fetch the data from the configuration
        CubeTypeData type = CubeCatalog.CubeTypeDataOf(node.lig);

        // instantiate the prefab
        GameObject hexObject;
        // Cloned from the cubeWidget template, which Start deactivates, so the clone has to be
        // activated explicitly.
        hexObject = GameObjectFactory.Build(cubeWidget);
        hexObject.name = type.name;
        hexObject.SetActive(true);

        SetHexLocalPosition(node.lij, hexObject);

        // fill in the sprite name
        TechTreeCubeButton cubeButton = hexObject.GetComponent<TechTreeCubeButton>();
        if (cubeButton != null)
        {
            cubeButton.type = node.lig;
            cubeButton.cubeName = type.name;
            cubeButton.cubeSpriteName = type.spriteName;
            // Cost is shown as the button label, and RobotTierId is turned into the tier string.
            cubeButton.buttonLabelText = node.Cost.ToString();
            cubeButton.techPointsTier = RobotTierData.GetRobotTierString(node.RobotTierId);
        }

        return hexObject;
    }

    private GameObject CreateCloudCubeWidgetSpecialItem(CubeColorInfo node)
    {
        // fetch the data from the configuration
        string name;
        string spriteString;
        SpecialItemsData.GetGraphicData(node.lig.ID, out name, out spriteString);

        // instantiate the prefab
        GameObject hexObject;
        hexObject = GameObjectFactory.Build(cubeWidget);
        hexObject.name = name;
        hexObject.SetActive(true);

        SetHexLocalPosition(node.lij, hexObject);

        // fill in the sprite name
        TechTreeCubeButton cubeButton = hexObject.GetComponent<TechTreeCubeButton>();
        if (cubeButton != null)
        {
            cubeButton.type = node.lig;
            cubeButton.cubeName = name;
            cubeButton.cubeSpriteName = spriteString;
            cubeButton.buttonLabelText = node.Cost.ToString();
            cubeButton.techPointsTier = RobotTierData.GetRobotTierString(node.RobotTierId);
        }

        return hexObject;
    }

    /// <summary>
    /// Positions are unzoomed; ZoomIn and ZoomOut are blocked until the build ends, so every hex is
    /// placed while _zoomLevel is still 1. localScale is reset because assigning the parent through
    /// the transform property keeps the world scale.
    /// </summary>
    private void SetHexLocalPosition(Int3 gridcoord, GameObject hexObject)
    {
        // set position
        Vector3 localPos = localPositionFromGrid(gridcoord);
        hexObject.transform.parent = this.transform;
        hexObject.transform.localScale = Vector3.one;
        hexObject.transform.localPosition = localPos;
    }

	/// <summary>
	/// Picks one state in priority order: unlocked as a cube or special item wins, then a running
	/// timer, then unlockable if any lil entry is unlocked or the cell neighbours the start, and
	/// otherwise locked.
	/// </summary>
	private void SetStateOfHex(CubeColorInfo v, GameObject hexObject)
	{
		bool timeAvailable = false;
		
		// The timer state is considered only while no countdown is running and the cube is not
		// unlocked; lik is compared against seconds since startup.
		if (!GameTimeService.IsCountingDown() && !UnlockedItemsData.IsCubeUnlocked(v.lig))
		{
			if (v.lik > Time.realtimeSinceStartup)
			{
				// cube has a timer, so we wait the cooldown before enabling unlocking this cube for free
				timeAvailable = true;
			}
		}
		
		TechTreeCubeButton cubeButton = hexObject.GetComponent<TechTreeCubeButton>();
		if (cubeButton != null)
		{
			if (UnlockedItemsData.IsCubeUnlocked(v.lig) || UnlockedItemsData.IsSpecialItemUnlocked(v.lig.ID))
			{
				cubeButton.SetStatePurchased();
			}
			else if(timeAvailable)
			{
				cubeButton.SetTimeAvailable(v.lik);
				cubeButton.SetStateNonPremium();
			}
			else if (HasUnlockedChild(v) || IsNextToStart(v))
			{
				cubeButton.SetStateUnlockable();
			}
			else
			{
				cubeButton.SetStateLocked();
			}
		}
	}

    private void CreateAllHexes()
    {
        TaskRunner.Instance.Run(BuildTree());
    }

    /// <summary>
    /// Coroutine run by TaskRunner; each yield return null hands control back, so the tree is built
    /// over several frames instead of in one.
    /// </summary>
    IEnumerator BuildTree()
    {        
        // The where clause keeps every node; the result is materialised as a list so it can be
        // walked twice.
        List<CubeColorInfo> enumNodes = (from z in TechTreeData
                                           where true
                                           select z).ToList();

        // Keyed by lij; a later node with the same lij replaces an earlier one.
        Dictionary<Int3, CubeColorInfo> allNodeDictionary = new Dictionary<Int3, CubeColorInfo>();
        foreach (var z in enumNodes)
        {
            allNodeDictionary[z.lij] = z;
        }

        foreach (var node in enumNodes)
        {
            // A start-template hex is placed at every node cell, under the widget created below;
            // the one at cell (0, 0) is the grid origin that hit-testing measures from.
            GameObject startHex = CreateStartHex(node.lij);
            if (node.lij == Int3.zero) middlePoint = startHex;
            
            FasterList<Int3> adjacentList = adjacentGridPositions(node.lij);

            // Each of the six neighbours gets a dead hex unless it is the cell named by this
            // node's lin; when lin is null, occupied neighbours get nothing and empty neighbours
            // still get a dead hex.
            foreach (Int3 grdpos in adjacentList)
            {
                CubeColorInfo outValue;
                if (allNodeDictionary.TryGetValue(grdpos, out outValue))
                {
                    if (node.lin == null) continue;
                    // lin, when set, has to be the lij of a node in the tree, because the indexer
                    // is used here.
                    CubeColorInfo parentNode = allNodeDictionary[(Int3)node.lin];

                    if (outValue.lij != parentNode.lij)
                    {
                        CreateDeadHex(grdpos);
                    }
                }
                else
                {
                    CreateDeadHex(grdpos);
                }
            }

            yield return null;

            GameObject newCubeWidgetHex = CreateCloudCubeWidget(node);

            yield return null;
            // Only widget hexes are registered, and only after their state has been set.
            if (newCubeWidgetHex != null)
            {
                SetStateOfHex(node, newCubeWidgetHex);
                _hexYPositionsDictionary[node.lij] = newCubeWidgetHex;

                yield return null;
            }
        }

        // With the tree built, the loading icon is hidden, zooming is allowed and the scroll view
        // is fitted.
        if (loadingIcon != null)
        {
            loadingIcon.SetActive(false);
        }

        _isFullyBuilt = true;
        _dropObjectCameraSpeed = 0.065f;
        
        UpdateScrollView();
    }

    /// <summary>
    /// Returns the six neighbours of an offset-grid cell. Even columns take rows y and y + 1 in the
    /// adjacent columns and odd columns take rows y - 1 and y, because odd columns sit half a row
    /// higher. The same static list is cleared and refilled on every call, so a caller has to
    /// finish with it before the next call.
    /// </summary>
    private FasterList<Int3> adjacentGridPositions(Int3 gridpos)
    {
        _Generated_Hexes.Clear();
        _Generated_Hexes.Add(new Int3(gridpos.x, gridpos.y - 1, gridpos.z));
        _Generated_Hexes.Add(new Int3(gridpos.x, gridpos.y + 1, gridpos.z));
        
        if ((gridpos.x & 1) == 0)
        {
            _Generated_Hexes.Add(new Int3(gridpos.x - 1, gridpos.y, gridpos.z));
            _Generated_Hexes.Add(new Int3(gridpos.x + 1, gridpos.y, gridpos.z));

            _Generated_Hexes.Add(new Int3(gridpos.x - 1, gridpos.y + 1, gridpos.z));
            _Generated_Hexes.Add(new Int3(gridpos.x + 1, gridpos.y + 1, gridpos.z));
        }
        else
        {
            _Generated_Hexes.Add(new Int3(gridpos.x - 1, gridpos.y - 1, gridpos.z));
            _Generated_Hexes.Add(new Int3(gridpos.x + 1, gridpos.y - 1, gridpos.z));

            _Generated_Hexes.Add(new Int3(gridpos.x - 1, gridpos.y, gridpos.z));
            _Generated_Hexes.Add(new Int3(gridpos.x + 1, gridpos.y, gridpos.z));
        }

        return _Generated_Hexes;
    }

    //---------------------------------------------------------------------
	// Private Fields
	//---------------------------------------------------------------------

    private UIPanel _panel;
    private float _zoomLevel = 1f;
    /// <summary>
    /// Zoom steps, smallest first: ZoomIn moves up the array and ZoomOut moves down.
    /// </summary>
    private float[] _zoomLevelChoices = new float[] { 0.5f, 0.7f, 1.0f };
    /// <summary>
    /// Replaced with the last index in Awake.
    /// </summary>
    private int _zoomLevelIndex = -1;
    /// <summary>
    /// Buffer reused by adjacentGridPositions on every call; it is static, so all instances share
    /// it.
    /// </summary>
    private static FasterList<Int3> _Generated_Hexes = new FasterList<Int3>();
    private float _hexRadius; // radius of each hexagon's circumcircle
    private float _hexWidth; // horizontal spacing between hexagon columns
    private float _hexHeight; // rectangular height of each hexagon
    private float _sensibleAreaWidth;

    /// <summary>
    /// Maps a grid coordinate to its widget hex; start and dead hexes are not stored.
    /// </summary>
    private Dictionary<Int3, GameObject> _hexYPositionsDictionary;

    private float _dropObjectCameraSpeed = 0.015f;

    private GameObject middlePoint;
    private GameObject loadingIcon;

    private bool _isFullyBuilt = false;

    private ICubeCatalog _cubeCatalog;
    private CubeTypeProvider _techTreeData;
    private IUnlockedItemsData _unlockedItemsData;
    private GameObjectFactory _gameObjectFactory;
    private PremiumPurchaseController _gameTimeService;
    private IRobotTier _robotTierData;
    private SpecialItems _specialItemsData;
}
