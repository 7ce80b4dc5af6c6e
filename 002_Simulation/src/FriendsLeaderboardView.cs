/*
 * Shows a friends leaderboard as a fixed set of row objects that scroll over the entries of the
 * current ClusterData page. Start caches the designer-set colours and texts, builds a
 * LeaderboardLine from each row's children, blanks the view, then attaches to the injected
 * controller and listens for loaded pages. Each loaded page resets the scroll window to start five
 * entries above Parent and redraws. Up and down input moves that window by a screen of rows, while
 * left and right input asks the controller for another page. The row at Parent is highlighted and
 * marked with the arrow in place of its online dot.
 */
using System;
using Svelto.IoC;
using UnityEngine;

public class FriendsLeaderboardView : MonoBehaviour
{
    #region Public Members
    public UILabel leaderboardTier;
    public UILabel leaderboardPager;
    public UILabel pageUpLabel;
    public UILabel pageDownLabel;
    public UISprite pageUpArrow;
    public UISprite pageDownArrow;
    public GameObject[] playerLines;
    public GameObject arrow;
    public UILabel headerLabel;
    public Color greyedOutColour = new Color(0.254901975f, 0.2509804f, 0.24705882f, 1f);

    public string header = TextKeysFriend.Header_Friends;

    public Color onLineColour = new Color(0.22745098f, 0.72156864f, 0.45490196f, 1f);
    public Color offLineColour = new Color(0.85882354f, 0f, 0f, 1f);

    public GameObject lockedStateView;
    public GameObject unlockedStateView;

    public UILabel pageLeftLabel;
    public UILabel pageRightLabel;

    #endregion Public Members

    #region Private Members
    /// <summary>
    /// Parallel to playerLines: lines[i] holds the labels and widgets found under playerLines[i].
    /// </summary>
    LeaderboardLine[] lines;
    /// <summary>
    /// Entry index shown on the first row; rows show entries from here on, up to leaderboardSize.
    /// </summary>
    uint leaderboardStartIndex;
    uint leaderboardSize;
    Color normalArrowColour;
    Color normalColour, normalTextColour, highlightedColour, highlightedTextColour;
    string normalHeaderText;

    Color pageLeftRightColor;
    /// <summary>
    /// Row currently highlighted; it starts at 5, the row whose colours InitializeLines reads as
    /// highlighted. A value at or above the row count means no row is highlighted.
    /// </summary>
    uint arrowStartPosition = 5;
    string leaderboardSizeText;

    FriendsLeaderboardController _leaderboard;
    #endregion Private Members

    #region Structures

    public struct LeaderboardLine
    {
        public UILabel rankLabel;
        public UILabel nameLabel;
        public UILabel scoreLabel;

        public UIWidget boxGreyStripe;

        public UISprite playerOnLineStatus;
    }

    #endregion Structures

    #region Svelto Injection
    [Inject]
    internal FriendsLeaderboardController LeaderboardDataSource { private get { return _leaderboard; } set { _leaderboard = value; } }
    #endregion Svelto Injection

    #region MonoBehaviour Overrides
    /// <summary>
    /// Colours and texts are read before ClearCurrentLeaderboard greys them, so they keep the
    /// designer values. InitializeLines must run before SetLeaderboardAsLoading because the clear
    /// iterates lines.
    /// </summary>
    private void Start()
    {
        leaderboardSizeText = leaderboardTier.text;
        pageLeftRightColor = pageUpLabel.color;
        normalArrowColour = pageUpArrow.color;

        normalHeaderText = headerLabel.text;
        InitializeLines();

        SetLeaderboardAsLoading();

        LeaderboardDataSource.Attach(this);
        LeaderboardDataSource.AddPageLoadedListener(RequestLeaderBoardForPlatoonMemebers);
    }

    void OnDestroy()
    {
        LeaderboardDataSource.Detach(this);
        LeaderboardDataSource.RemovePageLoadedListener(RequestLeaderBoardForPlatoonMemebers);
    }

    /// <summary>
    /// Left and right reset their label to the normal colour before paging; OnFirstPageLeft and
    /// OnLastPageRight grey them again when paging reaches an end.
    /// </summary>
    private void Update()
    {
        if (InputManager.GetInstance().GetButtonDown("FriendsLeaderboardUp"))
            MoveUpLeaderboard();

        if (InputManager.GetInstance().GetButtonDown("FriendsLeaderboardDown"))
            MoveDownLeaderboard();

        if (InputManager.GetInstance().GetButtonDown("FriendsLeaderboardLeft"))
        {
            pageLeftLabel.color = pageLeftRightColor;
            LeaderboardDataSource.PreviousPage();
        }

        if (InputManager.GetInstance().GetButtonDown("FriendsLeaderboardRight"))
        {
            pageRightLabel.color = pageLeftRightColor;
            LeaderboardDataSource.NextPage();
        }
    }

    #endregion MonoBehaviour Overrides

    #region Callback Handlers
    /// <summary>
    /// leaderboardSize counts Ids, so Names must have at least as many entries. Parent 12 gives a
    /// start of 7; Parent 3 gives 3 - 5 = -2, which is clamped to 0. The int cast before
    /// subtracting keeps the uint from wrapping.
    /// </summary>
    private void RequestLeaderBoardForPlatoonMemebers(ClusterData result)
    {

        leaderboardSize = (uint)result.Ids.Count;
        leaderboardStartIndex = (uint)Math.Max(0, (int)result.Parent - 5);
        
        headerLabel.text = header;
        
        UpdateOnScreenDetails(result);

        
    }

    /// <summary>
    /// Moves only while a full screen of rows still lies below. With 10 rows and size 25, start
    /// goes 0, 10, 20 and stops there because 30 is not below 25.
    /// </summary>
    private void MoveDownLeaderboard()
    {
        if (leaderboardStartIndex + playerLines.GetLength(0) < leaderboardSize)
        {

            leaderboardStartIndex = (uint)Math.Max(0, (int)leaderboardStartIndex + playerLines.GetLength(0));
            UpdateOnScreenDetails(LeaderboardDataSource.GetPage());

            Fabric.EventManager.Instance.PostEvent(AudioFabricEvent.Name(AudioFabricGameEvents.UIButtonSelect));
        }
    }

    /// <summary>
    /// The int cast and Math.Max clamp the step at 0, so start 7 with 10 rows becomes 0 rather than
    /// a wrapped uint.
    /// </summary>
    private void MoveUpLeaderboard()
    {
        if (leaderboardStartIndex > 0)
        {
            leaderboardStartIndex = (uint)Math.Max(0, (int)leaderboardStartIndex - playerLines.GetLength(0));
            // Redraws using the controller's current page from GetPage.
            UpdateOnScreenDetails(LeaderboardDataSource.GetPage());

            Fabric.EventManager.Instance.PostEvent(AudioFabricEvent.Name(AudioFabricGameEvents.UIButtonSelect));
        }
    }

    public void OnFirstPageLeft()
    {
        pageLeftLabel.color = greyedOutColour;    
    }

    public void OnLastPageRight()
    {
        pageRightLabel.color = greyedOutColour;        
    }


    #endregion Callback Handlers

    #region  Public Methods

    public void SetLeaderboardAsLoading()
    {
        ClearCurrentLeaderboard();
        headerLabel.text = normalHeaderText;
    }

    /// <summary>
    /// Reports the locked view's own active flag, not whether it is visible in the hierarchy.
    /// </summary>
    public bool IsLocked()
    {
        return lockedStateView.activeSelf;
    }

    /// <summary>
    /// Clears the rows before switching views, so unlocking shows an empty board until a page is
    /// drawn.
    /// </summary>
    public void SetLeaderboardLocked(bool locked)
    {
        ClearCurrentLeaderboard();

        if (locked)
        {
            lockedStateView.SetActive(true);
            unlockedStateView.SetActive(false);
        }
        else
        {
            lockedStateView.SetActive(false);
            unlockedStateView.SetActive(true);
        }
    }

    /// <summary>
    /// Matches rows by their displayed name text. The index counter stops the scan at the first row
    /// past the last entry, so blank rows are never compared.
    /// </summary>
    public void UpdateOnLineStatus(string playerName, bool onLine)
    {

        int index = (int)leaderboardStartIndex;

        for (int i = 0; i < lines.GetLength(0); i++)
        {
            if (index >= leaderboardSize) break;

            if (lines[i].nameLabel.text == playerName)
            {
                if (onLine)
                {
                    lines[i].playerOnLineStatus.color = onLineColour;
                }
                else
                {
                    lines[i].playerOnLineStatus.color = offLineColour;
                }
            }

            index++;
        }
    }
    #endregion  Public Methods

    #region Private Methods

    /// <summary>
    /// Each filled row shows its rank as index + 1, the name, and the Ids value with thousands
    /// separators (12345 as 12,345 in an English culture), plus the online colour from the
    /// controller. Rows past leaderboardSize are blanked and their dot hidden.
    /// </summary>
    void UpdateOnScreenDetails(ClusterData Leaderboard)
    {

        int index = (int)leaderboardStartIndex;

        // The tier label is the cached original text with the page Id appended.
        leaderboardTier.text = leaderboardSizeText + Leaderboard.Id.ToString();

        for (int loop = 0; loop < lines.GetLength(0); loop++)
        {
            if (index < leaderboardSize)
            {
                lines[loop].rankLabel.text = (index + 1).ToString();
                lines[loop].nameLabel.text = Leaderboard.Names[index];
                lines[loop].scoreLabel.text = Leaderboard.Ids[index].ToString("#,0");
                lines[loop].playerOnLineStatus.gameObject.SetActive(true);

                if (LeaderboardDataSource.IsOnline(Leaderboard.Names[index]))
                {
                    lines[loop].playerOnLineStatus.color = onLineColour;
                }
                else
                {
                    lines[loop].playerOnLineStatus.color = offLineColour;
                }
                index++;
            }
            else
            {
                lines[loop].rankLabel.text = String.Empty;
                lines[loop].nameLabel.text = String.Empty;
                lines[loop].scoreLabel.text = String.Empty;
                lines[loop].playerOnLineStatus.gameObject.SetActive(false);
            }

        }

        // Up is enabled when rows lie above the window; down uses the same test as
        // MoveDownLeaderboard.
        if (leaderboardStartIndex > 0)
        {
            pageUpLabel.color = pageLeftRightColor;
            pageUpArrow.color = normalArrowColour;
        }
        else
        {
            pageUpLabel.color = greyedOutColour;
            pageUpArrow.color = greyedOutColour;
        }

        if (leaderboardStartIndex + playerLines.GetLength(0) < leaderboardSize)
        {
            pageDownLabel.color = pageLeftRightColor;
            pageDownArrow.color = normalArrowColour;
        }
        else
        {
            pageDownLabel.color = greyedOutColour;
            pageDownArrow.color = greyedOutColour;
        }

        // Row index of Parent inside the window: Parent 12 with start 7 gives row 5. If the window
        // starts past Parent, the uint subtraction wraps to a large value, the row-count checks
        // below fail, no row is highlighted and the arrow hides.
        uint ArrowPosition = Leaderboard.Parent - leaderboardStartIndex;

        // The previously highlighted row gets its normal colours back before the new row is
        // coloured.
        if (arrowStartPosition < playerLines.GetLength(0))
        {
            SetFriendLineColour(arrowStartPosition, normalColour, normalTextColour);
        }

        arrowStartPosition = ArrowPosition;

        if (arrowStartPosition < playerLines.GetLength(0))
        {
            SetFriendLineColour(arrowStartPosition, highlightedColour, highlightedTextColour);
        }

        HighLightPlayer(arrowStartPosition);

    }



    /// <summary>
    /// c1 colours the stripe widget and c2 the three labels.
    /// </summary>
    void SetFriendLineColour(uint line, Color c1, Color c2)
    {
        lines[line].boxGreyStripe.color = c1;
        lines[line].rankLabel.color = c2;
        lines[line].nameLabel.color = c2;
        lines[line].scoreLabel.color = c2;
    }

    /// <summary>
    /// Reparents the arrow to the row but keeps its local offset, so it sits at the same spot on
    /// every row. The row's online dot is hidden because the arrow takes its place.
    /// </summary>
    void HighLightPlayer(uint line)
    {
        if (line < playerLines.GetLength(0))
        {
            Vector3 relativePosition = arrow.transform.localPosition;
            arrow.transform.parent = playerLines[line].transform;

            arrow.transform.localPosition = relativePosition;

            arrow.SetActive(true);
            lines[line].playerOnLineStatus.gameObject.SetActive(false);

        }
        else
        {
            arrow.SetActive(false);
        }
    }

    /// <summary>
    /// Row children are found by name prefix, and any that are missing leave that field null. Row
    /// 5's name and stripe colours become the highlighted colours and the first other row's stripe
    /// colour becomes the normal one. normalTextColour ends as the last non-5 row's name colour.
    /// </summary>
    void InitializeLines()
    {

        int numberOfPlayerLines = playerLines.GetLength(0);
        bool getNormalBoxColour = false;
        bool getHighLightBoxColour = false;

        lines = new LeaderboardLine[numberOfPlayerLines];

        for (int index = 0; index < playerLines.GetLength(0); index++)
        {
            // A null row is skipped, leaving its LeaderboardLine with all fields null.
            if (playerLines[index] == null)
                continue;

            for (int childIndex = 0; childIndex < playerLines[index].transform.childCount; childIndex++)
            {
                GameObject child = playerLines[index].transform.GetChild(childIndex).gameObject;
                if (child.name.StartsWith(FriendLeaderboardLineStrings.NameLabelRankPrefix))
                    lines[index].rankLabel = child.GetComponent<UILabel>();

                else if (child.name.StartsWith(FriendLeaderboardLineStrings.NameLabelNamePrefix))
                {
                    lines[index].nameLabel = child.GetComponent<UILabel>();

                    if (index == 5)
                    {
                        highlightedTextColour = lines[index].nameLabel.color;
                    }
                    else
                    {
                        normalTextColour = lines[index].nameLabel.color;
                    }
                }

                else if (child.name.StartsWith(FriendLeaderboardLineStrings.NameLabelScorePrefix))
                    lines[index].scoreLabel = child.GetComponent<UILabel>();

                else if (child.name.StartsWith(FriendLeaderboardLineStrings.NameEnemyDotPrefix))
                {
                    lines[index].boxGreyStripe = child.GetComponent<UIWidget>();

                    if (lines[index].boxGreyStripe != null && index == 5 && getHighLightBoxColour == false)
                    {
                        getHighLightBoxColour = true;
                        highlightedColour = lines[index].boxGreyStripe.color;
                    }
                    else if (lines[index].boxGreyStripe != null && index != 5 && getNormalBoxColour == false)
                    {
                        getNormalBoxColour = true;
                        normalColour = lines[index].boxGreyStripe.color;
                    }
                }

                else if (child.name.Contains(FriendLeaderboardLineStrings.NameFriendOnlinePrefix))
                {
                    lines[index].playerOnLineStatus = child.GetComponent<UISprite>();
                }
            }
        }
    }

    /// <summary>
    /// Blanks every row, gives each stripe the normal colour and hides the dots and the arrow. It
    /// also clears the pager and tier text and greys all four paging controls.
    /// </summary>
    void ClearCurrentLeaderboard()
    {
        foreach (var line in lines)
        {
            line.rankLabel.text = String.Empty;
            line.nameLabel.text = String.Empty;
            line.scoreLabel.text = String.Empty;

            line.boxGreyStripe.color = normalColour;

            line.playerOnLineStatus.gameObject.SetActive(false);
        }

        leaderboardPager.text = String.Empty;
        leaderboardTier.text = String.Empty;

        arrow.SetActive(false);

        pageUpLabel.color = greyedOutColour;
        pageDownLabel.color = greyedOutColour;
        pageDownArrow.color = greyedOutColour;
        pageUpArrow.color = greyedOutColour;
    }
    #endregion Private Methods
}
