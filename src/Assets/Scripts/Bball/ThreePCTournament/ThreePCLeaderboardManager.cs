/*
 * Fetches the three-point-contest leaderboard as JSON, stores it in currentTournament and builds a
 * scrollable list of row prefabs from it. The list holds the top ten and, when aboveList is
 * non-empty, an empty buffer row, the players above, the player's own row and the players below.
 * The build coroutine waits until the loading screen is hidden and the challenge rule manager has
 * no pending sync, then scrolls the player's row into view. When opened from game end, the
 * player's row is placed at its previous rank from PlayerPrefs and slid up to its new rank while
 * the rows in between slide down. Time-event callbacks set the countdown label according to the
 * last play window state received.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using com.quavovel.bball.api;
using com.quavovel.bball.data;
using com.quavovel.bball.manager;
using com.quavovel.bball.play.manager;
using com.quavovel.bball.tournament;
using com.quavovel.bball.util;
using com.quavovel.util;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(ThreePCLeaderboardZone))]
public class ThreePCLeaderboardManager : com.quavovel.bball.manager.BManager, ITimeEventsListener
{
    /// <summary>
    /// Replaced only by a successful parse in savethreePCLeaderboardData; the row builders read its
    /// topTen, aboveList, belowList and userSpecificData without null checks.
    /// </summary>
    public allTournaments currentTournament;
    /// <summary>
    /// Set by showThreePCleaderboard; decides whether the rank is saved before building and whether
    /// the rank-change animation runs.
    /// </summary>
    bool isFromGameEnd;
    ThreePCLeaderboardZone _Mzone;
    /// <summary>
    /// Looks up the zone on first use and adds one to this object if none exists.
    /// </summary>
    ThreePCLeaderboardZone mZone
    {
        get
        {
            if (_Mzone == null)
            {
                _Mzone = this.GetOrAddComponent<ThreePCLeaderboardZone>();
            }
            return _Mzone;
        }
    }

    /// <summary>
    /// Index of the last row created; it is advanced before each row, so the buffer row and own row
    /// get their layout index from it.
    /// </summary>
    int leaderBoardRowIndex = -1;

    /// <summary>
    /// Handle to the running build, so a new show call can stop a build that is still waiting for
    /// data.
    /// </summary>
    IEnumerator instantiatePlayerInfoPrefabs;
    /// <summary>
    /// Last state from onEventStateChange; until the first notification it is a default instance.
    /// </summary>
    ThreePCEventData threePCData = new ThreePCEventData();

    public void fetchThreePcLeaderboard()
    {
        // A running dot animation means a fetch is still pending, so further calls are ignored
        // until savethreePCLeaderboardData cancels it.
        if (IsInvoking("AnimateLoadingIndicator"))
            return;

        showLoadingScreen(true);
        // RotateLoader only spins the loader if the loading screen is inactive at the moment it
        // starts.
        StartCoroutine(RotateLoader());
        mZone.Loding_IndicatorText.alignment = TextAnchor.MiddleLeft;
        // Every 0.2 seconds AnimateLoadingIndicator appends a dot, until
        // savethreePCLeaderboardData cancels it.
        InvokeRepeating("AnimateLoadingIndicator", 0f, 0.2f);
        Singleton<DashboardManager>
            .Instance.getThreePCLeaderboard(result =>
            {
                // Data is stored before the screen is hidden because the build coroutine resumes
                // once the screen is inactive and then reads currentTournament.
                savethreePCLeaderboardData(result);
                showLoadingScreen(false);
                Debug.LogError("............Fetch 3PC leaderboard success;.." + result);
            });
    }
    public void savethreePCLeaderboardData(string response)
    {
        ThreePcTournamentData newTournamentData = null;

        try
        {
            // Malformed JSON is swallowed; newTournamentData stays null and the previous
            // currentTournament is kept.
            newTournamentData = JsonUtility.FromJson<ThreePcTournamentData>(response);
        }
        catch (Exception)
        {
        }
        // Cancelling the animation also clears the guard in fetchThreePcLeaderboard, even after a
        // failed parse, so a later fetch can run.
        CancelInvoke("AnimateLoadingIndicator");
        mZone.circularLoader.SetActive(false);

        if (newTournamentData != null)
            currentTournament = newTournamentData.ThreePC;
    }
    void AnimateLoadingIndicator()
    {
        // Each tick adds two characters. Starting empty, the fourth tick makes the text 8 long (>=
        // 7) and clears it, so it cycles through one, two and three dots.
        mZone.Loding_IndicatorText.text += ". ";

        if (mZone.Loding_IndicatorText.text.Length >= 7)
            mZone.Loding_IndicatorText.text = string.Empty;
    }
    public void showLoadingScreen(bool show)
    {
        // Showing the screen also hides the circular loader; hiding the screen leaves the loader
        // as it is.
        mZone.Loading_Screen.SetActive(show);
        if (show)
            mZone.circularLoader.SetActive(false);
    }

    IEnumerator RotateLoader()
    {
        if (mZone.Loading_Screen.activeSelf)
        {
            yield break;
        }
        mZone.circularLoader.SetActive(true);

        while (true)
        {
            // Turns the loader 150 degrees per second about Z, scaled by frame time; the loop has
            // no exit of its own.
            mZone.circularLoader.transform.localEulerAngles -=
                Vector3.forward * (Time.deltaTime * 150);
            yield return 0;
        }
    }


    //																																	SHOW/HIDE USER PREFABS
    /// <summary>
    /// shows the leaderboard prefabs by instantiating them
    /// on call from GameEndUsecase (GameEndUsecase),showIn3PcUGC (threePCManager),(onOkBtnClicked of LobbyManager)
    /// </summary>
    /// <param name="onCloseLeaderboard"></param>
    /// <param name="fromGameEnd"></param>
    public void showThreePCleaderboard(UnityEngine.Events.UnityAction onCloseLeaderboard = null, bool fromGameEnd = false)
    {
        // Stored before the coroutine starts because both the build and ScrollReposition read it.
        isFromGameEnd = fromGameEnd;

        // Stopping an earlier build keeps two coroutines from filling the same list.
        if (instantiatePlayerInfoPrefabs != null)
            StopCoroutine(instantiatePlayerInfoPrefabs);
        instantiatePlayerInfoPrefabs = initiatePlayerInfoPrefabs(onCloseLeaderboard);
        StartCoroutine(instantiatePlayerInfoPrefabs);

        // The heading follows the last event state; the matching countdown text comes from
        // updatePlayWindowEndTimer or updateCurrEventEndTimers.
        if (threePCData.playWindowState == PlayWindowState.IN_PROG)
        {
            mZone.leagueFinishHeading.text = "PLAY WINDOW ENDS IN:";
        }
        else
        {
            mZone.leagueFinishHeading.text = "ROUND ENDS IN:";
        }
    }
    IEnumerator initiatePlayerInfoPrefabs(UnityEngine.Events.UnityAction onCloseLeaderboard)
    {
        // showing zone
        mZone.mObj.SetActive(true);

        // destroy old childs
        mZone.scrollPanel.contentParent.transform.DestroyChilds();

        // waiting for sufficient data loading
        while (mZone.Loading_Screen.activeSelf == true || com.quavovel.bball.play.manager.BManager<ChallengeManager>.Instance.threePCRuleManager.dataSyncIsPending == true)
            yield return null;

        // save rank of the current user
        if (isFromGameEnd == false)
        {
            // Skipped from game end so that PlayerPrefs still holds the previous rank when
            // ScrollReposition reads it.
            PlayerPrefs.SetInt("threePC_Leaderboard_Rank", currentTournament.userSpecificData.rank);
        }
        // Row layout example with topTen 10, above 2, below 2: rows 0-9 top ten, 10 empty buffer,
        // 11-12 above, 13 own row, 14-15 below. showValues maps each index back to its list with
        // the same offsets.
        leaderBoardRowIndex = -1;
        int myRankIndex = -1;
        int topTenLength = currentTournament.segmentSpecificData.topTen.Length;
        int aboveListLength = currentTournament.segmentSpecificData.aboveList.Length;
        int belowListLength = currentTournament.segmentSpecificData.belowList.Length;
        
        // top ten
        for (int i = 0; i < topTenLength; i++)
        {
            leaderBoardRowIndex++;
            fillPlayerInfoInLeaderboardRow(i, mZone.scrollPanel.contentParent.transform);
        }

        // With an empty aboveList only the top ten rows are built: no buffer, own or below rows.
        if (aboveListLength > 0)
        {
            // bufferLeaderBoardRows
            leaderBoardRowIndex++;
            fillPlayerInfoInLeaderboardRow(leaderBoardRowIndex, mZone.scrollPanel.contentParent.transform);

            // above me
            for (int i = topTenLength + 1; i < topTenLength + aboveListLength + 1; i++)
            {
                leaderBoardRowIndex++;
                fillPlayerInfoInLeaderboardRow(i, mZone.scrollPanel.contentParent.transform);
            }

            // currentUser
            leaderBoardRowIndex++;
            fillPlayerInfoInLeaderboardRow(leaderBoardRowIndex, mZone.scrollPanel.contentParent.transform);

            if (belowListLength > 0)
            {
                // below me
                for (int i = topTenLength + aboveListLength + 2; i < topTenLength + aboveListLength + belowListLength + 2; i++)
                {
                    leaderBoardRowIndex++;
                    fillPlayerInfoInLeaderboardRow(i, mZone.scrollPanel.contentParent.transform);
                }
            }
        }

        // let animate to last matched rank if its not 0 and +/- Active
        myRankIndex = currentTournament.userSpecificData.rank - 1;
        // Rank 1 maps to child 0; a rank of 0 or less gives a negative row and ScrollReposition
        // does nothing.
        StartCoroutine(ScrollReposition(mZone.scrollPanel.scrollrect,
                                                  mZone.scrollPanel.contentParent.GetComponent<RectTransform>(),
                                                  myRankIndex));

        // ScrollReposition has already read the old value before its first yield, so this write
        // does not affect the current animation.
        PlayerPrefs.SetInt("threePC_Leaderboard_Rank", currentTournament.userSpecificData.rank);

        // Clearing the listeners first keeps repeated shows from stacking OK handlers.
        mZone.okButton.onClick.RemoveAllListeners();
        mZone.okButton.AllListenerRemoved(mZone.okButton);
        // The OK handler claims the reward, runs the caller's callback, logs, then destroys the
        // rows and hides the panel.
        mZone.okButton.onClick.AddListener(() =>
        {
            // claim a reward
            Singleton<TournamentRewardManager>.Instance.GetTournamentReward();

            if (onCloseLeaderboard != null)
                onCloseLeaderboard.Invoke();

            GoogleAnalyticsManager.Instance.LogScreen("Tap on OK pn 3PC Leaderboard Screen");

            hideThreePCLeaderboard();
        });
    }
    void fillPlayerInfoInLeaderboardRow(int count, Transform contentParent)
    {
        // count is the layout row index; it names the object and selects the data in showValues.
        var p = Instantiate(mZone.scrollPanel.profilePrefab) as GameObject;
        p.transform.SetParent(contentParent, false);
        p.name = "Leaderboard user " + count;
        showValues(p, count);

    }


    void showValues(GameObject profilePrefab, int index, bool lastWeek = false)
    {
        int topTenLength = currentTournament.segmentSpecificData.topTen.Length;
        int aboveListLength = currentTournament.segmentSpecificData.aboveList.Length;
        int belowListLength = currentTournament.segmentSpecificData.belowList.Length;

        TournamentInfo[] userData = null;
        int dataIndex = 0;

        // Index topTen lands in the aboveList branch with dataIndex -1, and the own row gets
        // dataIndex aboveListLength. The buffer return and the userSpecificData branch keep either
        // from being used to index userData.
        if (index < topTenLength)
        {
            // No -1 offset for toptenList
            dataIndex = index;
            userData = currentTournament.segmentSpecificData.topTen;
        }
        else if (index < topTenLength + aboveListLength + 2)
        {
            // -1 offset for bufferList
            dataIndex = index - topTenLength - 1;
            userData = currentTournament.segmentSpecificData.aboveList;
        }
        else
        {
            // -2 offset for bufferList and CurrentUser
            dataIndex = index - (topTenLength + aboveListLength) - 2;
            userData = currentTournament.segmentSpecificData.belowList;
        }

        if(userData == null)
        {
            return;
        }
        var threePCPrefab = profilePrefab.GetComponent<ThreePCLeaderboardRow>();

        //buffer row
        if (index == topTenLength)
        {
            threePCPrefab.playerInfoObj.SetActive(false);
            threePCPrefab.emptyIndicator.SetActive(true);
            return;
        }
        else
        {
            // Normal rows
            threePCPrefab.playerInfoObj.SetActive(true);
            threePCPrefab.emptyIndicator.SetActive(false);
        }

        // Indices above TotalLength + 2, or below zero, keep the info panel shown but receive no
        // values.
        if (index > currentTournament.segmentSpecificData.TotalLength + 2 || index < 0)
        {
            return;
        }

        // Middle Own row
        if (index == topTenLength + aboveListLength + 1)
        {
            // The own row is filled from userSpecificData, not from an entry in aboveList.
            threePCPrefab.setValues(currentTournament.userSpecificData);
        }
        else
        {
            threePCPrefab.setValues(userData[dataIndex]);
        }
    }

    public void hideThreePCLeaderboard()
    {
        //destroy cloned prefabs
        mZone.scrollPanel.contentParent.transform.DestroyChilds();
        mZone.mObj.SetActive(false);
    }


    IEnumerator ScrollReposition(ScrollRect scrollRect, RectTransform contentParent, int row)
    {

        // A negative row gives nothing to scroll to or animate.
        if (row < 0)
            yield break;

        // 30 is used when no rank has been stored yet.
        int userOldRank = PlayerPrefs.GetInt("threePC_Leaderboard_Rank", 30);

        // Wait can count specified frames //works on contentParent on Verticle layout and scroll-rect
        yield return null;

        if (scrollRect != null)
            scrollRect.StopMovement();

        Vector2 prefabSize = contentParent.GetComponent<GridLayoutGroup>().cellSize;
        // Each row takes the cell height plus vertical spacing; inactive rows add nothing to
        // totalScrollHeight.
        float cellHeight = prefabSize.y + contentParent.GetComponent<GridLayoutGroup>().spacing.y;

        Rect scrollViewRect = scrollRect.GetComponent<RectTransform>().rect;
        float totalScrollHeight = 0;
        for (int x = 0; x < contentParent.transform.childCount; x++)
        {
            totalScrollHeight += contentParent.transform.GetChild(x).gameObject.activeSelf ? cellHeight : 0;
        }

        // Aims three rows past the player's row, clamped to the last child, so a few rows below it
        // stay visible.
        int _rowForAutoScroll = Mathf.Min(row + 3, contentParent.transform.childCount - 1);

        RectTransform target = contentParent.transform.GetChild(_rowForAutoScroll).GetComponent<RectTransform>();
        // Scrolls only when the target's bottom edge is below the viewport. Example: cell 100,
        // view 500, target at y -1200 gives y = 1200 - 500 + 100 = 800; with 1600 of content, 500
        // + 800 stays inside, so the offset is 800.
        if (Mathf.Abs(target.transform.localPosition.y) + cellHeight > scrollViewRect.height)
        {
            float y = Mathf.Abs(target.transform.localPosition.y) -
                scrollViewRect.height + cellHeight;
            float diffHeight = (scrollViewRect.height + y) - totalScrollHeight;
            // If the offset would run past the content end, it is pulled back by the overshoot
            // plus 10. With 1200 of content, diff = 100 and y = 710.
            if (diffHeight > 0)
            {
                y -= diffHeight;
                y += 10f;
            }
            contentParent.anchoredPosition = new Vector2(contentParent.anchoredPosition.x, Mathf.Abs(y));
        }

        // animate only if shown from game end
        if (!isFromGameEnd)
            yield break;

        // animate only if user's rank is changed from last time
        userOldRank = Mathf.Min(userOldRank, contentParent.transform.childCount);
        // Stops when the rank is unchanged (row equals old rank minus 1) or the row lies past the
        // last child.
        if (row == (userOldRank - 1) || row >= contentParent.transform.childCount)
            yield break;

        Transform curUserTransform = mZone.scrollPanel.contentParent.transform.GetChild(row);
        // The player's row is first moved to sibling index userOldRank, then slid back up to row.
        MoveUserToSpecificPosition(curUserTransform, userOldRank);
        StartCoroutine(AutoScrollUserUp(curUserTransform, row, userOldRank, () => { }));

    }

    void MoveUserToSpecificPosition(Transform userPrefab, int oldRank)
    {
        // A negative rank leaves the order unchanged.
        if (oldRank < 0)
            return;

        userPrefab.SetSiblingIndex(oldRank);
    }

    IEnumerator AutoScrollUserUp(Transform userPrefab, int userNewRank, int userOldRank, UnityEngine.Events.UnityAction onComplete)
    {
        if (userOldRank < 1)
        {
            yield break;
        }
        // userNewRank here is a row index; a value of 30 ends without animating.
        if (userNewRank == 30)
        {
            yield break;
        }
        Debug.LogError("............. new rank....." + userNewRank + "...........old rank:" + userOldRank);
        // Waits a frame so the layout has placed the moved row before positions are read.
        yield return new WaitForEndOfFrame();

        if (userOldRank <= userNewRank)
        {
            // When the old rank is not below the new one, it is replaced by newRank + 1, capped at
            // 29.
            userOldRank = Mathf.Min((userNewRank + 1), 29);
        }
        // Example: new row 3, old 8. The five rows at indices 3-7 are collected; each slides down
        // one step while the player's row climbs five.
        int totalObjToMove = userOldRank - userNewRank;

        Transform[] allMovableTransforms = new Transform[totalObjToMove];

        Transform parent = userPrefab.parent;
        int userNewRankCache = userNewRank;
        for (int i = 0; i < totalObjToMove; i++)
        {
            allMovableTransforms[i] = parent.GetChild(userNewRankCache);
            userNewRankCache++;
        }

        // One step is the distance from the last collected row to the player's row.
        float perPrefabDis = Mathf.Abs(allMovableTransforms[allMovableTransforms.Length - 1].transform.localPosition.y - userPrefab.transform.localPosition.y);
        float userDistToCover = perPrefabDis * totalObjToMove;

        // Both speeds are a thirtieth of their distance, so the slide takes about 30 frames.
        float userSpeed = userDistToCover / 30;
        float otherSpeed = perPrefabDis / 30;

        // Disable Auto sort, so prefab could travel freely
        mZone.scrollPanel.contentParent.GetComponent<GridLayoutGroup>().enabled = false;

        while (userDistToCover >= 0.1f)
        {
            userPrefab.transform.localPosition = new Vector2(userPrefab.transform.localPosition.x, userPrefab.transform.localPosition.y + userSpeed);
            userDistToCover -= userSpeed;
            for (int i = 0; i < totalObjToMove; i++)
            {
                allMovableTransforms[i].transform.localPosition = new Vector2(allMovableTransforms[i].transform.localPosition.x, allMovableTransforms[i].transform.localPosition.y - otherSpeed);
            }
            yield return new WaitForEndOfFrame();
        }

        // The sibling order is set to the new index before the grid is re-enabled, so the layout
        // keeps the row where it ended.
        userPrefab.SetSiblingIndex(userNewRank);

        // Enable auto sort
        mZone.scrollPanel.contentParent.GetComponent<GridLayoutGroup>().enabled = true;

        // The row flashes for 1.25 seconds, then onComplete runs.
        userPrefab.GetComponent<ThreePCLeaderboardRow>().flashAnimObj.SetActive(true);

        yield return new WaitForSeconds(1.25f);

        userPrefab.GetComponent<ThreePCLeaderboardRow>().flashAnimObj.SetActive(false);

        onComplete.Invoke();
    }

    //-------------------------------
    public void onOkBtnClick()
    {
    }

    #region Entering life cycle

    protected void Start()
    {
        // Registers for time-event callbacks; OnDestroy removes the registration so a destroyed
        // manager is no longer called.
        AllListeners.Instance.timeEventsListener.Add(this);
    }

    protected void OnDestroy()
    {
        AllListeners.Instance.timeEventsListener.Remove(this);
    }
    #endregion
    #region ITimeEventsListener

    public void onEventStateChange(ThreePCEventData eventState)
    {
        // Stored for the heading choice and for the timer callbacks.
        threePCData = eventState;
    }

    public void updateCurrEventStartTimers(string[] startTimers)
    {
    }

    public void updateNxtEventStartTimers(string[] startTimers)
    {
    }

    public void updateNxtEventEndTimers(string[] endTimers)
    {
    }

    public void updateCurrEventEndTimers(string[] endTimers)
    {
        // A negative currentRound means there is no round timer to show.
        if (threePCData.currentRound < 0)
            return;

        // Outside the play window, the label shows the end timer of the current round, indexed by
        // currentRound.
        if (threePCData.playWindowState != PlayWindowState.IN_PROG)
            mZone.leagueFinishTimer.text = endTimers[threePCData.currentRound];
    }

    public void updatePlayWindowEndTimer(string timer)
    {
        if (threePCData.currentRound < 0)
            return;

        // During the play window, this timer is shown instead of the round timer.
        if (threePCData.playWindowState == PlayWindowState.IN_PROG)
            mZone.leagueFinishTimer.text = timer;
    }
    #endregion ITimeEventsListener
}
