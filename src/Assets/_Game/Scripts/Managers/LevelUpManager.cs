/*
 * Runs the reward sequence shown after a level-up: a level bag first, then possibly an arena
 * unlock, then possibly a title popup, ending in AllPrizeReceived, which restores the UI and
 * steers the tutorial flow on the first two matches. Progress is kept in the "LCU" PlayerPrefs
 * string. It starts as the level number and gains "_BAG", "_ARENA" and "_TITLE" as each claim
 * handler runs, so OnLevelUp(true) at launch can resume at the first missing marker. Each step
 * opens a popup and waits for an outside claim call that destroys its objects and moves on to the
 * next check. The steps share currentLevel, cached in OnLevelUp, and the titleUp flag.
 */
using System;
using System.Linq;
using com.quavovel.bball.achievement;
using System.Collections;
using com.quavovel.bball.api;
using com.quavovel.bball.data;
using com.quavovel.bball.manager;
using com.quavovel.bball.play.manager;
using com.quavovel.bball.util;
using com.quavovel.util;
using UnityEngine;

public class LevelUpManager : MonoBehaviour {
    private LevelUpZone _lZone;
    /// <summary>
    /// Looks up the LevelUpZone on the same GameObject on first access and caches it, so the
    /// component must sit beside this one.
    /// </summary>
    public LevelUpZone lZone {
        get {
            if (_lZone == null) {
                _lZone = this.GetComponent<LevelUpZone>();
            }
            return _lZone;
        }
    }

    int levelCount = 3;

    bool levelUpPrefabInstantiated = false;

    /// <summary>
    /// Cached from the user stats in OnLevelUp and read by every later step, so OnLevelUp must run
    /// before any claim handler.
    /// </summary>
    int currentLevel;
    public GameObject LevelUp;
    // Use this for initialization
    void Start() {

    }

    /// <summary>
    /// Moves the fill bar down by the animation amount whenever this object is disabled, which
    /// AllPrizeReceived and OnTitleUpClaim both do.
    /// </summary>
    private void OnDisable() {
        var bar = lZone.FillBar;
        bar.localPosition -= new Vector3(0, lZone.fillBarData.increseAnimAmount);
    }

    private void OnEnable() {

    }

    public void ActionAfterBagOpenPopup() {
        OnLevelUp();
    }

    /// <summary>
    /// The canvas depth is 4 when the result screen's middle layer or the home screen is showing,
    /// and -2.2 otherwise.
    /// </summary>
    public void OnLevelUp(bool fromGameLaunch = false) {
        if (UIManager.Instance.gameUIManager.gameEndManager.mZone.resultScreen.middleLayer.activeInHierarchy || UIManager.Instance.homeScreenDisplayManager.gameObject.activeSelf) {
            UIManager.Instance.MakeUICanvasOverlayMode(false, 4f);
        } else {
            UIManager.Instance.MakeUICanvasOverlayMode(false, -2.2f);
        }
        this.gameObject.SetActive(true);
        currentLevel = DashboardManager.Instance.dashboardInfo.UserProfileData.UserStats.Level;

        GameAudioManager.Instance.playLevelUpSound();
        // At launch the saved marker picks the resume point: with no "BAG" the bag is shown again,
        // with "BAG" but no "ARENA" the arena check reruns, and with both but no "TITLE" only the
        // title check runs.
        if (fromGameLaunch) {
            var lcuData = PlayerPrefs.GetString("LCU");
            if (!lcuData.Contains("BAG"))
                showBagPrize();
            else {
                if (!lcuData.Contains("ARENA"))
                    checkForArenaUnlock(currentLevel);
                else {
                    if (!lcuData.Contains("TITLE"))
                        checkTitleUp();
                }
            }
        } else {
            //saving currentLevel before any reward claims
            PlayerPrefs.SetString("LCU", currentLevel.ToString());
            showBagPrize();
        }
    }


    GameObject bagVFX,titleVFX,arenaVFX;
#pragma warning disable 0414
    /// <summary>
    /// Read only by checkTitleUp; when it is still false there, the title popup is skipped and the
    /// sequence ends.
    /// </summary>
    private bool titleUp = false;
    public void OnTitleUp() {
        titleUp = true;

    }

    public void TitleUpReset() {
        titleUp = false;
    }

    GameObject LevelUpVfx, bag;
    void showBagPrize() {
        // Total matches played is wins plus losses, passed to the bag panel as its last argument.
        int matchesPlayed = DashboardManager.Instance.dashboardInfo.UserProfileData.UserGameData.Wins + DashboardManager.Instance.dashboardInfo.UserProfileData.UserGameData.Losses;
        UIManager.Instance.gameUIManager.mZone.topBar.mObj.SetActive(false);
        // Camera depth 4.7 puts the effect camera above the 4.3 used by the arena and title
        // popups.
        UIManager.Instance.uiStashBallManager.mZone.cameraCanvasEffect.GetComponent<Camera>().depth = 4.7f;
        bag = Instantiate(UIManager.Instance.uiStashBallManager.mZone.BagRewardForLevelUpPrefab);
        LevelUpVfx = Instantiate(UIManager.Instance.uiStashBallManager.mZone.levelUpVfx);
        LevelUp = Instantiate(UIManager.Instance.uiStashBallManager.mZone.levelUpPrefab);
        LevelUp.transform.SetParent(UIManager.Instance.uiStashBallManager.mZone.popUpParent.transform, false);
        bag.transform.SetParent(UIManager.Instance.uiStashBallManager.mZone.popupView.transform, false);
        // Invoked by method name, so renaming makeActiveSomeObj breaks this call without a compile
        // error; the bag and panel become active 0.1 seconds later.
        Invoke("makeActiveSomeObj", .1f);
        enableBlurEffect();
        int index = LevelUp.GetComponent<LevelPanelPrefabManager>().showBagValues(currentLevel, null, BagType.L, 0, matchesPlayed);

    }

    /// <summary>
    /// Target of the delayed Invoke in showBagPrize, which reveals the bag and level panel created
    /// there.
    /// </summary>
    void makeActiveSomeObj() {
        bag.SetActive(true);
        LevelUp.SetActive(true);
    }

    /// <summary>
    /// Shows an achievement bag instead of a level bag; the glow of the new VFX is tinted with the
    /// colour index that showBagValues returns.
    /// </summary>
    public void showBagPrize_Achievement(int index, int starIndex) {
        var bagView = Instantiate(lZone.BagRewardForAchievementPrefab);
        bagView.transform.SetParent(lZone.UIStashPopCanvas.transform, false);

        bagVFX = Instantiate(lZone.levelUpBagVfx);

        enableBlurEffect();

        int colorIndex = bagView.GetComponent<LevelPanelPrefabManager>().showBagValues(index, bagVFX, BagType.A, starIndex);

        bagVFX.GetComponent<LevelUpBagVFX_Zone>().changeGlowColor(colorIndex);
    }

    GameObject tittleHolder, tittleUp, tittleUpPrefab;

    /// <summary>
    /// Opens the title popup, with its holder and VFX kept in fields so OnTitleUpClaim can destroy
    /// them.
    /// </summary>
    void showTitleUp() {
        UIManager.Instance.gameUIManager.mZone.topBar.mObj.SetActive(false);
        AudioClip tempAudioClip = (Resources.Load(GameConstants.POPUP_APPEAR_SOUND) as AudioClip);
        GameAudioManager.Instance.playInGameVfxSound(tempAudioClip, 1f);
        UIManager.Instance.uiStashBallManager.mZone.cameraCanvasEffect.GetComponent<Camera>().depth = 4.3f;
        tittleHolder = Instantiate(UIManager.Instance.uiStashBallManager.mZone.TittleHolder) as GameObject;
        tittleHolder.transform.SetParent(UIManager.Instance.uiStashBallManager.mZone.popUpParent.transform, false);
        tittleUp = Instantiate(UIManager.Instance.uiStashBallManager.mZone.tittleUpVfx) as GameObject;
        var titleView = Instantiate(lZone.TitleUpPrefab);
        UIManager.Instance.MakeUICanvasOverlayMode(false, 2.2f);
        titleView.transform.SetParent(lZone.UIStashPopCanvas.transform, false);
        titleView.GetComponent<LevelPanelPrefabManager>().showTitleValues(currentLevel);
        enableBlurEffect();

    }

    /// <summary>
    /// Called through Invoke from UnlockArena. The holder and VFX stay inactive until the popup is
    /// filled, and the unlocked-arena count in the user stats is raised by one here.
    /// </summary>
    void UnlockArenaAfterWaiting() {
        UIManager.Instance.gameUIManager.mZone.topBar.mObj.SetActive(false);
        AudioClip tempAudioClip = (Resources.Load(GameConstants.POPUP_APPEAR_SOUND) as AudioClip);
        GameAudioManager.Instance.playInGameVfxSound(tempAudioClip, 1f);
        UIManager.Instance.uiStashBallManager.mZone.cameraCanvasEffect.GetComponent<Camera>().depth = 4.3f;
        arenaHolder = Instantiate(UIManager.Instance.uiStashBallManager.mZone.ArenaUnlockedHolder) as GameObject;
        arenaHolder.SetActive(false);
        arenaHolder.transform.SetParent(UIManager.Instance.uiStashBallManager.mZone.popUpParent.transform, false);
        ArenaUpVfx = Instantiate(UIManager.Instance.uiStashBallManager.mZone.arenaUnlockVfx) as GameObject;
        ArenaUpVfx.SetActive(false);

        GoogleAnalyticsManager.Instance.LogScreen("Court Unlocked Popup");
       
        GameObject arenaUnlockPopup = Instantiate(lZone.ArenaUnlockPrefab);
        UIManager.Instance.MakeUICanvasOverlayMode(false, 2.2f);
        arenaUnlockPopup.transform.SetParent(lZone.UIStashPopCanvas.transform, false);

        enableBlurEffect();

        DashboardManager.Instance.dashboardInfo.UserProfileData.UserStats.ArenaUnlocked += 1;
        PlayerPrefs.SetInt(PrefsConsts.NEW_ARENA_UNLOCKED, 1);
        arenaUnlockPopup.GetComponent<LevelPanelPrefabManager>().showArenaValues(currentLevel, arenaIndex);
        arenaHolder.SetActive(true);
        ArenaUpVfx.SetActive(true);
    }

    int arenaIndex;

    /// <summary>
    /// The stash is told about the court straight away, and the popup follows after waitTimer
    /// seconds.
    /// </summary>
    public void UnlockArena(int m_arenaIndex, float waitTimer = 0f) {
        arenaIndex = m_arenaIndex;
        EnvironmentManager.Instance.mZone.stashItemManager.onArenaUnlocking(arenaIndex); //activate court at index in Stash
        Invoke("UnlockArenaAfterWaiting", waitTimer);

    }

    /// <summary>
    /// The bag uses currentLevel - 1 as its index, so level 5 creates a save string for index 4.
    /// The "_BAG" marker is written before the arena check, so a restart does not award the bag
    /// twice.
    /// </summary>
    public string OnBagReceived(bool saveBag) {
        string receivedBag = BagManager.Instance.createBagSaveString(BagType.L, currentLevel - 1, 0);//default to zero
        PlayerPrefs.SetString("LCU", PlayerPrefs.GetString("LCU") + "_BAG");
        // Goes on to the arena or title step at once, before the bag is saved to the stash or the
        // backend.
        checkForArenaUnlock(currentLevel);
        if (saveBag) {
            BagManager.Instance.saveBagInStash(receivedBag, true);
        } else {
            BagManager.Instance.saveBagInBackend(receivedBag);
        }
        DestroyBagVFX();
        return receivedBag;
    }
    GameObject arenaUp, ArenaUpVfx, arenaHolder;

    /// <summary>
    /// Clears every object made by either bag path; each check lets this run when only one path was
    /// used.
    /// </summary>
    public void DestroyBagVFX() {
        if (bagVFX) {
            Destroy(bagVFX);
        }
        if (LevelUpVfx != null)
            Destroy(LevelUpVfx);
        if (LevelUp != null)
            Destroy(LevelUp);
        if (bag != null) {
            Destroy(bag);
        }
    }

    /// <summary>
    /// Claim handler for the arena popup. It notifies achievement listeners, removes the popup
    /// objects, records "_ARENA" and then continues to the title check.
    /// </summary>
    public void OnArenaClaim() {
        UIManager.Instance.MakeUICanvasOverlayMode(true);
        AllListeners.Instance.achievementController.ForEach(x => { x.handleEconomicalAchievements(InGameAchievements.UnlockCourts); });
        if (arenaVFX) {
            Destroy(arenaVFX);
        }
        if (ArenaUpVfx) {
            Destroy(ArenaUpVfx);
        }
        if (arenaUp) {
            Destroy(arenaUp);
        }
        if (arenaHolder) {
            Destroy(arenaHolder);
        }

        if (GameManager.Instance.tutorialType == TutorialType.FTUE_TUT)
            UIManager.Instance.gameUIManager.tutorialManager.switchToStash();

        PlayerPrefs.SetString("LCU", PlayerPrefs.GetString("LCU") + "_ARENA");
        int matches_Played = DashboardManager.Instance.dashboardInfo.TOTAL_MATCHES();
        // Only when exactly one arena has been unlocked and two matches have been played, which is
        // the tutorial's first court unlock; the coach messages then lead the player to arena
        // selection.
        if (DashboardManager.Instance.dashboardInfo.UserProfileData.UserStats.ArenaUnlocked == 1 && matches_Played == 2) {
            PlayerPrefs.SetInt(PrefsConsts.FTUE_TUT_GAME_2_STARTED, 1);
            UIManager.Instance.coachMsgsManager.mZone.blurUI.ArenaSelection.GetComponent<ArenaPrefabManager>().myIndex = -1;
            UIManager.Instance.coachMsgsManager.mZone.blurUI.ArenaSelection.GetComponent<ArenaPrefabManager>().showValues(1);
            UIManager.Instance.coachMsgsManager.SetActive(true);
            UIManager.Instance.coachMsgsManager.afterArenaClaimClicked();
        }
        checkTitleUp();
    }

    /// <summary>
    /// AllPrizeReceived first writes the level plus "_COMPLETE", so appending here gives, for
    /// example, "5_COMPLETE_TITLE".
    /// </summary>
    public void OnTitleUpClaim() {
        UIManager.Instance.MakeUICanvasOverlayMode(true);
        AllPrizeReceived();
        this.gameObject.SetActive(false);
        PlayerPrefs.SetString("LCU", PlayerPrefs.GetString("LCU") + "_TITLE");
        if (titleVFX) {
            Destroy(titleVFX);
        }
        if (tittleHolder) {
            Destroy(tittleHolder);
        }
        if (tittleUp) {
            Destroy(tittleUp);
        }
    }

    /// <summary>
    /// Plays the Exit animation and waits 1.05 seconds before hiding the panel. It then removes the
    /// spawned "Clone" children; Destroy is deferred to the end of the frame, so the child indices
    /// stay valid during the loop.
    /// </summary>
    IEnumerator DisableLevelUpgradePanel() {
        GetComponent<Animator>().SetTrigger("Exit");
        yield return new WaitForSeconds(1.05f);
        lZone.LevelUpParent.SetActive(false);
        int count = lZone.ScrollParent.transform.childCount;
        for (int i = 0; i < count; i++) {
            if (lZone.ScrollParent.transform.GetChild(i).name.Contains("Clone"))
                Destroy(lZone.ScrollParent.transform.GetChild(i).gameObject);
        }
        EnvironmentManager.Instance.mZone.stash3D.enableBagClaimPopUp();
    }



    /// <summary>
    /// Runs the arena check, then returns the height of the scroll parent's first child, which must
    /// exist.
    /// </summary>
    private void handleCurrentLevel(out float expandedSpace, int currentLevel) {
        checkForArenaUnlock(currentLevel);
        expandedSpace = lZone.ScrollParent.transform.GetChild(0).GetComponent<RectTransform>().rect.height;
    }


    public int levelIndex;
    /// <summary>
    /// Scans arenas in order and unlocks the first one whose level requirement is met and whose
    /// index is above the unlocked count. With ArenaUnlocked = 1 and currentLevel = 5, index 1
    /// fails 1 &lt; 1, and index 2 with LevelsToUnlock 5 is unlocked. At most one arena is unlocked
    /// per call, and when none qualifies the title check runs.
    /// </summary>
    private void checkForArenaUnlock(int currentLevel) {
        var arenaUnlocked = DashboardManager.Instance.dashboardInfo.UserProfileData.UserStats.ArenaUnlocked;
        var arenaToBeUnlocked = -1;
        int ArenaCount = UIManager.Instance.getArenaData<int>(arenaDataRetType.arenaCount, -1);
        for (int i = 0; i < ArenaCount; i++) {
            var toUnlock = UIManager.Instance.getArenaData<ArenaSelection>(arenaDataRetType.dataInfoContainer, i).LevelsToUnlock;

            if (currentLevel >= toUnlock && arenaUnlocked < i) {
                arenaToBeUnlocked = i;
                UnlockArena(arenaToBeUnlocked, 0.75f);
                return;
            }
        }
        checkTitleUp();
    }

    /// <summary>
    /// The M2G and three-PC popup checks run whether or not a title popup is shown.
    /// </summary>
    private void checkTitleUp() {
        //managing 3PC and M2G in this as other conditions will wait for Stash to be unlocked first!
        if (titleUp)
            showTitleUp();
        else
            AllPrizeReceived();
        UIManager.Instance.gameUIManager.gameEndManager.checkAndShowM2GPopup();
        UIManager.Instance.gameUIManager.gameEndManager.checkAndShowThreePCPopup();
    }

    /// <summary>
    /// Final step of the chain. It hides this panel, restores the overlay canvas and the
    /// result-screen buttons, and replaces the marker with the level plus "_COMPLETE".
    /// </summary>
    public void AllPrizeReceived() {
        this.gameObject.SetActive(false);
        UIManager.Instance.MakeUICanvasOverlayMode(true);
        UIManager.Instance.gameUIManager.gameEndManager.showButtons();
        var matchesPlayed = DashboardManager.Instance.dashboardInfo.TOTAL_MATCHES();
        // After the first match the result screen is simply left. After the second, the game UI
        // switches to arena selection and the new home panel, and the tutorial metric for
        // confirming the arena unlock is sent.
        if (matchesPlayed == 1) {
            UIManager.Instance.gameUIManager.gameEndManager.exitResultScreen();
        }
        else if (matchesPlayed == 2) {
            UIManager.Instance.gameUIManager.mZone.setGameUI(false, true, UIManager.Instance.gameUIManager.mZone.bZone.gameObject.activeSelf);
            UIManager.Instance.onSelectArena();
            UIManager.Instance.gameUIManager.gameEndManager.disableResultScreen();
            UIManager.Instance.gameUIManager.mZone.bZone.SetActive(true);

            UIManager.Instance.coachMsgsManager.sendFTURE_Metrics(GameConstants.FTUE_TAP_ON_OK_ARENA_UNLOCK, true);
            UIManager.Instance.enableNewHomeScreenPanel(true);
            UIManager.Instance.gameUIManager.mZone.infoPanel.Home.SetActive(true);
        }
        PlayerPrefs.SetString("LCU", currentLevel + "_COMPLETE");

    }

    /// <summary>
    /// Turns on the blur canvas and hides the cred-boost VFX and bottom-bar particles, each only if
    /// it is set, so they do not show over the popup.
    /// </summary>
    public void enableBlurEffect() {
        UIManager.Instance.uiStashBallManager.mZone.canvasEffect.SetActive(true);
        if (UIManager.Instance.gameUIManager.credboostManager.mZone.credBoostVfx != null) {
            UIManager.Instance.gameUIManager.credboostManager.mZone.credBoostVfx.SetActive(false);
        }
        var tempBottomZone = UIManager.Instance.gameUIManager.mZone.bZone;
        if (tempBottomZone.particleObj != null) {
            tempBottomZone.particleObj.SetActive(false);
        }

    }
}
