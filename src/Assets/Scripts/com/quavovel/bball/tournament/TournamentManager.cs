using System;
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using com.quavovel.bball.data;
using com.quavovel.bball.util;
using com.quavovel.bball.manager;
using com.quavovel.bball.ui;
using UnityEngine.Events;
using com.quavovel.bball.api;
using com.quavovel.util;
using System.Collections.Generic;
using System.Text;
using com.quavovel.bball.play.manager;
using Facebook.Unity;
using FyberPlugin;

namespace com.quavovel.bball.tournament
{
    public class TournamentManager : BMonoBehaviour, IDashboard
    {
        #region /* public variables
        public AllTournamentData allTournaments_ThisWeek;
        public AllTournamentData allTournaments_PreviousWeek;
        public bool newUniversityEnrollInProgress;

        public bool atleastOneMatchWon;
        private int lBDwnldTimeIncrmntl;
        float ldlastGetTime=0;
        #endregion

        #region /* private variables
        string schoolName = string.Empty;
        allTournaments currentTournament;
        bool prefabsInitiated;
        bool scrollThisWeek_Lock;
        bool scrollLastWeek_Lock;
        bool once;
        bool wasFromHome = true;

        int BG_Line_Height_InWorldSchl = 1401; //1401
        int BG_Line_Height_InOther = 944; //944
        int MiddlePanelHeight_InWorldSchl = 959; //959
        int MiddlePanelHeight_InOther = 682; //682
        int ScrollViewHeight_InWorldSchl = -90; //-90
        int ScrollViewHeight_InOther = -229; //-229

        int leaderBoardRowIndex = -1;
        int myRankIndex = -1;

        int tournamentIndex = 0;
        int lastVisitedTab;
        double tournamentTimePassed_Cache;

        private TournamentZone _tZone;
        public TournamentZone tZone
        {
            get
            {
                if (_tZone == null)
                {
                    _tZone = GetComponent<TournamentZone>();
                }

                return _tZone;
            }
        }

        private bool getTournamentDashboardCalledFromStart;

        public bool currentWeekDataLoaded=false;

        int userSchoolRank_Cache;
        int userConferenceRank_Cache;
        int userQualify_Cache;

        bool tournamentDownloadInProgress = false;
        bool disabledToShowUserProfile;

        FbLoginPopupController fbLoginPopup;
        LeagueInfo _LeagueInfo;

        IEnumerator InitiatePlayerInfoPrefabs;
        int userRank;
        Vector3 thisLocPos = Vector3.zero;
        double timeElapsedInSecond;
        double m_tournamentRemainingTime_InSecond;
        int lastRank;
        bool isLeagueFromGameEnd;

        int lastScrollContentNo_ThisWeek, lastScrollContentNo_LastWeek;
        float eachContentWidth_ThisWeek, eachContentWidth_LastWeek;

        RectTransform scrollContentRect_ThisWeek;
        const int maxItemInScreen = 7;

        const float userProfileUpperHeight = 1537f; 
        const float userProfileDownHeight = 158.3f;
        const float userProfileDownHeight_LastWeek = 124.2f;

        allTournaments lastWeekTour;

        const int blockThreshHold = 20;
        bool isLeagueFromGameEndDivision;
        bool isThreePCGameEndLeaderboard;
        Vector2 mainBGOldPos;
        Vector2 mainBGOldSize;

        #endregion


        #region tournament timer engine
        public void OnTimerUpdation(TimeSpan[] timeSpanArray)
        {

        }
        #endregion

        #region /* engine start */

        void Awake()
        {
            showLoadingScreen(true);
        }
        void Start()
        {
            allTournaments_ThisWeek.startTime = DateTime.UtcNow;
            scrollContentRect_ThisWeek = tZone.scrollPanel.contentParent.GetComponent<RectTransform>();

            
            if (!isLeagueFromGameEnd && !isLeagueFromGameEndDivision)
            {
                GetLatestTournamentDasboard();
                getTournamentDashboardCalledFromStart = true;
            }
        }

        public void GetOnlyLeaderboard(){
            currentWeekDataLoaded = false;
            bool onlyGetLeaderboard = DashboardManager.GetInstance().dashboardInfo.TOTAL_MATCHES() > 1 ? false : true;
            GetLatestTournamentDasboard(onlyGetLeaderboard);
        }


        IEnumerator MakeNonEmptySure()
        {
            if (tZone.scrollPanel.contentParent.transform.childCount == 0)
            {
                showLoadingScreen(true);
                if (allTournaments_ThisWeek.conference.segmentSpecificData.topTen.Length > 0)
                {
                    showTabOnOffSprites(lastVisitedTab);
                    showLoadingScreen(false);
                }
                else if (!tournamentDownloadInProgress)
                {
                    GetLatestTournamentDasboard();
                }
            }
            yield return new WaitForSeconds(2f);

        }
        void OnEnable()
        {
            Debug.LogError("OnEnable statuses: " + isLeagueFromGameEndDivision + " : " + isLeagueFromGameEnd + " : " + thisLocPos);

            if (isLeagueFromGameEndDivision)
            {
                return;
            }
            GameEndCustomization(isLeagueFromGameEnd);
            if (isLeagueFromGameEnd)
            {
                PlayerPrefs.SetInt("userQualify_Cache", allTournaments_ThisWeek.qualifier.userSpecificData.rank);
                return;
            }

            StartCoroutine(MakeNonEmptySure());

            if (thisLocPos != Vector3.zero)
            {
                tZone.mainBG.GetComponent<RectTransform>().anchoredPosition = mainBGOldPos;
                tZone.mainBG.GetComponent<RectTransform>().sizeDelta = mainBGOldSize;
                transform.localPosition = new Vector3(1f, -27.3f, 0f);
            }


            if (!once)
            {
                showLoadingScreen(true);
                if (!getTournamentDashboardCalledFromStart)
                    GetLatestTournamentDasboard();
            }

            if (allTournaments_ThisWeek.qualifier.segmentSpecificData.topTen.Length == 0)
            {
                showLoadingScreen(true);
            }


            once = true;

            if (wasFromHome)
            {
                PlayerPrefs.SetInt("checkSuccessful", 10);

                Singleton<AllListeners>.Instance.tournamentListener.ForEach((x) => x.OnTournamentWindowOpen());

                if (once)
                {

                    if (atleastOneMatchWon && lBDwnldTimeIncrmntl % 2 == 0)
                    {

                    }
                    else if (Time.timeSinceLevelLoad - ldlastGetTime >= 3)
                    {
                        GetLatestTournamentDasboard();
                    }
                    lBDwnldTimeIncrmntl++;
                }

                //now do what had to be done onstart
                TournamentTypeInfo data = UIManager.GetInstance().getTournamentItemsData<TournamentTypeInfo>(tournamentDataRetType.tournamentTypeInfo, 0);
                if(prefabsInitiated){
                    if(newUniversityEnrollInProgress){
                        StartCoroutine(OnNewUniversityEnrollment());
                    }else{
                        showTabOnOffSprites(0);
                    }

                }


                BottomZone bottomBtns = UIManager.GetInstance().gameUIManager.mZone.bZone;
                if (bottomBtns.particleObj != null)
                {
                    bottomBtns.particleObj.SetActive(false);
                }
            }
            wasFromHome = true;
            GoogleAnalyticsManager.Instance.LogScreen("Tournament Screen");

            if (allTournaments_ThisWeek == null || allTournaments_ThisWeek.school == null)
            {
                showLoadingScreen(true);
            }
            userConferenceRank_Cache = allTournaments_ThisWeek.conference.userSpecificData.rank;
            PlayerPrefs.SetInt("userQualify_Cache", allTournaments_ThisWeek.qualifier.userSpecificData.rank);
            userSchoolRank_Cache = allTournaments_ThisWeek.school.userSpecificData.rank;

            disableHomeButton();

            //V.IMP:::: sometimes the content becomes null, so made it sure that there's always atleast one item.
            if (tZone.scrollPanel.contentParent.transform.childCount == 0)
            {
                showLoadingScreen(true);
                GetLatestTournamentDasboard();
            }
        }

        void RemoveLoading()
        {
            if (allTournaments_ThisWeek.qualifier.segmentSpecificData.topTen.Length > 0)
            {
                showLoadingScreen(false);
            }
        }

        public void StartEngine()
        {
            GetPreviousWeekTournamentDashboard();
            if (PlayerPrefs.GetInt("checkSuccessful") == 11)
            {
                tZone.rankUpArrow.SetActive(true);
                tZone.rankDownArrow.SetActive(false);
            }
            else if (PlayerPrefs.GetInt("checkSuccessful") == 12)
            {
                tZone.rankUpArrow.SetActive(false);
                tZone.rankDownArrow.SetActive(true);
            }
            Singleton<AllListeners>.Instance.Add<IDashboard>(Singleton<AllListeners>.Instance.dashboardListener, this);
        }

        IEnumerator Generate2EmptyRow()
        {
            Transform contentParent = tZone.scrollPanel.contentParent.transform;
            Debug.LogError("childcount: " + contentParent.childCount);

            while (contentParent.childCount == 0)
            {
                yield return new WaitForSeconds(0.2f);
                Debug.Log("still childcount 0");
            }
            Debug.LogError("new childcount: " + contentParent.childCount);

            GameObject Obj1 = Instantiate(tZone.scrollPanel.profilePrefab) as GameObject;
            GameObject Obj2 = Instantiate(tZone.scrollPanel.profilePrefab) as GameObject;

            Obj1.transform.SetParent(contentParent, false);
            Obj2.transform.SetParent(contentParent, false);

            Obj1.GetComponent<LeaderboardPlayerInfoManager>().mZone.playerInfoRow.mObj.SetActive(false);
            Obj2.GetComponent<LeaderboardPlayerInfoManager>().mZone.playerInfoRow.mObj.SetActive(false);
            yield return 0;
        }
        public void CallFromGameEnd(bool fromGameEnd, UnityAction onButtonClick)
        {
            GameEndCustomization(fromGameEnd);
            if (!tZone.gameEndLoadingText.activeSelf)
            {
                showTabOnOffSprites(0);
            }
            StartCoroutine(Generate2EmptyRow());
            tZone.popUpBG.SetActive(false);

            tZone.leaguegameEndOKbutton.onClick.AddListener(() =>
            {
                tZone.popUpBG.SetActive(true);
                GameEndTournamentClose();
                tZone.leaguegameEndOKbutton.onClick.RemoveAllListeners();
                onButtonClick();
                tZone.rankUpArrow.SetActive(true);
            });
        }
        void GameEndCustomization(bool fromGameEnd)
        {
            if (isLeagueFromGameEndDivision)
            {
                return;
            }
            Debug.LogError("gamend customization called..." + fromGameEnd);
            foreach (GameObject i in tZone.gameEndAssets)
            {
                i.SetActive(fromGameEnd);
            }
            foreach (GameObject i in tZone.nonGameEndAssets)
            {
                i.SetActive(!fromGameEnd);
            }

            isLeagueFromGameEnd = fromGameEnd;

            if (fromGameEnd)
            {
                if (_LeagueInfo == null)
                {
                    setCurrentLeagueOfPlayer();
                }

                tZone.gameEndDivisionIcon.sprite = tZone.LeagueIcons[getCurrentLeagueID()];
                tZone.gameEndDivisionText.text = _LeagueInfo.name.ToUpper();

                if (!gameObject.activeSelf)
                    gameObject.SetActive(true);                
            }
            else
            {
                RepositionUITabs(tournamentIndex);
            }
        }

        private void disableHomeButton()
        {
            Singleton<UIManager>.Instance.gameUIManager.mZone.bZone.animatingBottomBarText(false, false, false);
            Singleton<UIManager>.Instance.gameUIManager.mZone.bZone.reset();
        }

        #endregion


        public void ShowTournamentScreen(bool show, bool fromHome = false)
        {
            wasFromHome = fromHome;
            gameObject.SetActive(true);
        }

        // Dashboard Stuffs

        void GetLatestTournamentDasboard(bool GetOnly = false)
        {
            if (IsInvoking("AnimateLoadingIndicator"))
                return;

            if (tournamentDownloadInProgress)
                return;

            ldlastGetTime = Time.timeSinceLevelLoad;

            tZone.Loding_IndicatorText.alignment = TextAnchor.MiddleLeft;
            InvokeRepeating("AnimateLoadingIndicator", 0, 0.2f);

            StartCoroutine(RotateLoader());

            tournamentDownloadInProgress = true;
            DashboardManager.GetInstance().GetTournamentDashboard((returnString) =>
            {
                currentWeekDataLoaded = true;
                tournamentDownloadInProgress = false;
                tZone.gameEndLoadingText.SetActive(false);
                ldlastGetTime = Time.timeSinceLevelLoad;
                Singleton<AllListeners>.Instance.tournamentListener.ForEach(x => x.OnTournamentDashboardReceived());

                CancelInvoke("AnimateLoadingIndicator");
                tZone.loader.SetActive(false);
                if (tZone.scrollPanel.contentParent.activeInHierarchy)
                    showTabOnOffSprites(lastVisitedTab);
                resetTournamentBtnBg();
                showLoadingScreen(false);

                bool rankUp = false;

                Singleton<UIManager>.Instance.gameUIManager.gameEndManager.tournamentResponseReceived = true;

                if (allTournaments_ThisWeek.qualifier.userSpecificData.rank < PlayerPrefs.GetInt("userQualify_Cache"))
                {
                    Debug.Log("<color=green>Rank up: "
                    + allTournaments_ThisWeek.qualifier.userSpecificData.rank
                    + " : " + PlayerPrefs.GetInt("userQualify_Cache") + "</color>");

                    PlayerPrefs.SetInt("checkSuccessful", 11);
                    PlayerPrefs.SetInt("userQualify_Cache", allTournaments_ThisWeek.qualifier.userSpecificData.rank);
                    Singleton<UIManager>.Instance.gameUIManager.gameEndManager.rankedUp = true;
                    tZone.rankUpArrow.SetActive(true);
                    tZone.rankDownArrow.SetActive(false);
                }
                else if (allTournaments_ThisWeek.qualifier.userSpecificData.rank > PlayerPrefs.GetInt("userQualify_Cache"))
                {
                    Debug.Log("<color=red>Rank down: "
                    + allTournaments_ThisWeek.qualifier.userSpecificData.rank
                    + " : " + PlayerPrefs.GetInt("userQualify_Cache") + "</color>");
                    PlayerPrefs.SetInt("checkSuccessful", 12);
                    PlayerPrefs.SetInt("userQualify_Cache", allTournaments_ThisWeek.qualifier.userSpecificData.rank);
                    tZone.rankUpArrow.SetActive(false);
                    tZone.rankDownArrow.SetActive(true);
                }
                else if (allTournaments_ThisWeek.qualifier.userSpecificData.rank == PlayerPrefs.GetInt("userQualify_Cache"))
                {
                    Debug.Log("<color=blue>Rank same: "
                    + allTournaments_ThisWeek.qualifier.userSpecificData.rank
                    + " : " + PlayerPrefs.GetInt("userQualify_Cache") + "</color>");
                    PlayerPrefs.SetInt("checkSuccessful", 10);
                }

            }, GetOnly);

        }

        void resetLocalSavedRanks()
        {
            PlayerPrefs.SetInt("checkSuccessful", 10);
            tZone.rankUpArrow.SetActive(false);
            tZone.rankDownArrow.SetActive(false);
        }

        void GetPreviousWeekTournamentDashboard()
        {
            DashboardManager.GetInstance().GetTournamentDashboard_PrevWeek((returnString) =>
            {
            });

        }

        public void SetDisableToShowUserProfile()
        {
            disabledToShowUserProfile = true;
            this.SetActive(false);
        }

        void OnDisable()
        {
            if (fbLoginPopup)
                fbLoginPopup.SetActive(false);
            if (tZone.leagueScroll.contentParent.transform.childCount > 0)
            {
                OnBackFromDivisionsClicked();
            }
            disabledToShowUserProfile = false;
            BottomZone bottomBtns = UIManager.GetInstance().gameUIManager.mZone.bZone;
            if (bottomBtns.particleObj != null)
            {
                bottomBtns.particleObj.SetActive(true);
            }

            tZone.NotPartOfText.SetActive(false);

            resetLocalSavedRanks();
        }

        public void showTabOnOffSprites(int myIndex)
        {
            if (tZone.scrollPanel.contentParent.transform.childCount > 2)
            {
                showLoadingScreen(false);
            }

            RepositionUITabs(myIndex);

            lastRank = 0;

            Debug.Log("it's inside the showTabOnOffSprites");

            tZone.leaguePanel.MiddlePanel.SetActive(true);

            if (myIndex == 3)
            {
                if (FB.IsLoggedIn)
                {
                    if (fbLoginPopup != null)
                        Destroy(fbLoginPopup.gameObject);
                }
                else
                {
                    if (fbLoginPopup == null)
                    {
                        fbLoginPopup = (Instantiate(Singleton<UIManager>.Instance.gameUIManager.mZone.FbLoginPopup) as GameObject).GetComponent<FbLoginPopupController>();
                        fbLoginPopup.transform.SetParent(Singleton<UIManager>.Instance.mZone.UICanvas.transform, false);
                        fbLoginPopup.StartMrthod(true);
                    }
                    fbLoginPopup.gameObject.SetActive(true);
                    tZone.scrollPanel.contentParent.transform.DisableChilds();
                    tZone.leaguePanel.MiddlePanel.SetActive(false);
                }
            }
            else if (fbLoginPopup != null)
            {
                fbLoginPopup.gameObject.SetActive(false);
            }

            if (InitiatePlayerInfoPrefabs != null)
            {
                StopCoroutine(InitiatePlayerInfoPrefabs);
            }

            lastVisitedTab = myIndex;
            tournamentIndex = myIndex;

            setCurrentLeagueOfPlayer();
            InitiatePlayerInfoPrefabs = initiatePlayerInfoPrefabs();

            StartCoroutine(InitiatePlayerInfoPrefabs);
            resetLocalSavedRanks();
            tZone.activeBtn((TournamentType)tournamentIndex);
        }

        void RepositionUITabs(int myIndex)
        {
            Vector2 leaderboardSize = tZone.leaguePanel.LeaderBoardScroll.GetComponent<RectTransform>().sizeDelta;

            if (myIndex == 1 || myIndex == 2 || myIndex == 3)
            {
                tZone.leagueScroll.bgLine.transform.position = new Vector2(tZone.leagueScroll.bgLine.transform.position.x, BG_Line_Height_InWorldSchl);
                tZone.leaguePanel.MiddlePanel.transform.localPosition = new Vector2(tZone.leaguePanel.MiddlePanel.transform.localPosition.x, MiddlePanelHeight_InWorldSchl);
                tZone.leaguePanel.LeaderBoardScroll.transform.localPosition = new Vector2(tZone.leaguePanel.LeaderBoardScroll.transform.localPosition.x, ScrollViewHeight_InWorldSchl);
                tZone.leaguePanel.LeaderBoardScroll.GetComponent<RectTransform>().sizeDelta = new Vector2(tZone.leaguePanel.LeaderBoardScroll.GetComponent<RectTransform>().sizeDelta.x, 1557f);

                tZone.titleObj.worldTitle.SetActive(false);
                tZone.titleObj.titleParent.SetActive(false);
                tZone.viewDivisionsBtn.SetActive(false);

            }
            else if (myIndex == 0)
            {
                tZone.leagueScroll.bgLine.transform.position = new Vector2(tZone.leagueScroll.bgLine.transform.position.x, BG_Line_Height_InOther);
                tZone.leaguePanel.MiddlePanel.transform.localPosition = new Vector2(tZone.leaguePanel.MiddlePanel.transform.localPosition.x, MiddlePanelHeight_InOther);
                tZone.leaguePanel.LeaderBoardScroll.transform.localPosition = new Vector2(tZone.leaguePanel.LeaderBoardScroll.transform.localPosition.x, ScrollViewHeight_InOther);
                tZone.leaguePanel.LeaderBoardScroll.GetComponent<RectTransform>().sizeDelta = new Vector2(tZone.leaguePanel.LeaderBoardScroll.GetComponent<RectTransform>().sizeDelta.x, (userProfileUpperHeight -249f));

                if (!isLeagueFromGameEnd)
                {
                    tZone.titleObj.titleParent.SetActive(true);
                    tZone.viewDivisionsBtn.SetActive(true);
                }
            }
        }

        int getCurrentLeagueID()
        {
            LeagueInfo[] _leagueInfo = Singleton<UIManager>.Instance.getTournamentItemsData<LeagueInfo[]>(tournamentDataRetType.tournamentLeagueWholeData, 0);

            string playerCurrentLeague = DashboardManager.GetInstance().dashboardInfo.Division;

            int userCurrentDivision = -1;
            for (int i = 0; i < _leagueInfo.Length; i++)
            {
                if (playerCurrentLeague.CompareTo(_leagueInfo[i].nameFromServer) == 0)
                {
                    userCurrentDivision = i;
                    break;
                }
            }
            return userCurrentDivision;
        }

        void setCurrentLeagueOfPlayer()
        {
            int userCurrentDivision = getCurrentLeagueID();
            Debug.Log("currentleague index: " + userCurrentDivision);
            _LeagueInfo = Singleton<UIManager>.Instance.getTournamentItemsData<LeagueInfo>(tournamentDataRetType.tournamentLeagueInfo, userCurrentDivision);
            tZone.TournamentIcons[0] = tZone.LeagueIcons[userCurrentDivision];
        }

        IEnumerator initiatePlayerInfoPrefabs()
        {
            scrollThisWeek_Lock = true;
            tZone.NotPartOfText.SetActive(false);
            int NoOfProfile = 0;
            Transform contentParent = null;
            initializaContentPos(out contentParent);
            InitiatePanelValues(tournamentIndex);
            getNoOfProfile(tournamentIndex, out NoOfProfile);

            if (tournamentIndex == 3 && !FB.IsLoggedIn)
            {
                tZone.leaguePanel.MiddlePanel.SetActive(false);
            }

            if (currentTournament.segmentSpecificData.topTen == null || currentTournament.segmentSpecificData.topTen.Length == 0)
            {
                // When user joins for the first time no data is downloaded.
                yield break;
            }

            int childCount = contentParent.childCount;

            LeagueLimits _limits = Singleton<UIManager>.Instance.getTournamentItemsData<LeagueLimits>(tournamentDataRetType.tournamentLeagueLimits, 0);

            if (tournamentIndex == 0)
            {
                fillLeagueLeaderboard(NoOfProfile, childCount, contentParent);
                //Add extra rows for demotion & promotion.
                if (NoOfProfile > _limits.minDemotionRank && !isLeagueFromGameEnd)
                {
                    NoOfProfile = NoOfProfile + 2;
                }
                else if (NoOfProfile > _limits.minPromotionRank && !isLeagueFromGameEnd)
                {
                    NoOfProfile = NoOfProfile + 1;
                }
            }
            else
            {
                fillSchoolWorldLeaderboard(NoOfProfile, childCount, contentParent);
            }

            if (NoOfProfile > 2)
            {
                StartCoroutine(IncreaseContentWindowHeight(NoOfProfile, 6f));
            }

            int rowCount;

            rowCount = tournamentIndex == 0 ? (NoOfProfile + 2) : NoOfProfile;
            rowCount += currentTournament.segmentSpecificData.aboveList.Length > 0 ? (currentTournament.segmentSpecificData.belowList.Length > 0 ? 3 : 2) : 0;

            if (lastVisitedTab == 0)
            {
                if (rowCount < childCount)
                {

                    for (int i = (NoOfProfile); i < childCount; i++)
                    {
                        contentParent.GetChild(i).gameObject.SetActive(false);
                    }
                }
            }
            else
            {
                if (rowCount < childCount)
                {
                    for (int i = rowCount; i < childCount; i++)
                    {
                        contentParent.GetChild(i).gameObject.SetActive(false);
                    }
                }
            }

            if (!prefabsInitiated)
            {
                prefabsInitiated = true;
            }

            yield return new WaitForEndOfFrame();

            eachContentWidth_ThisWeek = 199f;

            int totalLength = 0;
            if (currentTournament.segmentSpecificData.topTen != null)
            {
                totalLength = currentTournament.segmentSpecificData.TotalLength;
            }

            scrollContentRect_ThisWeek.sizeDelta = new Vector2(scrollContentRect_ThisWeek.sizeDelta.x, eachContentWidth_ThisWeek * totalLength);

            lastScrollContentNo_ThisWeek = 0;
            scrollThisWeek_Lock = false;
            Resources.UnloadUnusedAssets();
            GC.Collect();
            Debug.Log("<color=maroon>scroll content size: " + scrollContentRect_ThisWeek.sizeDelta + "</color>");

            while (tZone.Loading_Screen.activeSelf)
            {
                yield return null;
            }

            bool showNotPartOfText = NoOfProfile > 0 ? false : true;
            tZone.NotPartOfText.SetActive(showNotPartOfText);
            if (showNotPartOfText)
            {
                if (tournamentIndex == 4)
                {
                    tZone.NotPartOfText.text = "You have qualified for the Championship this week. Good Luck!";
                }
                else if (tournamentIndex == 5)
                {
                    tZone.NotPartOfText.text = "Finish in the top 25 in your season to play here in the Championship next week!";
                }
                else
                {
                    tZone.NotPartOfText.text = "You are not part of this LEADERBOARD";
                }

            }

            yield return 0;
        }

        void fillSchoolWorldLeaderboard(int NoOfProfile, int childCount, Transform contentParent)
        {
            leaderBoardRowIndex = -1;
            myRankIndex = -1;
            int topLength = currentTournament.segmentSpecificData.topTen.Length;
            int aboveLength = currentTournament.segmentSpecificData.aboveList.Length;
            int belowLength = currentTournament.segmentSpecificData.belowList.Length;

            userRank = currentTournament.userSpecificData.rank;
            for (int i = 0; i < topLength; i++)
            {
                leaderBoardRowIndex++;

                fillPlayerInfoInLeaderboardRow(i, NoOfProfile, childCount, contentParent);
            }

            if (aboveLength > 0)
            {
                leaderBoardRowIndex++;
                fillPlayerInfoInLeaderboardRow(leaderBoardRowIndex, NoOfProfile, childCount, contentParent);

                for (int i = topLength + 1; i < topLength + 1 + aboveLength; i++)
                {
                    leaderBoardRowIndex++;
                    fillPlayerInfoInLeaderboardRow(i, NoOfProfile, childCount, contentParent);
                }

                leaderBoardRowIndex++;
                fillPlayerInfoInLeaderboardRow(leaderBoardRowIndex, NoOfProfile, childCount, contentParent);

                if (belowLength > 0)
                {
                    for (int i = topLength + 2 + aboveLength; i < topLength + 2 + aboveLength + belowLength; i++)
                    {
                        leaderBoardRowIndex++;
                        fillPlayerInfoInLeaderboardRow(i, NoOfProfile, childCount, contentParent);
                    }
                }

            }
            myRankIndex = currentTournament.userSpecificData.rank - 1;
            StartCoroutine(ScrollReposition(tZone.scrollPanel.scrollrect, contentParent.GetComponent<RectTransform>(), myRankIndex));
        }

        void fillLeagueLeaderboard(int NoOfProfile, int childCount, Transform contentParent)
        {
            leaderBoardRowIndex = -1;
            myRankIndex = -1;
            int topLength, bottomLength;
            LeagueLimits _limits = Singleton<UIManager>.Instance.getTournamentItemsData<LeagueLimits>(tournamentDataRetType.tournamentLeagueLimits, 0);
            topLength = NoOfProfile <= _limits.minPromotionRank ? NoOfProfile : _limits.minPromotionRank;
            bottomLength = NoOfProfile - _limits.minPromotionRank;
            for (int i = 0; i < topLength; i++)
            {
                leaderBoardRowIndex++;
                fillPlayerInfoInLeaderboardRow(i, NoOfProfile, childCount, contentParent);
            }

            if (bottomLength > 0)
            {
                if (!isLeagueFromGameEnd)
                {
                    leaderBoardRowIndex++;
                    createLeagueZonesInLeaderboardRow(contentParent, true, childCount);
                }
                topLength = NoOfProfile <= _limits.minDemotionRank ? NoOfProfile : _limits.minDemotionRank;
                bottomLength = NoOfProfile - _limits.minDemotionRank;
                for (int i = _limits.minPromotionRank; i < topLength; i++)
                {
                    leaderBoardRowIndex++;
                    fillPlayerInfoInLeaderboardRow(i, NoOfProfile, childCount, contentParent);
                }
            }

            if (bottomLength > 0)
            {
                if (!isLeagueFromGameEnd)
                {
                    leaderBoardRowIndex++;
                    createLeagueZonesInLeaderboardRow(contentParent, false, childCount);
                }
                for (int i = _limits.minDemotionRank; i < NoOfProfile; i++)
                {
                    leaderBoardRowIndex++;
                    fillPlayerInfoInLeaderboardRow(i, NoOfProfile, childCount, contentParent);
                }
            }


            myRankIndex = currentTournament.userSpecificData.rank - 1;
            StartCoroutine(ScrollReposition(tZone.scrollPanel.scrollrect, contentParent.GetComponent<RectTransform>(), myRankIndex));
        }

        void fillPlayerInfoInLeaderboardRow(int count, int NoOfProfile, int childCount, Transform contentParent)
        {
            GameObject profilePrefab = null;
            if (!prefabsInitiated || leaderBoardRowIndex > (childCount - 1))
            {
                profilePrefab = Instantiate(tZone.scrollPanel.profilePrefab) as GameObject;
                profilePrefab.transform.SetParent(contentParent, false);
                profilePrefab.name = "Leaderboard user " + leaderBoardRowIndex;
            }
            else
            {
                profilePrefab = contentParent.GetChild(leaderBoardRowIndex).gameObject;
            }

            profilePrefab.GetComponent<LeaderboardPlayerInfoManager>().ResetBackgroundImages();
            contentParent.GetChild(leaderBoardRowIndex).gameObject.SetActive(true);
            showValues(profilePrefab, count);
        }

        void createLeagueZonesInLeaderboardRow(Transform contentParent, bool showPromotionZone, int childCount)
        {
            GameObject profilePrefab = null;
            if (!prefabsInitiated || leaderBoardRowIndex > (childCount - 1))
            {
                profilePrefab = Instantiate(tZone.scrollPanel.profilePrefab) as GameObject;
                profilePrefab.transform.SetParent(contentParent, false);
            }
            else
            {
                profilePrefab = contentParent.GetChild(leaderBoardRowIndex).gameObject;
            }
            profilePrefab.GetComponent<LeaderboardPlayerInfoManager>().ResetBackgroundImages();
            contentParent.GetChild(leaderBoardRowIndex).gameObject.SetActive(true);
            profilePrefab.GetComponent<LeaderboardPlayerInfoManager>().mZone.emptyIndicator.SetActive(false);
            if (showPromotionZone)
            {
                profilePrefab.GetComponent<LeaderboardPlayerInfoManager>().showPromotionZone();
            }
            else
            {
                profilePrefab.GetComponent<LeaderboardPlayerInfoManager>().showDemotionZone();
            }
        }


        IEnumerator ScrollReposition(ScrollRect scrollRect, RectTransform contentParent, int row)
        {
            if (row < 0)
                yield break;

            yield return null;
            if (scrollRect != null)
                scrollRect.StopMovement();

            Vector2 enterPrefabSize = contentParent.GetComponent<GridLayoutGroup>().cellSize;
            float cellHeight = enterPrefabSize.y + contentParent.GetComponent<GridLayoutGroup>().spacing.y;
            Rect scrollViewRect = scrollRect.GetComponent<RectTransform>().rect;
            float totalScrollHeight = 0f;
            for (int i = 0; i < contentParent.transform.childCount; i++)
            {
                totalScrollHeight += contentParent.transform.GetChild(i).gameObject.activeSelf ? cellHeight : 0f;
            }
            int rowForAutoScroll = (row + 2);

            if(tournamentIndex != 2){
                if(rowForAutoScroll >60){
                    rowForAutoScroll = Mathf.Min(currentTournament.segmentSpecificData.TotalLength - currentTournament.segmentSpecificData.belowList.Length + 5, currentTournament.segmentSpecificData.TotalLength);
                }
            }

            rowForAutoScroll = Mathf.Min(rowForAutoScroll, contentParent.transform.childCount - 1);
            RectTransform target = contentParent.transform.GetChild(rowForAutoScroll).GetComponent<RectTransform>();
            Vector3 targetPos = target.transform.localPosition;
            if (Mathf.Abs(targetPos.y) + cellHeight > scrollViewRect.height)
            {
                float pos = Mathf.Abs(target.transform.localPosition.y) - scrollViewRect.height + cellHeight;

                float extra = (scrollViewRect.height + pos) - totalScrollHeight;
                if (extra > 0f)
                {
                    pos = pos - extra;
                    pos += 10f;
                }

                contentParent.anchoredPosition = new Vector2(contentParent.anchoredPosition.x, Mathf.Abs(pos));
            }

            if (isLeagueFromGameEnd)
            {
                Transform userPrefab = tZone.scrollPanel.contentParent.transform.GetChild(row);
                MoveUserToSpecificPosition(userPrefab, PlayerPrefs.GetInt("userQualify_Cache", 30));
                StartCoroutine(AutoScrollUserUp(userPrefab, row, PlayerPrefs.GetInt("userQualify_Cache", 30), () =>
                {
                }));
            }

            if (lastVisitedTab == 2 && contentParent.childCount - rowForAutoScroll <= 3 && !isLeagueFromGameEnd && !isLeagueFromGameEndDivision)
            {
                contentParent.anchoredPosition += new Vector2(0f, 62f);
            }

            if (isLeagueFromGameEndDivision)
            {
                tZone.leagueScroll.scrollrect.normalizedPosition = new Vector2(tZone.leagueScroll.scrollrect.normalizedPosition.x, 0f);
            }
        }


        void showUserSpecificPrefab(bool show)
        {
        }

        void InitiatePanelValues(int tournamentTypeIndex)
        {

            AssetBundle univLogoData;

            if (tournamentTypeIndex == 0)
            {
                currentTournament = allTournaments_ThisWeek.qualifier;
                changeLeaderboardTopBarInfo(0);
            }
            else if (tournamentTypeIndex == 1)
            {
                currentTournament = allTournaments_ThisWeek.school;
                univLogoData = Singleton<AssetBundleManager>.Instance.getAssetBundle(DashboardManager.GetInstance().dashboardInfo.AssetBundleData.UniversityLogos);
                tZone.TournamentIcons[1] = Singleton<AssetBundleManager>.Instance.loadAsset<Sprite>(currentTournament.userSpecificData.schoolID, univLogoData);
                schoolName = Singleton<UIManager>.Instance.getUnivData<UniversityData>(univDataRetType.univInfoContainer_ID, currentTournament.userSpecificData.schoolID).name;
                changeLeaderboardTopBarInfo(tournamentIndex);
            }
            else if (tournamentTypeIndex == 2)
            {
                currentTournament = allTournaments_ThisWeek.conference;
                changeLeaderboardTopBarInfo(tournamentTypeIndex);
            }
            else if (tournamentTypeIndex == 3)
            {
                currentTournament = allTournaments_ThisWeek.friends;
                changeLeaderboardTopBarInfo(tournamentIndex);
            }

            TimeSpan timeElapsedSpanTest = new TimeSpan(), elapsedTimeSpan = timeElapsedSpanTest;
            TournamentTypeInfo _tInfo = Singleton<UIManager>.Instance.getTournamentItemsData<TournamentTypeInfo>(tournamentDataRetType.tournamentTypeInfo, tournamentTypeIndex);
            try
            {
                elapsedTimeSpan = TimeSpan.Parse(allTournaments_ThisWeek.elapsedTime);
            }
            catch (Exception)
            {
            }

            if (elapsedTimeSpan.TotalSeconds < tournamentTimePassed_Cache)
            {
                GetPreviousWeekTournamentDashboard();
            }

            tournamentTimePassed_Cache = elapsedTimeSpan.TotalSeconds;
        }

        void changeLeaderboardTopBarInfo(int tournamentTypeIndex)
        {
            tZone.titleObj.titleParent.SetActive(false);
            tZone.titleObj.worldTitle.SetActive(false);
            tZone.viewDivisionsBtn.SetActive(false);
            tZone.lastWeekResultBtn.SetActive(false);
            tZone.titleObj.ScreenLogo.SetActive(false);
            tZone.titleObj.leagueLogo.SetActive(false);
            // This week
            if (tournamentTypeIndex == 0)
            {
                tZone.titleObj.titleParent.SetActive(true);
                tZone.titleObj.tournamentTypeTitle.text = _LeagueInfo.name.ToUpper();
                tZone.viewDivisionsBtn.SetActive(true);

                tZone.titleObj.tournamentTypeTitle.SetActive(true);
                tZone.titleObj.leagueLogo.SetActive(true);
                tZone.titleObj.leagueLogo.sprite = tZone.TournamentIcons[0];
                tZone.TournamentTimer.gameObject.transform.parent.gameObject.SetActive(true);
            }
            // School
            else if (tournamentTypeIndex == 1)
            {
                tZone.titleObj.titleParent.SetActive(true);
                tZone.titleObj.tournamentTypeTitle.text = schoolName.ToUpper();
                tZone.titleObj.tournamentTypeTitle.SetActive(true);
                tZone.lastWeekResultBtn.SetActive(false);
                tZone.titleObj.ScreenLogo.SetActive(true);
                tZone.titleObj.ScreenLogo.sprite = tZone.TournamentIcons[tournamentTypeIndex];
                tZone.TournamentTimer.gameObject.transform.parent.gameObject.SetActive(false);
            }
            // World
            else if (tournamentTypeIndex == 2)
            {
                tZone.titleObj.tournamentTypeTitle.SetActive(false);
                tZone.titleObj.worldTitle.SetActive(true);
                tZone.lastWeekResultBtn.SetActive(false);
                tZone.TournamentTimer.gameObject.transform.parent.gameObject.SetActive(false);
            } // Friends division
            else if (tournamentTypeIndex == 3)
            {
                tZone.titleObj.tournamentTypeTitle.SetActive(false);
                tZone.titleObj.worldTitle.SetActive(false);
                tZone.lastWeekResultBtn.SetActive(false);
                tZone.TournamentTimer.gameObject.transform.parent.gameObject.SetActive(false);
            }
            GameEndCustomization(isLeagueFromGameEnd);
            RepositionUITabs(tournamentTypeIndex);
        }

        public enum number_Prefix
        {
            st = 1,
            nd,
            rd,
            th
        }

        string designRange(int min, int max)
        {
            string returnString = string.Empty, suffix = string.Empty;
            int index = 0;
            if (min == max)
            {
                index = Mathf.Min(4, max);
                number_Prefix prefix = (number_Prefix)(index);
                suffix = prefix.ToString();
                returnString = (max + suffix + (string.Empty));
            }
            else
            {
                returnString = (min + ((number_Prefix)(Mathf.Min(4, min))).ToString() + " - " + max + ((number_Prefix)(Mathf.Min(4, max))).ToString());
            }
            return returnString;
        }

        void countTimer()
        {
            allTournaments_ThisWeek.startTime =Convert.ToDateTime(DashboardManager.GetInstance().dashboardInfo.ServerTime);
            TimeSpan serverDateTime = Convert.ToDateTime(DashboardManager.GetInstance().dashboardInfo.ServerTime) - allTournaments_ThisWeek.startTime;
            double remainingSeconds = serverDateTime.TotalSeconds;
            timeElapsedInSecond = remainingSeconds;
        }

        void showTimer()
        {
            timeElapsedInSecond = timeElapsedInSecond + 1; ;
            double remaininTime = m_tournamentRemainingTime_InSecond - timeElapsedInSecond;

            TimeSpan remainTimeSpan = TimeSpan.FromSeconds(remaininTime);
            StringBuilder sb = new StringBuilder();

            if (remainTimeSpan.TotalSeconds > 0)
            {
                tZone.TournamentTimer.text = sb
                  .Append(remainTimeSpan.Days)
                  .Append("D ")
                  .Append(remainTimeSpan.Hours)
                  .Append("H ")
                  .Append(remainTimeSpan.Minutes)
                  .Append("M ")
                  .Append(remainTimeSpan.Seconds)
                  .Append("S ")
                  .ToString();
            }
            else
            {
                tZone.TournamentTimer.text = sb
                    .Append(0)
                    .Append("D ")
                    .Append(0)
                    .Append("H ")
                    .Append(0)
                    .Append("M ")
                    .Append(0)
                    .Append("S ")
                    .ToString();
                resetAllData();
            }
        }

        // Reset all Data if Quals ended
        public void resetAllData()
        {
            if (allTournaments_ThisWeek.conference.segmentSpecificData.topTen.Length == 0)
            {
                return;
            }

            CancelInvoke();
            prefabsInitiated = false;
            scrollThisWeek_Lock = false;
            once = false;
            wasFromHome = true;
            StartEngine();
            OnEnable();
            Start();
        }

        public void OnApplicationPauseFromGameManager(bool onPause)
        {
            if (onPause)
            {
                CancelPushNotification();
                StartSendingPushNotification();
            }
        }

        void StartSendingPushNotification()
        {
            string leagueEndsSoonMsg = "League ends in 24 hours. Only 1 day left to climb the league leaderboard. Play now and destroy the competition.";
            string leagueEndedMsg = "League ended. Find out where you finished in the league leaderboard!";
            Debug.Log("time left in league is: " + Singleton<UIManager>.Instance.gameUIManager.tournamentSecRemaining);
            int secondsRemaining = (int)Singleton<UIManager>.Instance.gameUIManager.tournamentSecRemaining;
            int oneDayInSeconds = 86400;
            int endsSoonDelay = 0;
            int endedDelay = 0;
            if (secondsRemaining <= 0)
            {
                return;
            }
            if (secondsRemaining > oneDayInSeconds)
            {
                endsSoonDelay = secondsRemaining - oneDayInSeconds;
                Singleton<LocalPushNotification>.Instance.sendLocalPushNotification(leagueEndsSoonMsg, endsSoonDelay, 1200, "LEAGUE_24_HOURS");
            }
            if (secondsRemaining > 0)
            {
                endedDelay = secondsRemaining;
                Singleton<LocalPushNotification>.Instance.sendLocalPushNotification(leagueEndedMsg, endedDelay, 1300, "LEAGUE_ENDED");
            }
        }

        void CancelPushNotification()
        {
            Singleton<LocalPushNotification>.Instance.cancelLocalPushNotification("1200");
            Singleton<LocalPushNotification>.Instance.cancelLocalPushNotification("1300");
        }

        void showValues(GameObject profilePrefab, int index, bool lastWeek = false)
        {
            TournamentInfo userInfo = lastWeek ? lastWeekTour.userSpecificData : currentTournament.userSpecificData;
            int topLength = currentTournament.segmentSpecificData.topTen.Length;
            int aboveLength = currentTournament.segmentSpecificData.aboveList.Length;
            int belowLength = currentTournament.segmentSpecificData.belowList.Length;
            TournamentInfo[] rows = null;
            int rowIndex = 0;
            if (index < topLength)
            {
                rowIndex = index;
                rows = currentTournament.segmentSpecificData.topTen;
            }
            else if (index < topLength + aboveLength + 2)
            {
                rowIndex = index - topLength - 1;
                rows = currentTournament.segmentSpecificData.aboveList;
            }
            else
            {
                rowIndex = index - (topLength + aboveLength) - 2;
                rows = currentTournament.segmentSpecificData.belowList;
            }

            if (rows == null)
            {
                return;
            }

            LeaderboardPlayerInfoZone rowZone = profilePrefab.GetComponent<LeaderboardPlayerInfoManager>().mZone;
            if (index == topLength)
            {
                rowZone.playerInfoRow.mObj.SetActive(false);
                rowZone.emptyIndicator.SetActive(true);
                Debug.Log("it's a blank space: " + rowIndex + " : " + index);
                return;
            }

            rowZone.playerInfoRow.mObj.SetActive(true);
            rowZone.emptyIndicator.SetActive(false);

            if (index > currentTournament.segmentSpecificData.TotalLength + 2 || index < 0)
            {
                return;
            }

            bool isSchoolOrWorld = tournamentIndex == 2 || tournamentIndex == 1;
            if (index == topLength + aboveLength + 1)
            {
                StartCoroutine(profilePrefab.GetComponent<LeaderboardPlayerInfoManager>().setData(index, userInfo, userInfo.rank, getRewardIconForPlayer(index), isSchoolOrWorld, tournamentIndex));
                Debug.Log("This is user..." + rowIndex + " : " + index + " :  : " + userRank);
                return;
            }

            if (rows[rowIndex].rank > lastRank)
            {
                StartCoroutine(profilePrefab.GetComponent<LeaderboardPlayerInfoManager>().setData(index, rows[rowIndex], userInfo.rank, getRewardIconForPlayer(index), isSchoolOrWorld, tournamentIndex));
            }
            lastRank = rows[rowIndex].rank;
        }

        IEnumerator IncreaseContentWindowHeight(int NoOfProfile, float prefabsInOneScreen = 6f)
        {
            var contentParent = tZone.scrollPanel.contentParent;
            Vector2 enterPrefabSize = contentParent.GetComponent<GridLayoutGroup>().cellSize;
            float childHeight = enterPrefabSize.y + contentParent.GetComponent<GridLayoutGroup>().spacing.y;
            float sizeY = (childHeight * (NoOfProfile - prefabsInOneScreen));
            sizeY = sizeY < 0 ? 0 : sizeY;
            contentParent.GetComponent<RectTransform>().sizeDelta = new Vector2(contentParent.GetComponent<RectTransform>().sizeDelta.x, sizeY);
            yield return new WaitForEndOfFrame();// Just one frame wait

            contentParent.GetComponent<RectTransform>().localPosition = new Vector2(contentParent.transform.localPosition.x, 0f); 
        }
        public void toggleTournamentScreen(bool status)
        {
            gameObject.SetActive(status);
            BManager<ChallengeManager>.Instance.teamManager.setTouchToRotateAvatar(!status);
        }

        public void OnCancel()
        {
            toggleTournamentScreen(false);
            Singleton<AllListeners>.Instance.tournamentListener.ForEach(x => x.OnTournamentWindowClosed());
            tZone.resetZoneState();
            GoogleAnalyticsManager.Instance.LogScreen("Home Screen");
        }
        public void OnLastWeekButtonClicked()
        {
            GoogleAnalyticsManager.Instance.LogScreen("Tournament Last Week Results Screen");
            StartCoroutine(showLastWeekData());
        }


        public void onViewAllDivisionsBtnClicked()
        {
            LeagueInfo[] _leagueInfo = Singleton<UIManager>.Instance.getTournamentItemsData<LeagueInfo[]>(tournamentDataRetType.tournamentLeagueWholeData, 0);

            if (_LeagueInfo == null)
            {
                setCurrentLeagueOfPlayer();
            }

            int divisionZone = -1;
            for (int i = _leagueInfo.Length - 1; i >= 0; i--)
            {
                GameObject divisionInfoPrefab = Instantiate(tZone.leagueScroll.profilePrefab) as GameObject;
                divisionInfoPrefab.transform.SetParent(tZone.leagueScroll.contentParent.transform, false);

                bool isUserLeague = false;
                if (_LeagueInfo.name.CompareTo(_leagueInfo[i].name) == 0)
                {
                    isUserLeague = true;
                    divisionZone = _leagueInfo.Length - 1 - i;
                }
                divisionInfoPrefab.GetComponent<LeagueInfoPanelManager>().setData(tZone.LeagueIcons[i],
                    _leagueInfo[i].name, _leagueInfo[i].perks, _leagueInfo[i].extraCredPrcntg, isUserLeague);
            }

            StartCoroutine(ScrollReposition(tZone.leagueScroll.scrollrect, tZone.leagueScroll.contentParent.GetComponent<RectTransform>(), divisionZone));

        }

        public void OnBackFromDivisionsClicked()
        {
            NGUITools.DestroyChildren(tZone.leagueScroll.contentParent.transform);
            tZone.leaguePanel.allDivisionsParent.SetActive(false);
            tZone.leaguePanel.bgLine.SetActive(true);
            tZone.leaguePanel.MiddlePanel.SetActive(true);
            tZone.leaguePanel.LeaderBoardScroll.SetActive(true);
            if (tournamentIndex == 3 && !FB.IsLoggedIn)
            {
                tZone.leaguePanel.MiddlePanel.SetActive(false);
            }
        }

        IEnumerator showLastWeekData()
        {

            yield return 0;
        }

        public void OnCancelLastWeek()
        {
            resetLastWeekContentRect();
            GoogleAnalyticsManager.Instance.LogScreen("Tournament Screen");
        }

        void resetLastWeekContentRect()
        {
        }

        IEnumerator OnNewUniversityEnrollment()
        {
            tZone.titleObj.ScreenLogo.SetActive(false);
            while (newUniversityEnrollInProgress)
            {
                yield return null;
            }
            tZone.titleObj.ScreenLogo.SetActive(true);
            showTabOnOffSprites(lastVisitedTab);
        }

        Sprite getRewardIconForPlayer(int index)
        {
            int[] winbagIndex = new int[] { 3, 18, 16, 17, 15 };
            Sprite prefabIconToInstantiate;
            if (tournamentIndex == 0)
            {
                if (index < _LeagueInfo.prize.Length)
                {
                    int winbagNo = (int)(_LeagueInfo.prize[index].winBag);
                    int lastPrefabIndex = 0;
                    for (int i = 0; i < winbagIndex.Length; i++)
                    {
                        if (winbagNo == winbagIndex[i])
                        {
                            lastPrefabIndex = i;
                            break;
                        }
                    }
                    prefabIconToInstantiate = tZone.TournamentRewardIcons[lastPrefabIndex];
                }
                else
                {
                    prefabIconToInstantiate = null;
                }
            }
            else
            {
                prefabIconToInstantiate = index >= tZone.TournamentRewardIcons.Length ? null : tZone.TournamentRewardIcons[index];
            }

            return prefabIconToInstantiate;
        }

        public void saveLeagueName(string syncJsonResponse)
        {
            JsonUtility.FromJsonOverwrite(syncJsonResponse, allTournaments_ThisWeek);
            if (!string.IsNullOrEmpty(allTournaments_ThisWeek.leagueName))
            {
                DashboardManager.GetInstance().dashboardInfo.UserProfileData.UserStats.leagueName = allTournaments_ThisWeek.leagueName;
            }
        }

        public void saveTournamentDashboard(string tournaJsonDashboard, bool thisWeekData)
        {
            Debug.LogError("*********** tournamentJson received: " + tournaJsonDashboard);

            AllTournamentData tempTournaData = null;
            try
            {
                tempTournaData = JsonUtility.FromJson<AllTournamentData>(tournaJsonDashboard);
            }
            catch (Exception e)
            {
                Debug.LogError("tournamentJson parse error: " + e.Message);
            }
            if (thisWeekData)
            {
                if (tempTournaData == null)
                {
                    return;
                }
                allTournaments_ThisWeek = null;
                allTournaments_ThisWeek = tempTournaData;


                FillMyRankInDB();

                checkChampQualifierAchievement(allTournaments_ThisWeek);
            }
            else
            {
                allTournaments_PreviousWeek = tempTournaData;
            }
            resetTournamentBtnBg();
        }

        void checkChampQualifierAchievement(AllTournamentData allTournaments)
        {
        }

        void FillMyRankInDB()
        {
            ProfileData.userGamedata userStats = DashboardManager.GetInstance().dashboardInfo.UserProfileData.UserGameData;

            // User Dashboard only
            userStats.BestSchoolRank = (allTournaments_ThisWeek.school.userSpecificData.rank >= userStats.BestSchoolRank || allTournaments_ThisWeek.school.userSpecificData.rank <= 0) && userStats.BestSchoolRank > 0
                ? userStats.BestSchoolRank : allTournaments_ThisWeek.school.userSpecificData.rank;
            userStats.BestWorldRank = (allTournaments_ThisWeek.conference.userSpecificData.rank >= userStats.BestWorldRank || allTournaments_ThisWeek.conference.userSpecificData.rank <= 0) && userStats.BestWorldRank > 0
                ? userStats.BestWorldRank : allTournaments_ThisWeek.conference.userSpecificData.rank;

            string playerCurrentLeague = DashboardManager.GetInstance().dashboardInfo.Division;
            LeagueInfo[] _leagueInfo = Singleton<UIManager>.Instance.getTournamentItemsData<LeagueInfo[]>(tournamentDataRetType.tournamentLeagueWholeData, 0);

            int userCurrentDivision = 0, userBestDivision = 0;

            for (int i = 0; i < _leagueInfo.Length; i++)
            {
                if (playerCurrentLeague.CompareTo(_leagueInfo[i].nameFromServer) == 0)
                {
                    userCurrentDivision = i;
                }
                if (userStats.BestDivision.CompareTo(_leagueInfo[i].nameFromServer) == 0)
                {
                    userBestDivision = i;
                }
            }

            userStats.BestDivision = userCurrentDivision <= userBestDivision
            ? userStats.BestDivision : _leagueInfo[userCurrentDivision].nameFromServer;
        }

        #region /* Info button script */
        public void onInfoButtonClicked()
        {
            Transform canvas = Singleton<UIManager>.Instance.gameUIManager.mZone.canvas;

            Transform infoPrefab = Instantiate(Singleton<UIManager>.Instance.gameUIManager.mZone.popUpGeneric) as Transform;
            infoPrefab.SetParentReset(canvas.transform);

            GenericPopUpZone infoPrefabZone = infoPrefab.GetComponent<GenericPopUpZone>();

            TournamentTypeInfo data = Singleton<UIManager>.Instance.getTournamentItemsData<TournamentTypeInfo>(tournamentDataRetType.tournamentTypeInfo, tournamentIndex);

            string specialString = data.tounamentPopUpInfo;

            if (tournamentIndex == 1)
            {
                string specificTourStatusString = specialString.Replace(" at", " at " + currentTournament.userSpecificData.schoolID);
                infoPrefabZone.bodyText.text = specificTourStatusString;
            }
            else
            {
                infoPrefabZone.bodyText.text = data.tounamentPopUpInfo;
            }
            string tTypeString = data.tournamentType.ToLower();
            if (tTypeString.Contains("conference"))
            {
                data.tournamentType = "world";
            }
            else if (tTypeString.Contains("qualifier"))
            {
                data.tournamentType = "season";
            }
            else if (tTypeString.Contains("final"))
            {
                data.tournamentType = "championship";
            }
            infoPrefabZone.heading.text = data.tournamentType + " info";
        }
        #endregion

        void initializaContentPos(out Transform contentParent)
        {
            contentParent = tZone.scrollPanel.contentParent.transform;
            contentParent.GetComponent<RectTransform>().localPosition = new Vector2(contentParent.localPosition.x, 0f);
        }

        void getNoOfProfile(int tournamentTypeIndex, out int NoOfProfile)
        {
            //We don't know how many school or world tournament prefabs will be available because it's variable
            NoOfProfile = 0;
            //For school

            if (tournamentTypeIndex == 1)
            {
                if (allTournaments_ThisWeek.school.segmentSpecificData.topTen != null)
                {
                    NoOfProfile = allTournaments_ThisWeek.school.segmentSpecificData.TotalLength;

                    if (allTournaments_ThisWeek.school.userSpecificData.rank > 0)
                    {
                        showUserSpecificPrefab(true);
                    }
                    else
                    {
                        showUserSpecificPrefab(false);
                    }

                }
                else
                {
                    showUserSpecificPrefab(false);
                }
            }
            //For World(all campus)
            else if (tournamentTypeIndex == 2)
            {
                NoOfProfile = allTournaments_ThisWeek.conference.segmentSpecificData.TotalLength;
                if (allTournaments_ThisWeek.conference.userSpecificData.rank > 0)
                {
                    showUserSpecificPrefab(true);
                }
                else
                {
                    showUserSpecificPrefab(false);
                }

            }

            // For this week
            else if (tournamentTypeIndex == 0)
            {

                if (allTournaments_ThisWeek.qualifier.segmentSpecificData.topTen != null)
                {
                    NoOfProfile = allTournaments_ThisWeek.qualifier.segmentSpecificData.topTen.Length;

                    if (allTournaments_ThisWeek.qualifier.userSpecificData.rank > 0)
                    {
                        showUserSpecificPrefab(true);
                    }
                    else
                    {
                        showUserSpecificPrefab(false);
                    }
                }
                else
                {
                    showUserSpecificPrefab(false);
                }
            }
            else if (tournamentTypeIndex == 3)
            {

                if (allTournaments_ThisWeek.friends.segmentSpecificData != null)
                {
                    NoOfProfile = allTournaments_ThisWeek.friends.segmentSpecificData.topTen.Length;

                    if (allTournaments_ThisWeek.friends.userSpecificData.rank > 0)
                    {
                        showUserSpecificPrefab(true);
                    }
                    else
                    {
                        showUserSpecificPrefab(false);
                    }
                }
                else
                {
                    showUserSpecificPrefab(false);
                }
            }
            NoOfProfile = NoOfProfile;
        }

        public void showLoadingScreen(bool show)
        {
            if (isLeagueFromGameEnd || isLeagueFromGameEndDivision)
            {
                return;
            }
            tZone.Loading_Screen.SetActive(show);
            if (show)
            {
                tZone.loader.SetActive(false);
            }
        }

        IEnumerator RotateLoader()
        {
            if (tZone.Loading_Screen.activeSelf)
            {
                yield break;
            }

            tZone.loader.SetActive(true);
            while (true)
            {
                tZone.loader.localEulerAngles -= new Vector3(0, 0, Time.deltaTime * 150.0F);
                yield return 0;
            }
        }
        void AnimateLoadingIndicator()
        {
            tZone.Loding_IndicatorText.text += ". ";
            if (tZone.Loding_IndicatorText.text.Length >= 7)
            {
                tZone.Loding_IndicatorText.text = string.Empty;
            }
        }

        public void OnDashboardDownloadCompleted()
        {
        }

        public void OnFocusAPICompleted()
        {
            Debug.Log("dashboard downloaded on app focus & call is from tournamentmanager");

            UIManager.GetInstance().gameUIManager.updateWeekTimer();
        }
        public void OnDashboardDownloaded_ApplicationFocus()
        {
        }

        void OnApplicationFocus(bool focusStatus)
        {
            if (focusStatus)
            {
            }
        }

        public void checkRankUp()
        {
            tZone.gameEndLoadingText.SetActive(true);
            GetLatestTournamentDasboard();
        }

        void resetTournamentBtnBg()
        {
        }
        private float localPositionScroll = 0f; private bool isScroll = false;

        public void playSound()
        {

            if (!isScroll && tZone.scrollPanel.contentParent.transform.position.y - localPositionScroll != 0f)
            {
                isScroll = true;
                GetComponent<AudioSource>().loop = true;
                GetComponent<AudioSource>().Play();
            }
            else
            {
                if (tZone.scrollPanel.contentParent.transform.position.y - localPositionScroll == 0f)
                {
                    GetComponent<AudioSource>().loop = false;
                    GetComponent<AudioSource>().Stop();
                    isScroll = false;
                }
            }


            localPositionScroll = tZone.scrollPanel.contentParent.transform.position.y;
        }

        public void CheckSoundStatus()
        {
            InvokeRepeating("playSound", 0f, .1f);
        }

        public void stopSound()
        {
            if (tZone.scrollPanel.contentParent.transform.position.y != 0f)
            {
                isScroll = false;
                GetComponent<AudioSource>().loop = false;
                GetComponent<AudioSource>().Stop();

            }
        }

        public void OnScrollValueChanged()
        {
            if (scrollThisWeek_Lock || currentTournament == null)
            {
                return;
            }
            scrollThisWeek_Lock = true;
            int indexNo;
            Vector2 normalizeVaule = scrollContentRect_ThisWeek.anchoredPosition;

            indexNo = (int)(normalizeVaule.y / eachContentWidth_ThisWeek);
            int temporaryIndexNo = indexNo;
            if (indexNo != lastScrollContentNo_ThisWeek)
            {
                if (indexNo >= 0 && Mathf.Abs(indexNo - lastScrollContentNo_ThisWeek) > 1)
                {
                    if (indexNo > lastScrollContentNo_ThisWeek) indexNo = lastScrollContentNo_ThisWeek + 1;
                    else if (indexNo <= lastScrollContentNo_ThisWeek) indexNo = lastScrollContentNo_ThisWeek - 1;
                    Debug.LogError("scroll content should change...");
                    scrollContentRect_ThisWeek.anchoredPosition = new Vector2(scrollContentRect_ThisWeek.anchoredPosition.x, (indexNo) * eachContentWidth_ThisWeek);
                }

                if (indexNo >= blockThreshHold / 2 && indexNo > lastScrollContentNo_ThisWeek)
                {
                    lastRank = 0;
                    for (int i = 0; i < (indexNo - lastScrollContentNo_ThisWeek); i++)
                    {
                        int actualDisplayValue = indexNo + (blockThreshHold / 2) + (i * (-1));
                        GameObject tempObj = ((RectTransform)scrollContentRect_ThisWeek).transform.GetChild(0).gameObject;

                        showValues(tempObj, (actualDisplayValue), false);
                        tempObj.transform.SetAsLastSibling();
                        tempObj.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, -75f - (eachContentWidth_ThisWeek * actualDisplayValue));
                        if (actualDisplayValue < currentTournament.segmentSpecificData.topTen.Length)
                        {
                            tempObj.SetActive(true);
                        }
                        else
                        {
                            tempObj.SetActive(false);
                        }
                    }
                }
                else if (indexNo >= (blockThreshHold / 2) - 1 && indexNo < lastScrollContentNo_ThisWeek)
                {
                    lastRank = 0;
                    for (int i = 0; i < (lastScrollContentNo_ThisWeek - indexNo); i++)
                    {
                        int actualDisplayValue = indexNo - (blockThreshHold / 2) + 1 + i;
                        GameObject tempObj = ((RectTransform)scrollContentRect_ThisWeek).transform.GetChild((blockThreshHold - 1)).gameObject;
                        showValues(tempObj, (actualDisplayValue), false);
                        tempObj.transform.SetAsFirstSibling();
                        tempObj.SetActive(true);
                        tempObj.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, -75f - (eachContentWidth_ThisWeek * actualDisplayValue));
                    }
                }

                lastScrollContentNo_ThisWeek = indexNo;


                scrollThisWeek_Lock = false;

                scrollContentRect_ThisWeek.anchoredPosition = new Vector2(scrollContentRect_ThisWeek.anchoredPosition.x * 1.4f, scrollContentRect_ThisWeek.anchoredPosition.y);
                OnScrollValueChanged();
            }
            scrollThisWeek_Lock = false;
        }

        public void OnScrollValueChangedLastWeek()
        {
            if (scrollLastWeek_Lock)
            {
                return;
            }
            scrollLastWeek_Lock = true;

            scrollLastWeek_Lock = false;
        }

        void MoveUserToSpecificPosition(Transform userPrefab, int oldRank)
        {
            if (oldRank < 0)
            {
                return;
            }

            userPrefab.transform.SetSiblingIndex(oldRank);
        }

        IEnumerator AutoScrollUserUp(Transform userPrefab, int userNewRank, int userOldRank, UnityAction onComplete)
        {
            if (userOldRank < 1)
            {
                yield break;
            }

            if (userNewRank == 30)
            {
                yield break;
            }

            yield return new WaitForEndOfFrame();
            if (userOldRank <= userNewRank)
            {
                userOldRank = Mathf.Min((userNewRank + 1), (29));
            }
            int totalObjToMove = userOldRank - userNewRank;
            Debug.LogError("totalObjToMove: " + totalObjToMove);
            Transform[] allMovableTransforms = new Transform[totalObjToMove];
            Transform parent = userPrefab.parent;

            int userNewRankCache = userNewRank;
            Debug.Log("userPrefab name: " + userPrefab.name);
            for (int i = 0; i < totalObjToMove; i++)
            {
                allMovableTransforms[i] = parent.GetChild((userNewRankCache));
                userNewRankCache++;
            }

            float perPrefabDis = Mathf.Abs(allMovableTransforms[allMovableTransforms.Length - 1].transform.localPosition.y - userPrefab.transform.localPosition.y);
            float userDistToCover = (perPrefabDis * (totalObjToMove));

            float userSpeed = userDistToCover / 30f;
            float otherSpeed = perPrefabDis / 30f;

            tZone.scrollPanel.contentParent.GetComponent<GridLayoutGroup>().enabled = false;

            while (userDistToCover >= 0.1f)
            {
                userPrefab.transform.localPosition = new Vector2(userPrefab.transform.localPosition.x, (userPrefab.transform.localPosition.y + userSpeed));
                userDistToCover = userDistToCover - userSpeed;

                for (int i = 0; i < totalObjToMove; i++)
                {
                    allMovableTransforms[i].transform.localPosition = new Vector2(
                        allMovableTransforms[i].transform.localPosition.x,
                        (allMovableTransforms[i].transform.localPosition.y - otherSpeed)
                        );
                }
                yield return new WaitForEndOfFrame();
            }

            userPrefab.SetSiblingIndex(userNewRank);
            tZone.scrollPanel.contentParent.GetComponent<GridLayoutGroup>().enabled = true;

            userPrefab.GetComponent<LeaderboardPlayerInfoManager>().mZone.flashAnimObj.SetActive(true);
            yield return new WaitForSeconds(1.25f);

            userPrefab.GetComponent<LeaderboardPlayerInfoManager>().mZone.flashAnimObj.SetActive(false);
            onComplete();
        }

        void GameEndTournamentClose()
        {
            gameObject.SetActive(false);
            GameEndCustomization(false);
        }

        public IEnumerator PromoteOrDemoteDivision(int currentIndex, int oldIndex)
        {
            int childCount = tZone.leagueScroll.contentParent.transform.childCount;

            Debug.LogError(".............current league....." + ":" + currentIndex + " oldIndex:" + oldIndex);

            Debug.LogError(".11111............current league....." + ":" + currentIndex + " oldIndex:" + oldIndex);
            Transform contentParent = tZone.leagueScroll.contentParent.transform;

            LeagueInfoPanelManager oldIndexPanel = contentParent.GetChild(childCount - oldIndex - 1).GetComponent<LeagueInfoPanelManager>();
            LeagueInfoPanelManager currentIndexPanel = contentParent.GetChild(childCount - currentIndex - 1).GetComponent<LeagueInfoPanelManager>();

            Texture tx = Singleton<UIManager>.Instance.gameUIManager.mZone.topPanel.ProPic.texture;


            if (tx == null)
            {
                tx = oldIndexPanel.mZone.defaultProfilePic;
            }

            tZone.leagueScroll.scrollrect.verticalNormalizedPosition = (currentIndex * 1.11f / 10f);
            Debug.Log("Current & oldIndex: " + currentIndex + " : " + oldIndex + " : " + childCount);
            if (currentIndex > oldIndex)
            {
                tZone.leagueHeaderPromotionMsg.GetComponent<Text>().text = "CONGRATULATIONS! YOU ARE PROMOTED\n<i>Keep playing well to excel</i>";

                oldIndexPanel.mZone.profilePic.SetActive(true);
                oldIndexPanel.mZone.BG.sprite = oldIndexPanel.mZone.currentLeagueBG;
                oldIndexPanel.mZone.profilePic.texture = tx;

                currentIndexPanel.mZone.profilePic.SetActive(false);
                currentIndexPanel.mZone.BG.sprite = currentIndexPanel.mZone.otherLeagueBG;

                Debug.Log(contentParent.childCount + " : " + currentIndex + " : " + oldIndex);
                var pic = oldIndexPanel.mZone.profilePic.transform;
                var pos = pic.localPosition;
                var target = pos.y + 250;
                var speed = ((target - pic.localPosition.y) / 50f);
                while (target - pic.transform.localPosition.y >= 1f)
                {
                    pic.transform.localPosition = pic.transform.localPosition + new Vector3(0f, speed, 0f);
                    yield return new WaitForEndOfFrame();
                }
                oldIndexPanel.mZone.profilePic.SetActive(false);
                oldIndexPanel.mZone.BG.sprite = oldIndexPanel.mZone.otherLeagueBG;
                currentIndexPanel.mZone.profilePic.SetActive(true);
                currentIndexPanel.mZone.BG.sprite = currentIndexPanel.mZone.currentLeagueBG;
                currentIndexPanel.mZone.profilePic.texture = tx;

                Debug.Log("posi: " + pic.transform.localPosition + " : " + tZone.leagueScroll.contentParent.transform.GetChild(oldIndex).GetComponent<LeagueInfoPanelManager>().mZone.leagueTitle.text);
            }
            else if (currentIndex < oldIndex)
            {
                tZone.leagueHeaderPromotionMsg.GetComponent<Text>().text = "TOUGH LUCK! YOU ARE DEMOTED\n<i> play well regularly to prevent demotion</i>";
            }
            else
            {
                tZone.leagueHeaderPromotionMsg.GetComponent<Text>().text = "YOU STAYED IN THE SAME DIVISION\n<i> play well to get promoted</i>";
            }

            yield return 0;
        }


        public void ShowDivisionOnly(DivisionOnlyPlaces places, UnityAction<bool> onComplete)
        {
            if (tZone.leagueScroll.contentParent.transform.childCount > 0)
            {
                return;
            }
            if (places == DivisionOnlyPlaces.SHOW_LEAGUE_OVERVIEW)
            {
                if (PlayerPrefs.GetString("LEAGUE_START_POPUP") == "showed")
                {
                    onComplete(false);
                    return;
                }
                int userLeagueIndex = getCurrentLeagueID();
                Debug.Log("currentleague index: " + userLeagueIndex);
                _LeagueInfo = Singleton<UIManager>.Instance.getTournamentItemsData<LeagueInfo>(tournamentDataRetType.tournamentLeagueInfo, userLeagueIndex);
                //Set League texts
                tZone.leagueHeaderIntroMsg.SetActive(true);
                tZone.leagueHeaderPromotionMsg.SetActive(false);
                tZone.leagueHeaderIntroMsg.GetComponent<Text>().text = (GameConstants.LeagueInfoMsg1 + _LeagueInfo.name + GameConstants.LeagueInfoMsg2).ToUpper();
            }

            PlayerPrefs.SetString("LEAGUE_START_POPUP", "showed");
            if (places == DivisionOnlyPlaces.LEAGUE_COMPLETED)
            {
                tZone.leagueHeaderIntroMsg.SetActive(false);
                tZone.leagueHeaderPromotionMsg.SetActive(true);
            }
            isLeagueFromGameEndDivision = true;

            resetUIForLeaderboardPopup();
            int childCount = tZone.leagueScroll.contentParent.transform.childCount;

            int userCurrentDivision = getCurrentLeagueID();

            tZone.leagueScroll.scrollrect.verticalNormalizedPosition = (userCurrentDivision / 10f);

            tZone.popUpBG.SetActive(false);

            tZone.divisionGameEndContinueBtn.onClick.AddListener(() =>
            {
                tZone.popUpBG.SetActive(true);
                isLeagueFromGameEndDivision = false;
                Debug.LogError("showDivisionGameEnd called");
                resetUIForLeaderboardFullScreen();
                if (places == DivisionOnlyPlaces.LEAGUE_COMPLETED)
                {
                    Singleton<TournamentRewardManager>.Instance.LEAGUE_PROMOTION_InAction = false;
                    this.SetActive(false);
                }
                tZone.divisionGameEndContinueBtn.onClick.RemoveAllListeners();
                onComplete(true);
            });
        }

        void resetUIForLeaderboardPopup()
        {
            mainBGOldPos = tZone.mainBG.GetComponent<RectTransform>().anchoredPosition;
            mainBGOldSize = tZone.mainBG.GetComponent<RectTransform>().sizeDelta;
            thisLocPos = transform.localPosition;
            tZone.Loading_Screen.SetActive(false);
            tZone.viewDivisionsBtn.GetComponent<Button>().onClick.Invoke();//Before showing our custom menu. show all division prefabs...
            gameObject.SetActive(true);
            Debug.LogError("showDivisionGameEnd called");
            tZone.topPanel.SetActive(false);
            tZone.leagueScroll.bgLine.SetActive(false);
            tZone.leagueScroll.container.SetActive(false);

            Debug.LogError("thisLocPos saved: " + thisLocPos);
            tZone.mainBG.GetComponent<RectTransform>().anchoredPosition = new Vector2(-1f, -201f);
            tZone.mainBG.GetComponent<RectTransform>().sizeDelta = new Vector2(1242f, 1325f);
            transform.localPosition = new Vector3(1f, 200f, 0);
            tZone.divisionGameEndHeader.SetActive(true);
        }

        void resetUIForLeaderboardFullScreen()
        {
            NGUITools.DestroyChildren(tZone.leagueScroll.contentParent.transform);
            tZone.topPanel.SetActive(true);
            tZone.leagueScroll.bgLine.SetActive(true);
            tZone.leagueScroll.container.SetActive(true);

            tZone.mainBG.GetComponent<RectTransform>().anchoredPosition = mainBGOldPos;
            tZone.mainBG.GetComponent<RectTransform>().sizeDelta = mainBGOldSize;
            transform.localPosition = thisLocPos;

            tZone.divisionGameEndHeader.SetActive(false);
            tZone.leaguePanel.allDivisionsParent.SetActive(false);
            tZone.scrollPanel.scrollrect.SetActive(true);
            tZone.leaguePanel.MiddlePanel.SetActive(true);
        }

        public void showThreePCGameEndLeaderboard(UnityAction<bool> onComplete)
        {
            if (tZone.leagueScroll.contentParent.transform.childCount > 0)
            {
                return;
            }

            isThreePCGameEndLeaderboard = true;
            resetUIForLeaderboardPopup();
            tZone.divisionGameEndContinueBtn.onClick.AddListener(() =>
            {
                isThreePCGameEndLeaderboard = false;
                resetUIForLeaderboardFullScreen();
                tZone.divisionGameEndContinueBtn.onClick.RemoveAllListeners();
                onComplete(true);
            });
        }


        Transform currentScrollContent;
        float currentScrollContentLastY;


        public void StartSound(Transform trans)
        {
            currentScrollContent = trans;
            currentScrollContentLastY = currentScrollContent.localPosition.y;
            tZone.scrollSound.Play();
            CancelInvoke("CheckOccasionalStatus");
            InvokeRepeating("CheckOccasionalStatus", 1f, 0.25f);
        }

        void CheckOccasionalStatus()
        {
            if (currentScrollContent.localPosition.y - currentScrollContentLastY == 0f)
            {
                tZone.scrollSound.Stop();
                return;
            }
            if (!tZone.scrollSound.isPlaying)
            {
                tZone.scrollSound.Play();
            }
            currentScrollContentLastY = currentScrollContent.localPosition.y;
        }

        public void StopSound()
        {

            tZone.scrollSound.Stop();
            CancelInvoke("CheckOccasionalStatus");
        }
    }
}
