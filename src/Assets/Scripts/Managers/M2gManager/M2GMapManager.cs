/*
 * Drives the march-to-glory map screen: it builds the row of university nodes from the user's
 * won-match count, tracks which node is playable, and hands off to the bracket manager once every
 * map node is finished. populateNodes lays the map out, and the shared matchesWon count, at three
 * wins per node, decides each node's status. The flow is startM2GMatch, then onGameWin or
 * onGameLose, then onReturningAfterWinningAGame or onReturningAfterLosingAGame, which animates
 * progress and may reopen the next node. Pending rewards survive restarts in PlayerPrefs under
 * M2G_REWARD_PENDING_NODE and are shown by showPendingRewards. Enabling and disabling the object
 * switches the screen's audio, the VFX camera and the main game UI.
 */
using UnityEngine;
using System.Collections;
using com.quavovel.util;
using com.quavovel.bball.play.manager;
using com.quavovel.bball.ui;
using com.quavovel.bball.manager;
using com.quavovel.bball.zone;
using com.quavovel.bball.data;
using com.quavovel.bball.api;
using com.quavovel.bball.util;
using UnityEngine.UI;
using static com.quavovel.bball.data.ItemsData;

namespace com.quavovel.bball.manager
{
    /// <summary>
    /// Component on the map screen object. It expects an M2GMapZone on the same GameObject and
    /// reaches the other managers through Singleton and BManager instances.
    /// </summary>
    public class M2GMapManager : BManager
    {

        private com.quavovel.bball.zone.M2GMapZone _zone;
        /// <summary>
        /// Count of nodes written into nodeArrayActive during a rebuild. It trails the map-data
        /// index whenever the user's own university is skipped.
        /// </summary>
        private int counterActiveNodes = 0;
        /// <summary>
        /// Local copy of UserStats.M2GMatchesWon. populateNodes and onGameWin refresh it, and every
        /// status and branch test in this class reads it.
        /// </summary>
        private int matchesWon = 0;
        /// <summary>
        /// Index into nodeArrayActive of the node being played on the map. Outside the bracket
        /// phase it is the element that clicks, scrolling and tappable state act on.
        /// </summary>
        private int m2gCurrentPlayableNode = 0;
        public M2GCurrencyManager m2GCurrencyMgr;
        /// <summary>
        /// Court id and match fees for the next match. It must be set before startM2GMatch runs,
        /// because that method reads it without a null check.
        /// </summary>
        internal M2GMatchProperties m2gCurrentMatchProperties = null;
        /// <summary>
        /// Value stored as the pending reward node once the first bracket stage is cleared.
        /// showPendingRewards passes it on to the bracket manager.
        /// </summary>
        private const int bracketRewardingNode = 100;
        /// <summary>
        /// One-shot callback, run and cleared by stashBagClaimAnimationEnded.
        /// </summary>
        public UnityEngine.Events.UnityAction onClaimingReward;
        /// <summary>
        /// Lazily fetches the zone component on first access and caches it, so later reads avoid
        /// repeated GetComponent calls.
        /// </summary>
        public com.quavovel.bball.zone.M2GMapZone mZone
        {
            get
            {
                if (this._zone == null)
                {
                    this._zone = base.GetComponent<com.quavovel.bball.zone.M2GMapZone>();
                }
                return this._zone;
            }
        }

        /// <summary>
        /// Both result buttons start hidden every time the screen first starts.
        /// </summary>
        private void Start()
        {
            mZone.wonButton.SetActive(false);
            mZone.lostButton.SetActive(false);
        }

        void OnEnable()
        {
            // Runs any queued claim callback before the screen refreshes, so a reward claimed
            // while the screen was off finishes first.
            stashBagClaimAnimationEnded();

            // Marks the current map node tappable again. startM2GMatch set it untappable before
            // the match.
            setCurrentNodeState(true);

            GetComponent<AudioSource>().enabled = true;
            Singleton<GameAudioManager>.Instance.changeSoundForBackground(0);
            // The shared background music is muted while this screen plays its own AudioSource.
            // That source follows the user's music setting: full volume when music is on, silent
            // when it is off.
            Singleton<GameAudioManager>.Instance.mZone.bgMusicAudioSource.mute = true;
            if (Singleton<GameAudioManager>.Instance.getMusicVolume() != 0)
            {
                GetComponent<AudioSource>().volume = 1;
            }
            else
            {
                GetComponent<AudioSource>().volume = 0;
            }
            Singleton<M2GManager>.Instance.GetComponent<AudioSource>().mute = false;

            Singleton<M2GManager>.Instance.M2gVfxcamera.SetActive(true);
            // Logs this screen name through the analytics manager each time the screen is enabled.
            GoogleAnalyticsManager.Instance.LogScreen("M2G Home Screen");
        }

        void OnDisable()
        {
            // Restores the background sound level on leaving: 0.45 when music is on, 0 when it is
            // off. This screen's own source is then silenced.
            if (Singleton<GameAudioManager>.Instance.getMusicVolume() != 0)
                Singleton<GameAudioManager>.Instance.changeSoundForBackground(0.45f);
            else
                Singleton<GameAudioManager>.Instance.changeSoundForBackground(0);
            GetComponent<AudioSource>().volume = 0;
            Singleton<UIManager>.Instance.gameUIManager.SetActive(true);

            // Hides the ticket purchase UI, so it is not left open the next time the screen is
            // enabled.
            HouseClean();
            Singleton<M2GManager>.Instance.M2gVfxcamera.SetActive(false);
        }

        /// <summary>
        /// During the bracket phase, shown by currentBracketLevel &gt; 0, the bracket manager
        /// supplies the node. Otherwise the current map node is returned.
        /// </summary>
        public GameObject getPlayableNode()
        {
            if (Singleton<M2GManager>.Instance.m2gBracketManager.currentBracketLevel > 0)
            {
                return Singleton<M2GManager>.Instance.m2gBracketManager.getPlayableNode();
            }
            return mZone.nodeArrayActive[m2gCurrentPlayableNode];
        }

        /// <summary>
        /// The BYM_SHOWN flag is saved before the popup is built, so the popup counts as shown even
        /// if it is dismissed.
        /// </summary>
        public void showBeginToMarchPopUp()
        {
            PlayerPrefs.SetInt(PrefsConsts.BYM_SHOWN, 1);
            // The popup is instantiated under the game canvas and centred at its local origin.
            var genericObj = Instantiate(Singleton<UIManager>.Instance.gameUIManager.mZone.M2GGenericPopup, Singleton<UIManager>.Instance.gameUIManager.mZone.canvas, false);
            genericObj.transform.parent = Singleton<UIManager>.Instance.gameUIManager.mZone.canvas;
            genericObj.transform.localPosition = Vector3.zero;
            M2GGenericPopupManager genericPopup = genericObj.GetComponent<M2GGenericPopupManager>();
            genericPopup.mZone.showBeginYourMarch();
            UnityEngine.UI.Button byMContinue = genericPopup.mZone.beginYourMarch.Continue;
            // Continue plays the move-to-next-node sound, lets the popup run its own click
            // handling, and turns the VFX camera back on. The cross button only turns the camera
            // back on.
            byMContinue.onClick.AddListener(() =>
            {
                Singleton<GameAudioManager>.Instance.playCredTransferSound(Resources.Load(GameConstants.M2G_MOVE_2_NEXT_LEVEL_NODE) as AudioClip);
                genericPopup.onClickListener();
                Singleton<M2GManager>.Instance.M2gVfxcamera.SetActive(true);
            });
            genericPopup.mZone.beginYourMarch.crossBtn.onClick.AddListener(() =>
            {
                Singleton<M2GManager>.Instance.M2gVfxcamera.SetActive(true);
            });
        }

        /// <summary>
        /// Returns the bracket level while brackets are active, otherwise the map node index. The
        /// two values come from different scales, so callers must know which phase they are in.
        /// </summary>
        public int getPlayableNodeIndex()
        {
            if (Singleton<M2GManager>.Instance.m2gBracketManager.currentBracketLevel > 0)
            {
                return Singleton<M2GManager>.Instance.m2gBracketManager.currentBracketLevel;
            }
            return m2gCurrentPlayableNode;
        }

        /// <summary>
        /// Does nothing until university data with at least one entry is loaded.
        /// </summary>
        public void populateNodes()
        {
            if (Singleton<M2GManager>.Instance.M2gUnivData == null || Singleton<M2GManager>.Instance.M2gUnivData.m2gUnivList == null || Singleton<M2GManager>.Instance.M2gUnivData.m2gUnivList.Length == 0) { return; }
            
            // Loads the map background sprites, which onExitFromM2G may have unloaded.
            loadUnloadBgImage(true);
            matchesWon = Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.UserStats.M2GMatchesWon;

            // An existing active array means the map is already built, so only the view moves. It
            // goes to the active bracket once matchesWon reaches three wins per listed university,
            // otherwise it scrolls to the playable node.
            if (mZone.nodeArrayActive != null && mZone.nodeArrayActive.Length > 0)
            {
                if (matchesWon >= Singleton<M2GManager>.Instance.M2gUnivData.m2gUnivList.Length * 3)
                    Singleton<M2GManager>.Instance.m2gBracketManager.moveMapToActiveBracket();
                else
                    StartCoroutine(mZone.m2GMapScroller.autoScroll(mZone.nodeArrayActive[m2gCurrentPlayableNode].transform, mZone.m2GContent, true));
            }
            else
            {
                string bundles = Singleton<DashboardManager>.Instance.dashboardInfo.AssetBundleData.UniversityLogos;
                AssetBundle myLoadedBundle = Singleton<AssetBundleManager>.Instance.getAssetBundle(bundles);
                // Full rebuild: every pooled node is reset first, so nodes from an earlier layout
                // do not keep stale state.
                for (int i = 0; i < mZone.allNodesArray.Length; i++)
                {
                    mZone.allNodesArray[i].GetComponent<M2GUnivPrefabManager>().resetUnivNode();
                }
                int mapDataCount = Singleton<ItemsDataManager>.Instance.m2GData.returnM2GData<int>(m2GDataRetType.m2gMapDataCount);
                mZone.nodeArrayActive = new GameObject[mapDataCount];

                M2GMapData mapData = new M2GMapData();
                // Each map-data entry j is paired with university j of the list. The user's own
                // selected university is skipped, so the active node count can be lower than
                // mapDataCount. The pooled node used is chosen by the university's index, not by
                // j.
                for (int j = 0; j < mapDataCount; j++)
                {
                    mapData = Singleton<ItemsDataManager>.Instance.m2GData.returnM2GData<M2GMapData>(m2GDataRetType.m2gMapDataType, j);

                    var univData = Singleton<UIManager>.Instance.getUnivData<UniversityData>(univDataRetType.univInfoContainer_ID, Singleton<M2GManager>.Instance.M2gUnivData.m2gUnivList[j]);
                    if (univData.id == Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.UserStats.selectedUniversityId) continue;
                    mZone.nodeArrayActive[counterActiveNodes] = mZone.allNodesArray[univData.index];
                    setNodeActive(counterActiveNodes, univData, myLoadedBundle, mapData);
                    // Status is set while building. This call also updates m2gCurrentPlayableNode,
                    // so after the loop it points at the node the user is on.
                    setNodeMatchStatus(counterActiveNodes);
                    counterActiveNodes++;
                }

                // Once the map is fully won, the bracket UI is filled and its progress shown
                // without animation. Otherwise the view scrolls to the playable node.
                if (matchesWon >= Singleton<M2GManager>.Instance.M2gUnivData.m2gUnivList.Length * 3)
                {
                    Singleton<M2GManager>.Instance.m2gBracketManager.fillBracketUI();
                    Singleton<M2GManager>.Instance.m2gBracketManager.showProgressInBrackets(false, () =>
                    {    
                    });
                }
                else
                {
                    StartCoroutine(mZone.m2GMapScroller.autoScroll(mZone.nodeArrayActive[m2gCurrentPlayableNode].transform, mZone.m2GContent, true));
                }
                
                makeLine();
                Singleton<M2GManager>.Instance.m2gTicketManager.showMeter();
                // Pending rewards are shown after a 0.8 second delay, once the scroll and line
                // drawing have started.
                Invoke("showPendingRewards",0.8f);
            }
        }

        /// <summary>
        /// Prepares the normal match flow for a map match: it records the court as the last played
        /// arena, sets the find-rival panel and its match fees, and loads the court environment.
        /// </summary>
        public void startM2GMatch()
        {
            Singleton<M2GManager>.Instance.M2gVfxcamera.SetActive(false);

            Singleton<M2GManager>.Instance.m2gBracketManager.mZone.setStadium(false);
            Singleton<UIManager>.Instance.gameUIManager.hudManager.clearScoreText();
            Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.UserStats.LastPlayedArena = m2gCurrentMatchProperties.CourtId;
            BManager<GameManager>.Instance.onArenaSelection();
            Singleton<UIManager>.Instance.gameUIManager.showUserInfo(true);
            Singleton<EnvironmentManager>.Instance.mZone.stash3D.sZone.stashAnimator.SetTrigger(HashId.hideTrigger);
            Singleton<UIManager>.Instance.mZone.UICanvas.SetActive(true);
            Singleton<UIManager>.Instance.gameUIManager.mZone.infoPanel.playPanel.play.SetActive(true);
            Singleton<UIManager>.Instance.gameUIManager.mZone.infoPanel.playPanel.FindTheRival.SetActive(true);
            Singleton<UIManager>.Instance.gameUIManager.mZone.setGameUI(false, false, false);
            Singleton<UIManager>.Instance.onSelectArena();
            Singleton<UIManager>.Instance.gameUIManager.findRivalManager.mzone.resetZoneState();
            Singleton<UIManager>.Instance.gameUIManager.findRivalManager.mzone.matchFees = m2gCurrentMatchProperties.MatchFees;
            Singleton<M2GManager>.Instance.setAvatarInFindRival();
            Singleton<UIManager>.Instance.gameUIManager.hudManager.showUniversityRelatedStaff();

            Singleton<EnvironmentManager>.Instance.loadEnvironment(m2gCurrentMatchProperties.CourtId);
            // The current node stays untappable until OnEnable makes it tappable again.
            setCurrentNodeState(false);
        }

		/// <summary>
		/// Joins each active node to the next node's line anchor, so N nodes get N-1 lines. A line
		/// is filled at once when its starting node is completely played.
		/// </summary>
		void makeLine()
		{
            int length = mZone.nodeArrayActive.Length;
            for (int i = 0; i < length-1; i++)
            {
                Transform child = mZone.nodeArrayActive[i + 1].GetComponent<M2GUnivPrefabManager>().mZone.lineSystem;
                mZone.nodeArrayActive[i].GetComponent<M2GUnivPrefabManager>().connectLine(child);

                if (mZone.nodeArrayActive[i].GetComponent<M2GUnivPrefabManager>().isNodeCompletelyPlayed())
                {
                    mZone.nodeArrayActive[i].GetComponent<M2GUnivPrefabManager>().fillNow();
                }
            }
            Singleton<GameAudioManager>.Instance.mZone.bonusAudioSource.loop = false;
		}

        /// <summary>
        /// Sets the node's sibling order to its active index, so hierarchy order matches play
        /// order, then activates it and passes it its data.
        /// </summary>
        private void setNodeActive(int index, UniversityData uData, AssetBundle bundle, M2GMapData mapData)
        { 
            mZone.nodeArrayActive[index].transform.SetSiblingIndex(index);
            mZone.nodeArrayActive[index].SetActive(true);
            mZone.nodeArrayActive[index].GetComponent<M2GUnivPrefabManager>().setNodeValues(
                index, uData, bundle, mapData
            );
        }

        /// <summary>
        /// Each node covers three wins. Example: with matchesWon 7, node 1 (needs 6) gets status 3,
        /// node 2 (7 == 9-2) gets status 1 and becomes current, and node 3 (needs 12, and 7 is not
        /// 9 to 11) gets -1. Only a completed node receives nodeComplete.
        /// </summary>
        private void setNodeMatchStatus(int index, UnityEngine.Events.UnityAction nodeComplete = null)
        {
            if (matchesWon >= (index + 1) * 3)
            {
                mZone.nodeArrayActive[index].GetComponent<M2GUnivPrefabManager>().setMatchesStatus(3, nodeComplete);
            }
            else if (matchesWon == ((index + 1) * 3) - 1)
            {
                mZone.nodeArrayActive[index].GetComponent<M2GUnivPrefabManager>().setMatchesStatus(2);
                m2gCurrentPlayableNode = index;
                downloadUniversityBranding();
            }
            else if (matchesWon == ((index + 1) * 3) - 2)
            {
                mZone.nodeArrayActive[index].GetComponent<M2GUnivPrefabManager>().setMatchesStatus(1);
                m2gCurrentPlayableNode = index;
                downloadUniversityBranding();
            }
            else if (matchesWon == ((index + 1) * 3) - 3)
            {
                mZone.nodeArrayActive[index].GetComponent<M2GUnivPrefabManager>().setMatchesStatus(0);
                m2gCurrentPlayableNode = index;
                // Only a node with no wins yet scrolls the map to itself here.
                StartCoroutine(mZone.m2GMapScroller.autoScroll(mZone.nodeArrayActive[index].transform, mZone.m2GContent, true));
                downloadUniversityBranding();
            }
            else
            {
                mZone.nodeArrayActive[index].GetComponent<M2GUnivPrefabManager>().setMatchesStatus(-1);
            }
        }

        /// <summary>
        /// Starts a coroutine that downloads a 512x512 branding image for the university at the
        /// current playable index of the university list. The URL is built from the university id
        /// plus "_COMMON.png".
        /// </summary>
        private void downloadUniversityBranding()
        {
            var univData = Singleton<UIManager>.Instance.getUnivData<UniversityData>(univDataRetType.univInfoContainer_ID, Singleton<M2GManager>.Instance.M2gUnivData.m2gUnivList[m2gCurrentPlayableNode]);

            StartCoroutine(TeamManager.downloadResourceAndSaveToFolder(
                                GameConstants.univBrandingStorageFolderPath,
                                string.Empty,
                                APIConst.UNIVBRANDING_URL + univData.id + "_COMMON.png", 512, 512, downloadItemType.UNIVBRANDING));
        }

        public void onBackButtonPress()
        {
            moveToHome();
        }

        /// <summary>
        /// Ignored while a university info popup is open, unless the call comes from the
        /// insufficient-cred path, which must get through to open the cred boost.
        /// </summary>
        public void moveToHome(bool isInsufficientCred = false)
        {
            if( Singleton<M2GManager>.Instance.M2gUnivInfoPopUpCount >= 1 && !isInsufficientCred){ return; }
            BManager<ChallengeManager>.Instance.teamManager.mZone.userAvatar.GetComponent<PlayerAvatarZone>().switchPlayerLight(true);
            Singleton<GameAudioManager>.Instance.mZone.announcerAudioSource.Stop();
            Singleton<GameAudioManager>.Instance.mZone.bonusAudioSource.loop = false;
            Singleton<GameAudioManager>.Instance.mZone.bgMusicAudioSource.mute = false;
            // Selects and loads the arena to show on the home screen before the home icons are
            // re-enabled.
            changeDefaultArena();
            Singleton<UIManager>.Instance.homeScreenDisplayManager.mZone.iconHolder.mObj.SetActive(true);
            if(isInsufficientCred)
            {
                Singleton<UIManager>.Instance.gameUIManager.credboostManager.OnCredBoostClick();
            }

        }

        /// <summary>
        /// Scans arenas from the last one down and picks the highest one the user can afford and
        /// has the level for. Example: costs 0, 500 and 2000 with 800 currency give arena 1. If
        /// none qualify, arena 0 is used.
        /// </summary>
        void changeDefaultArena()
        {
            var arenaSize = Singleton<UIManager>.Instance.getArenaData<int>(arenaDataRetType.arenaCount);
            var userCureency = Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.UserStats.SoftCurrency;
            int arenaToShow = 0;

            for (int i = arenaSize; i > 0; i--)
            {
                var cost = Singleton<UIManager>.Instance.getArenaData<ArenaSelection>(arenaDataRetType.dataInfoContainer, i - 1).coinCost.count;
                var levelUnlock = Singleton<UIManager>.Instance.getArenaData<ArenaSelection>(arenaDataRetType.dataInfoContainer, i - 1).LevelsToUnlock;
                if (userCureency >= cost && levelUnlock <= Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.UserStats.Level)
                {
                    arenaToShow = i - 1;
                    break;
                }
            }

            Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.UserStats.LastPlayedArena = arenaToShow;
            Singleton<UIManager>.Instance.showLoadingScreen(arenaToShow);
        }

        /// <summary>
        /// Full exit to the home screen. onExitFromM2G deactivates this object, which also triggers
        /// OnDisable.
        /// </summary>
        public void exitM2G()
        {
            Singleton<EnvironmentManager>.Instance.currentEnvObj.SetActive(true);
            Singleton<GameAudioManager>.Instance.playMainMenuMusic();
            Singleton<UIManager>.Instance.gameUIManager.switchToHome(true);
            onExitFromM2G();            
            Singleton<GameAudioManager>.Instance.mZone.bonusAudioSource.mute = false;
        }

        /// <summary>
        /// Unloads the map sprites, sets the challenge mode back to NORMAL, hides this screen, and
        /// brings back the main UI and its top bar.
        /// </summary>
        public void onExitFromM2G()
        {
            loadUnloadBgImage(false);
            
            BManager<ChallengeManager>.Instance.aroundTheWorldRuleManager.mode = AroundTheWorldMode.NORMAL;
            this.gameObject.SetActive(false);
            Singleton<UIManager>.Instance.gameUIManager.SetActive(true);
            Singleton<UIManager>.Instance.gameUIManager.EnableTopZone(true);
            Singleton<UIManager>.Instance.gameUIManager.playTopBarSlideDownAnimation();
        }

        void playLevelProgreseSoundAfterDelay()
        {
            Singleton<GameAudioManager>.Instance.playCredTransferSound(Resources.Load(GameConstants.M2G_MOVE_2_NEXT_LEVEL_NODE) as AudioClip);
        }

        /// <summary>
        /// Called after a win, once onGameWin has advanced the count and possibly
        /// m2gCurrentPlayableNode. That is why a just-finished node is addressed as
        /// m2gCurrentPlayableNode - 1. Button 1 also opens the next node's popup.
        /// </summary>
        public void onReturningAfterWinningAGame(int button)
        {
            Singleton<UIManager>.Instance.gameUIManager.SetActive(false);
            
            if (matchesWon >= Singleton<M2GManager>.Instance.M2gUnivData.m2gUnivList.Length * 3)
            {
                // Exactly three wins per university means the last map node was just finished. The
                // chain runs in order: node complete, optional reward claim, bracket-open popup,
                // bracket build, and animated progress. The stadium stays untappable until that
                // animation ends.
                if (matchesWon == Singleton<M2GManager>.Instance.M2gUnivData.m2gUnivList.Length * 3)
                {
                    setNodeMatchStatus(m2gCurrentPlayableNode - 1, () =>
                        {
                            showPopUpForReward(mZone.nodeArrayActive[m2gCurrentPlayableNode - 1].GetComponent<M2GUnivPrefabManager>(), () =>
                                {
                                    Singleton<M2GManager>.Instance.showM2GBracketOpenPopup(() =>
                                        {
                                            Singleton<M2GManager>.Instance.m2gBracketManager.generateUnivListForCurrentLevel();
                                            Singleton<M2GManager>.Instance.m2gBracketManager.fillBracketUI();
                                            Singleton<M2GManager>.Instance.m2gBracketManager.mZone.Stadium[Singleton<M2GManager>.Instance.m2gBracketManager.currentBracketLevel - 1].GetComponent<M2GUnivPrefabManager>().setCurrentNodeState(false);
                                            Singleton<M2GManager>.Instance.m2gBracketManager.showProgressInBrackets(true, () =>
                                            {
                                                Singleton<M2GManager>.Instance.m2gBracketManager.mZone.Stadium[Singleton<M2GManager>.Instance.m2gBracketManager.currentBracketLevel - 1].GetComponent<M2GUnivPrefabManager>().setCurrentNodeState(true);
                                                if (button == 1)
                                                {
                                                    Singleton<M2GManager>.Instance.m2gBracketManager.mZone.Stadium[Singleton<M2GManager>.Instance.m2gBracketManager.currentBracketLevel - 1].GetComponent<M2GUnivPrefabManager>().onClickListener();
                                                }
                                                Singleton<M2GManager>.Instance.M2gVfxcamera.SetActive(true);
                                                Invoke("activateBackButton", 1.5f);
                                            });
                                    });
                            });
                        });
                }
                else if (matchesWon % 3 == 0)
                {
                    Singleton<M2GManager>.Instance.m2gBracketManager.generateUnivListForCurrentLevel(button);
                }
                else
                {
                    // Other bracket wins are counted from the end of the map. Example: with 5
                    // universities, 16 wins gives bracket progress 1 at the current level.
                    Singleton<M2GManager>.Instance.m2gBracketManager.setNodeMatchStatus(matchesWon - (Singleton<M2GManager>.Instance.M2gUnivData.m2gUnivList.Length * 3), Singleton<M2GManager>.Instance.m2gBracketManager.currentBracketLevel);
                    if (button == 1)
                    {
                        StartCoroutine(ShowPopUp(Singleton<M2GManager>.Instance.m2gBracketManager.mZone.Stadium[Singleton<M2GManager>.Instance.m2gBracketManager.currentBracketLevel - 1].GetComponent<M2GUnivPrefabManager>()));
                    }
                    Invoke("activateBackButton", 1.5f);
                }
            }
            else if (matchesWon % 3 == 0)
            {
                setNodeMatchStatus(m2gCurrentPlayableNode - 1, () =>
                    {
                        showPopUpForReward(mZone.nodeArrayActive[m2gCurrentPlayableNode - 1].GetComponent<M2GUnivPrefabManager>(), () =>
                        {
                            mZone.nodeArrayActive[m2gCurrentPlayableNode - 1].GetComponent<M2GUnivPrefabManager>().fillWithProgress(() =>
                                {
                                    setNodeMatchStatus(m2gCurrentPlayableNode);
                                    if (button == 1)
                                    {
                                        StartCoroutine(ShowPopUp(mZone.nodeArrayActive[m2gCurrentPlayableNode].GetComponent<M2GUnivPrefabManager>()));
                                    }
                                    Invoke("activateBackButton", 1.5f);
                                });
                        }
                        );
                    }
                    );
            }
            else
            {
                // A win inside an unfinished node only refreshes that node's status.
                setNodeMatchStatus(m2gCurrentPlayableNode);
                if (button == 1)
                {
                    StartCoroutine(ShowPopUp(mZone.nodeArrayActive[m2gCurrentPlayableNode].GetComponent<M2GUnivPrefabManager>()));
                }
                Invoke("activateBackButton", 1.5f);
            }
            // The progress sound is delayed half a second in every branch.
            Invoke("playLevelProgreseSoundAfterDelay", 0.5f);
        }

        /// <summary>
        /// Waits half a second before opening the node popup, so it appears after the progress
        /// updates above.
        /// </summary>
        IEnumerator ShowPopUp(M2GUnivPrefabManager manager)
        {
            yield return new WaitForSeconds(0.5f);
            manager.onClickListener();
        }

        /// <summary>
        /// Opens the playable target: the stadium of the current bracket level once the map is
        /// fully won, otherwise the current map node.
        /// </summary>
        public void onClickAnyNode()
        {
            if (matchesWon >= Singleton<M2GManager>.Instance.M2gUnivData.m2gUnivList.Length * 3)
            {
                Singleton<M2GManager>.Instance.m2gBracketManager.mZone.Stadium[Singleton<M2GManager>.Instance.m2gBracketManager.currentBracketLevel - 1].GetComponent<M2GUnivPrefabManager>().onClickListener();
            }
            else
            {                
                mZone.nodeArrayActive[m2gCurrentPlayableNode].GetComponent<M2GUnivPrefabManager>().onClickListener();
            }
        }

        /// <summary>
        /// Only button 2 reopens the same node after a loss. The back button comes back after one
        /// second either way.
        /// </summary>
        public void onReturningAfterLosingAGame(int button)
        {
            if (button == 2)
            {
                if (matchesWon >= Singleton<M2GManager>.Instance.M2gUnivData.m2gUnivList.Length * 3)
                {
                    Singleton<M2GManager>.Instance.m2gBracketManager.mZone.Stadium[Singleton<M2GManager>.Instance.m2gBracketManager.currentBracketLevel - 1].GetComponent<M2GUnivPrefabManager>().onClickListener();
                }
                else
                {
                    mZone.nodeArrayActive[m2gCurrentPlayableNode].GetComponent<M2GUnivPrefabManager>().onClickListener();
                }
            }
            Invoke("activateBackButton", 1);
        }

        /// <summary>
        /// Re-enables the back, leaderboard and ticket buttons. Every return path calls it after a
        /// delay.
        /// </summary>
        void activateBackButton()
        {
            mZone.backButton.interactable = true;
            mZone.LeaderBoardButton.GetComponent<BButton>().interactable = true;
            Singleton<M2GManager>.Instance.m2gTicketManager.mZone.ticketBtn.interactable = true;
        }

        /// <summary>
        /// Sends a sync request with an empty result handler, then yields once.
        /// </summary>
        IEnumerator syncM2GData()
        {
            Singleton<DashboardManager>.Instance.sendSyncDataRequest(result =>
            {
            },
            0);
            yield return 0;
        }

        void HouseClean()
        {
            Singleton<M2GManager>.Instance.m2gTicketManager.mZone.ticketInAppUI.SetActive(false);
        }

        /// <summary>
        /// Full restart: it clears the pending reward, zeroes wins, sets three tickets, and resets
        /// local counters and brackets. Nulling nodeArrayActive before populateNodes is what makes
        /// populateNodes rebuild the map instead of just scrolling.
        /// </summary>
        public void resetM2G()
        {
            PlayerPrefs.SetInt(PrefsConsts.M2G_REWARD_PENDING_NODE, 0);
            Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.UserStats.M2GMatchesWon = 0;
            Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.UserStats.M2GTicketCount = 3;

            counterActiveNodes = 0;
            matchesWon = 0;
            m2gCurrentPlayableNode = 0;

            Singleton<M2GManager>.Instance.m2gBracketManager.resetM2GBrackets();
            mZone.nodeArrayActive = null;
            StartCoroutine(syncM2GData());
            Singleton<DashboardManager>.Instance.syncTournament_M2G(true, 0,
                result =>
                {
        });
            populateNodes();
        }

        /// <summary>
        /// Same stat and bracket reset as resetM2G, but the map is only hidden, not rebuilt. The
        /// tournament sync runs only when syncBackend is true.
        /// </summary>
        public void resetM2GExceptUI(bool syncBackend)
        {
            PlayerPrefs.SetInt(PrefsConsts.M2G_REWARD_PENDING_NODE, 0);
            Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.UserStats.M2GMatchesWon = 0;
            Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.UserStats.M2GTicketCount = 3;
            resetM2GUINodes();
            Singleton<M2GManager>.Instance.m2gBracketManager.resetM2GBrackets();
            Singleton<DashboardManager>.Instance.sendSyncDataRequest(result =>
            {
            },0);

            if (syncBackend)
            {
                Singleton<DashboardManager>.Instance.syncTournament_M2G(false, 0,
                    result =>
                    {
                });
            }
        }

        /// <summary>
        /// Clears the active layout, so the next populateNodes call rebuilds it. The counter text
        /// shows the stored wins over a fixed 54.
        /// </summary>
        public void resetM2GUINodes()
        {
            mZone.nodeArrayActive = null;
            counterActiveNodes = 0;
            matchesWon = 0;
            m2gCurrentPlayableNode = 0;
            Singleton<UIManager>.Instance.gameUIManager.mZone.marchToGlory.matchesWon.text = (Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.UserStats.M2GMatchesWon + "/" + 54).ToString();
            // For every pooled node, twelve children under child 1 and child 0 are hidden, then
            // the node itself is hidden.
            for (int i = 0; i < mZone.allNodesArray.Length; i++)
            {
                for (int j = 0; j < 12; j++)
                {

                    mZone.allNodesArray[i].transform.GetChild(1).GetChild(j).SetActive(false);
                    mZone.allNodesArray[i].transform.GetChild(0).transform.SetActive(false);
                }
                mZone.allNodesArray[i].transform.SetActive(false);
            }
        }

        /// <summary>
        /// Scrolls the map content to the given target through the scroller's extended overload.
        /// </summary>
        public void moveMapToActiveBracket(Transform target)
        {

            StartCoroutine(mZone.m2GMapScroller.autoScroll(target, mZone.m2GContent, true, 30, null, true));
        }

        /// <summary>
        /// Records a win in the user stats first, so matchesWon and all the checks below see the
        /// new total.
        /// </summary>
        public void onGameWin()
        {
            Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.UserStats.M2GMatchesWon += 1;
            matchesWon = Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.UserStats.M2GMatchesWon;
            Singleton<DashboardManager>.Instance.dashboardInfo.weekReset = "false";
            // Tournament sync and node advance happen only up to three wins per university plus 9.
            // Reaching exactly that value also refreshes the tournament dashboard.
            if (matchesWon <= Singleton<M2GManager>.Instance.M2gUnivData.m2gUnivList.Length * 3 + 9)
            {
                Singleton<DashboardManager>.Instance.syncTournament_M2G(false, matchesWon,
                    result =>
                    {
                        if (matchesWon == Singleton<M2GManager>.Instance.M2gUnivData.m2gUnivList.Length * 3 + 9)
                        {
                            Singleton<DashboardManager>.Instance.GetTournamentDashboard_M2G(returnString => { }, true);
                        }
                    });
                // Every third win advances the playable node. Example: the third win moves it from
                // 0 to 1.
                if (matchesWon % 3 == 0)
                {
                    m2gCurrentPlayableNode++;
                }

                StartCoroutine(syncM2GData());
            }

			if (matchesWon >= Singleton<M2GManager>.Instance.M2gUnivData.m2gUnivList.Length * 3)
            {
                // The stored pending node marks where the reward popup will appear. On the map it
                // is the advanced index, which showPendingRewards turns back into the finished
                // node by subtracting one. At the map's end, and at +3, +6 and +9 wins past it,
                // the markers go to the bracket logic: the advanced index, then 100, 101 and 102.
                if (matchesWon == Singleton<M2GManager>.Instance.M2gUnivData.m2gUnivList.Length * 3)
                {
                    //Saving the univlist count as no need to reward the button, as the reward is given from bracket logic
                    PlayerPrefs.SetInt(PrefsConsts.M2G_REWARD_PENDING_NODE, m2gCurrentPlayableNode);
                }
                else if (matchesWon % 3 == 0)
                {
                    if (matchesWon == Singleton<M2GManager>.Instance.M2gUnivData.m2gUnivList.Length * 3 + 3)
                    {
                        PlayerPrefs.SetInt(PrefsConsts.M2G_REWARD_PENDING_NODE, bracketRewardingNode);
                    }
                    else if (matchesWon == Singleton<M2GManager>.Instance.M2gUnivData.m2gUnivList.Length * 3 + 6)
                    {
                        PlayerPrefs.SetInt(PrefsConsts.M2G_REWARD_PENDING_NODE, 101);
                    }
                    else if (matchesWon == Singleton<M2GManager>.Instance.M2gUnivData.m2gUnivList.Length * 3 + 9)
                    {
                        PlayerPrefs.SetInt(PrefsConsts.M2G_REWARD_PENDING_NODE, 102);
                    }
                }
            }
            else if (matchesWon % 3 == 0)
            {
                PlayerPrefs.SetInt(PrefsConsts.M2G_REWARD_PENDING_NODE, m2gCurrentPlayableNode);
            }

		}

        /// <summary>
        /// A loss deducts the configured per-step ticket amount.
        /// </summary>
        public void onGameLose()
        {
            Singleton<M2GManager>.Instance.m2gTicketManager.DeductTickets(Singleton<ItemsDataManager>.Instance.m2GData.returnM2GData<M2GTicketInfo>(m2GDataRetType.ticketInfo).noOfTicketIncreaseEachStep);
        }

        /// <summary>
        /// Ignored while a university info popup is open, the same guard used by moveToHome.
        /// </summary>
        public void OnLeaderBoardClicked()
        {
            if (Singleton<M2GManager>.Instance.M2gUnivInfoPopUpCount >= 1) { return; }
            Singleton<UIManager>.Instance.onM2GLeaderboardBtnClicked();
        }

        /// <summary>
        /// Only a completely played special node asks for a claim, and it passes onComplete to that
        /// claim. Any other node calls onComplete at once, so callers' chains always continue.
        /// </summary>
        void showPopUpForReward(M2GUnivPrefabManager obj, UnityEngine.Events.UnityAction onComplete)
        {
            if (obj.isNodeCompletelyPlayed() && obj.isSpecialNode)
            {
                Singleton<UIManager>.Instance.gameUIManager.mZone.setGameUI(false, true);
                M2GMatchInfoManager creator = obj.createM2GNodePopUp();
                creator.askUserToClaimReward(onComplete);
            }
            else
            {
                onComplete();
            }
        }

        /// <summary>
        /// A stored value of 0 means nothing is pending. Values from 1 to the active node count
        /// open the claim popup for node value-1. Every non-zero value is also passed to the
        /// bracket manager with the bracket marker, and the bracket manager decides what applies.
        /// </summary>
        private void showPendingRewards()
        {
            int currentNode = PlayerPrefs.GetInt(PrefsConsts.M2G_REWARD_PENDING_NODE, 0);
            
            if (currentNode > 0)
            {
                if (currentNode <= mZone.nodeArrayActive.Length)
                {
                    Singleton<UIManager>.Instance.gameUIManager.mZone.setGameUI(false, true);
                    M2GMatchInfoManager creator = mZone.nodeArrayActive[currentNode - 1].GetComponent<M2GUnivPrefabManager>().createM2GNodePopUp();
                    creator.askUserToClaimReward();
                }
                Singleton<M2GManager>.Instance.m2gBracketManager.showBracketsPendingRewards(currentNode, bracketRewardingNode);
            }


        }

        /// <summary>
        /// Does nothing when no layout exists or the playable index is past the end, as happens
        /// during the bracket phase.
        /// </summary>
        public void setCurrentNodeState(bool isTappable)
        {
            if (mZone.nodeArrayActive != null && mZone.nodeArrayActive.Length > 0 && mZone.nodeArrayActive.Length > m2gCurrentPlayableNode)
            {
                mZone.nodeArrayActive[m2gCurrentPlayableNode].GetComponent<M2GUnivPrefabManager>().setCurrentNodeState(isTappable);
            }
        }

        /// <summary>
        /// Clears the callback after running it, so it runs only once per claim.
        /// </summary>
        public void stashBagClaimAnimationEnded()
        {
            if (onClaimingReward != null)
            {
                onClaimingReward();
                onClaimingReward = null;
            }
        }

        /// <summary>
        /// Loading assigns the sprites only if they are missing. Unloading clears them and then
        /// calls UnloadUnusedAssets, so the released textures can be freed.
        /// </summary>
        public void loadUnloadBgImage(bool load)
        {
            if (load)
            {
                if (mZone.MapBg.sprite == null)
                {
                    mZone.MapBg.sprite = Resources.Load<Sprite>("m2gMap");
                }

                if (mZone.cutting.sprite == null)
                {
                    mZone.cutting.sprite = Resources.Load<Sprite>("cutting");
                }
            }
            else
            {
                if (mZone.MapBg.sprite != null)
                {
                    mZone.MapBg.sprite = null;
                }

                if (mZone.cutting.sprite != null)
                {
                    mZone.cutting.sprite = null;
                }
                Resources.UnloadUnusedAssets();
            }
        }

        /// <summary>
        /// Below 54 wins, button 1 opens the current bracket stadium's popup after a short delay.
        /// The back button is re-enabled either way.
        /// </summary>
        public void onM2gNodeCompletion(int button)
        {
            if ((matchesWon) < 54 && button == 1)
            {
                StartCoroutine(ShowPopUp(Singleton<M2GManager>.Instance.m2gBracketManager.mZone.Stadium[Singleton<M2GManager>.Instance.m2gBracketManager.currentBracketLevel - 1].GetComponent<M2GUnivPrefabManager>()));
            }
            Invoke("activateBackButton", 1.5f);
        }
    }
}
