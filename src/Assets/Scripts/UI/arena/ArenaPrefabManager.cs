/*
 * Drives one arena card on the arena selection screen. showValues fills the card from the arena
 * data, the player's court record and their level, and decides whether the card is locked.
 * OnArenaSelected handles a tap. It pays out a pending win reward, or sends early-game metrics,
 * notifies listeners and then either sends the player home to get more currency or starts the
 * rival search and loads the arena. showValues sets arenaSelection and isEligibleForReward, which
 * the tap handler reads, so showValues must run first. Panels and texts come from the
 * ArenaPrefabZone on the same object.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using com.quavovel.util;
using com.quavovel.bball.manager;
using com.quavovel.bball.play.manager;
using com.quavovel.bball.util;
using com.quavovel.bball.api;
using com.quavovel.bball.data;
using com.quavovel.bball.VFX;


//New arena selection UI.
[RequireComponent(typeof(ArenaPrefabZone))]
public class ArenaPrefabManager : BMonoBehaviour
{
    /// <summary>
    /// Cache behind the mZone property; it stays null until the first access.
    /// </summary>
    private ArenaPrefabZone _mzone;
    /// <summary>
    /// -1 means the card has no index yet. Once it is zero or more, getMyIndex keeps it, so later
    /// showValues arguments are ignored.
    /// </summary>
    public int myIndex = -1;

    /// <summary>
    /// Set by showValues and read by every later handler. OnArenaSelected dereferences it on its
    /// non-reward path.
    /// </summary>
    ArenaSelection arenaSelection;
    /// <summary>
    /// Written only by setRewardEligibility, during showSuccessfulPanel.
    /// </summary>
    bool isEligibleForReward = false;
    
    public ArenaPrefabZone mZone
    {
        get
        {
            // RequireComponent keeps an ArenaPrefabZone on this object, so the lookup runs once
            // and then the cached reference is reused.
            if (_mzone == null) {
                _mzone = GetComponent<ArenaPrefabZone>();
            }
            return _mzone;
        }
    }

    public void showValues(int index = -1)
    {
        myIndex = getMyIndex(index);

        arenaSelection = Singleton<UIManager>.Instance.getArenaData<ArenaSelection>(arenaDataRetType.dataInfoContainer, myIndex);

        // The success panel is filled first because lockedArena then hides the success screen that
        // showSuccessfulPanel switched on.
        showSuccessfulPanel(arenaSelection, myIndex);
        showCommonPanel(arenaSelection);
        // Arena index 1 unlocks after two completed matches, whatever the player's level. For
        // example, 1 win plus 1 loss gives 2. Any other arena is compared with the level:
        // LevelsToUnlock 5 against level 3 locks it.
        int matches = Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.UserGameData.Wins + Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.UserGameData.Losses;
        if (matches >= 2 && getMyIndex(myIndex) == 1)
            UnlockArena();
        else if (arenaSelection.LevelsToUnlock > Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.UserStats.Level)
            lockedArena(arenaSelection);
        else
            UnlockArena();
    }

    public void OnArenaSelected()
    {
        // Cleared on every tap, even when the method returns early below.
        PlayerPrefs.SetInt(PrefsConsts.FTUE_TUT_GAME_2_STARTED, 0);
        if (Singleton<UIManager>.Instance.gameUIManager.gameEndManager.gameObject.activeSelf) //True only when arena selecton screen (Game 2 or more) opened from Game END screen
        {
            return;
        }

        int matches = Singleton<DashboardManager>.Instance.dashboardInfo.TOTAL_MATCHES();

        // A tap on an eligible card only claims the reward. Listeners, the cost check and match
        // start are skipped until the card is tapped again.
        if (isEligibleForReward)
        {
            showWinRewardAnimation();
            return;
        }
        else
        {
            // Only the first two matches send anything here. On the second, arena 0 and arena 1
            // each report their own tap metric.
            if (matches == 1)
            {
                //First GAME arena selection(using backend call) event completed. ASK OR STREET
                PlayerPrefs.SetInt(PrefsConsts.FTUE_TUT_GAME_1_STARTED, 0);
            }
            else if (matches == 2)
            {
                //Second GAME arena selction (using backend calls) event completed. STREET OR TRYING
                if (myIndex == 0)
                {
                    Singleton<UIManager>.Instance.coachMsgsManager.
                        sendFTURE_Metrics(GameConstants.FTUE_TAP_ON_PLAY_STREET_COURT_2, true);
                }
                else if (myIndex == 1)
                {
                    Singleton<UIManager>.Instance.coachMsgsManager.
                        sendFTURE_Metrics(GameConstants.FTUE_TAP_ON_PLAY_TRYOUT_2, true);
                }
            }
        }

        
        // The bet is compared with the soft currency balance. A balance equal to the cost is
        // enough.
        int myCoin = Singleton<DashboardManager>.Instance.
                        dashboardInfo.UserProfileData.UserStats.SoftCurrency;
        int bet = arenaSelection.coinCost.count;
        // Listeners are told before the cost check, so they hear of the selection even when the
        // player cannot pay. Null entries are skipped.
        for (int i = 0; i < Singleton<AllListeners>.Instance.arenaChangeListener.Count; i++) {
            if (Singleton<AllListeners>.Instance.arenaChangeListener[i] != null) {
                Singleton<AllListeners>.Instance.arenaChangeListener[i].onArenaSelected(myIndex);
            }
        }

        if (myCoin < bet) {
            // Swaps the first child button's special clip to the insufficient-currency sound; the
            // success branch clears it again.
            transform.GetChild(0).GetComponent<BButton>().splAudioClip = Resources.Load(GameConstants.INSUFFICIENT_CURRENCY_SOUND) as AudioClip;
            showFailurePanel(arenaSelection);
        } else {
            transform.GetChild(0).GetComponent<BButton>().splAudioClip = null;
            // Playing with friends keeps the background music and plays no search sound.
            if (BManager<ChallengeManager>.Instance.aroundTheWorldRuleManager.mode != AroundTheWorldMode.PLAY_WITH_FRNDS)
            {
                Singleton<GameAudioManager>.Instance.stopBackgroundMusic();
                // Invoke looks the method up by its string name, so renaming playFTRSearchSound
                // stops the delayed sound without a compile error.
                Invoke("playFTRSearchSound", 0.5f);
            }
            
            HandleUIAfterArenaSelected();
        }

        // Runs on both the affordable and unaffordable branches.
        Singleton<UIManager>.Instance.gameUIManager.hudManager.clearScoreText();

    }

    private void playFTRSearchSound()
    {
        Singleton<GameAudioManager>.Instance.playFindRivalSFX(Resources.Load(GameConstants.FTRSEARCHING_Sound) as AudioClip);
    }

    /// <summary>
    /// Dismisses the failure screen, shows the success screen again and re-enables every arena
    /// panel through ArenaManager.
    /// </summary>
    public void NotNowClicked()
    {
        mZone.failurePanel.FailureScreen.SetActive(false);
        mZone.successfulPanel.SuccessfulScreen.SetActive(true);
        Singleton<ArenaManager>.Instance.enableAllPanel();


    }

    /// <summary>
    /// Turns the arena list's scroll and controller back on, opens the currency panel from the top
    /// bar and disables the arena panels.
    /// </summary>
    public void OnGetMoreCred()
    {
        Singleton<ArenaManager>.Instance.mZone.scrollRect.GetComponent<BScrollRect>().enabled = true;
        Singleton<ArenaManager>.Instance.mZone.arenaSelection.ControllerScript.SetActive(true);
        Singleton<UIManager>.Instance.gameUIManager.OnCredClick_TopPanel(true);
        Singleton<ArenaManager>.Instance.disableAllPanel();
    }

    int getMyIndex(int index)
    {
        // For example, with myIndex 3 and index 5 the result is 3. With myIndex -1 it returns 5.
        return  myIndex >= 0 ? myIndex : index;
    }

    void showCommonPanel(ArenaSelection arenaSelection)
    {
        mZone.commonPanel.Title.text = arenaSelection.title;
    }

    /// <summary>
    /// Fills the bet, prize, best score, record and progress. When no court entry matches
    /// arenaIndex, it uses a fresh CourtData whose stats keep their defaults.
    /// </summary>
    void showSuccessfulPanel(ArenaSelection arenaSelection, int arenaIndex)
    {
        showSuccessfulScreen(true);   // failure/successful panel
        // The "#,#" format turns 1500 into "1,500" and turns 0 into an empty string.
        mZone.successfulPanel.Bet_Amount.text = arenaSelection.coinCost.count.ToString("#,#", System.Globalization.CultureInfo.InvariantCulture);
        mZone.successfulPanel.Win_Amount.text = arenaSelection.winningPrizeInfo.count.ToString("#,#", System.Globalization.CultureInfo.InvariantCulture);

        List<userCourtData.CourtData> courtData_ = Singleton<DashboardManager>.Instance.dashboardInfo.UserCourtData.CourtsData;
        userCourtData.CourtData courtData = new userCourtData.CourtData();
        courtData.ArenaID = arenaIndex;

        if (courtData_ != null && courtData_.Count > 0)
        {
            for (int i = 0; i < courtData_.Count; i++)
            {
                if (courtData_[i].ArenaID == arenaIndex)
                {
                    courtData = courtData_[i];
                    break;
                }
            }
        }

        mZone.successfulPanel.Best_Score.text = string.Empty + courtData.BestScore;
        mZone.successfulPanel.WinLoss_Fraction.text = string.Empty + courtData.CumulavtiveWins + "-" + courtData.TotalLosses;
        // The displayed wins are capped at the requirement: 7 wins with 5 needed shows "5/5".
        int myWins = courtData.TotalWins <= arenaSelection.winsForReward ? courtData.TotalWins : arenaSelection.winsForReward;
        mZone.successfulPanel.Progress_Fraction.text = string.Empty + myWins + "/" + arenaSelection.winsForReward;
        // Float division, so 3 wins of 5 gives 0.6 and not integer 0. The uncapped TotalWins is
        // used, so 7 of 5 gives 1.4.
        float amount = (float)courtData.TotalWins / (float)arenaSelection.winsForReward;
        mZone.successfulPanel.progressBar.fillAmount = amount;

        // The flag must be set before showWinRewardInfo, which reads it to start or stop the icon
        // tween.
        setRewardEligibility(courtData.TotalWins, arenaSelection.winsForReward);
        showWinRewardInfo();
    }

    /// <summary>
    /// Eligible when wins reach the requirement: 5 of 5 is eligible, 4 of 5 is not.
    /// </summary>
    void setRewardEligibility(int actualWins, int winsRequired)
    {
        if (actualWins >= winsRequired)
            isEligibleForReward = true;
        else
            isEligibleForReward = false;
    }

    void showWinRewardInfo()
    {
        // Shows either the diamond icon (hard currency) or the cred icon (soft) with the reward
        // count. The shown icon pulses while the reward is claimable. Other currency types leave
        // both icons as they were.
        if (arenaSelection.arenaWinsReward.type == CurrencyType.HARD)
        {
            mZone.successfulPanel.rewardCred.SetActive(false);
            mZone.successfulPanel.rewardCredText.SetActive(false);

            mZone.successfulPanel.rewardDiamond.SetActive(true);
            mZone.successfulPanel.rewardDiamondText.SetActive(true);
            mZone.successfulPanel.rewardDiamondText.text = string.Empty+ arenaSelection.arenaWinsReward.count;

            if(isEligibleForReward)
                mZone.successfulPanel.rewardDiamond.GetComponent<TweenScale>().enabled = true;
            else
                mZone.successfulPanel.rewardDiamond.GetComponent<TweenScale>().enabled = false;
        }
        else if (arenaSelection.arenaWinsReward.type == CurrencyType.SOFT)
        {
            mZone.successfulPanel.rewardCred.SetActive(true);
            mZone.successfulPanel.rewardCredText.SetActive(true);

            mZone.successfulPanel.rewardDiamond.SetActive(false);
            mZone.successfulPanel.rewardDiamondText.SetActive(false);
            mZone.successfulPanel.rewardCredText.text = string.Empty + arenaSelection.arenaWinsReward.count;

            if(isEligibleForReward)
                mZone.successfulPanel.rewardCred.GetComponent<TweenScale>().enabled = true;
            else
                mZone.successfulPanel.rewardCred.GetComponent<TweenScale>().enabled = false;
        }
    }

    /// <summary>
    /// Grants arenaWinsReward in its own currency type. Any other type grants nothing.
    /// </summary>
    void addCurrency()
    {
        if (arenaSelection.arenaWinsReward.type == CurrencyType.HARD)
        {
            Singleton<CurrencyManager>.Instance.addCurrency(CurrencySourceType.ARENA_SELECTION_REWARD,
                CurrencyType.HARD, arenaSelection.arenaWinsReward.count, true, 50);
        }
        else if (arenaSelection.arenaWinsReward.type == CurrencyType.SOFT)
        {
            Singleton<CurrencyManager>.Instance.addCurrency(CurrencySourceType.ARENA_SELECTION_REWARD,
                CurrencyType.SOFT, arenaSelection.arenaWinsReward.count, true, 50);
        }
    }

    void showWinRewardAnimation()
    {
        // The effect starts at the diamond reward icon for either currency type. The currency is
        // added in firstHitCallBack when the effect first hits, not when it starts.
        GameObject effectManagerIns = (GameObject)Instantiate(mZone.effctPrefab);
        EffectManager effect = effectManagerIns.GetComponentInChildren<EffectManager>();
        effect.transform.position = mZone.successfulPanel.rewardDiamond.transform.position;
        // The top panel's diamond position is converted to screen space and back to world space
        // with the main camera to get the target.
        effect.target.position = Camera.main.ScreenToWorldPoint(Camera.main.WorldToScreenPoint(Singleton<UIManager>.
            Instance.gameUIManager.mZone.topPanel.DiamondImage.transform.position));
        effect.firstHitCallBack = delegate ()
        {
            addCurrency();
        };
        effect.playEffect();

        // The same court lookup as showSuccessfulPanel. If no entry matches, a new CourtData for
        // myIndex is used.
        List<userCourtData.CourtData> courtData_ = Singleton<DashboardManager>.Instance.dashboardInfo.UserCourtData.CourtsData;
        userCourtData.CourtData courtData = new userCourtData.CourtData();
        courtData.ArenaID = myIndex;
        if (courtData_ != null && courtData_.Count > 0)
        {
            for (int i = 0; i < courtData_.Count; i++)
            {
                if (courtData_[i].ArenaID == myIndex)
                {
                    courtData = courtData_[i];
                    break;
                }
            }
        }

        //After winning reward, reset number of games won.
        int wins = arenaSelection.winsForReward;
        // Extra wins carry over: 7 wins with 5 required leaves 2.
        courtData.TotalWins -= wins;

        // The callback ignores the sync result, and the panel is redrawn regardless.
        Singleton<DashboardManager>.Instance.SyncArenaData(courtData, delegate (string strData_)
        {
        });

        // The redraw recomputes progress, eligibility and the icon tween.
        showSuccessfulPanel(arenaSelection, myIndex);
    }

    /// <summary>
    /// Despite its name, it shows no failure panel. It resets the challenge mode to NORMAL, returns
    /// to the home screen, shows the top bar and opens the cred boost screen.
    /// </summary>
    void showFailurePanel(ArenaSelection arenaSelection) {


        BManager<ChallengeManager>.Instance.aroundTheWorldRuleManager.mode = AroundTheWorldMode.NORMAL;
        Singleton<UIManager>.Instance.gameUIManager.switchToHome(true);
        Singleton<UIManager>.Instance.gameUIManager.mZone.topBar.mObj.SetActive(true);
        Singleton<UIManager>.Instance.gameUIManager.credboostManager.OnCredBoostClick();
    }

    /// <summary>
    /// Exactly one of the success and failure screens is active afterwards.
    /// </summary>
    void showSuccessfulScreen(bool status)
    {
        mZone.successfulPanel.SuccessfulScreen.SetActive(status);
        mZone.failurePanel.FailureScreen.SetActive(!status);
    }

    /// <summary>
    /// Subtracts the arena's coin cost in the currency type the cost names.
    /// </summary>
    void DeductCurrency() {
        Singleton<CurrencyManager>.Instance.subtractCurrency(arenaSelection.coinCost.type,
            arenaSelection.coinCost.count);
    }


    /// <summary>
    /// Hides the success screen and disables its button so a locked card cannot be tapped. It shows
    /// the bet and prize on the failure panel and a level requirement on the lock panel.
    /// </summary>
    void lockedArena(ArenaSelection myArenaSelection)
    {
        mZone.successfulPanel.SuccessfulScreen.SetActive(false);
        mZone.successfulPanel.Description.SetActive(false);
        mZone.successfulPanel.SuccessfulScreen.GetComponent<BButton>().enabled = false;

        mZone.failurePanel.Bet_Amount.text = arenaSelection.coinCost.count.ToString("#,#", System.Globalization.CultureInfo.InvariantCulture);
        mZone.failurePanel.Win_Amount.text = arenaSelection.winningPrizeInfo.count.ToString("#,#", System.Globalization.CultureInfo.InvariantCulture);

        mZone.lockPanel.SetActive(true);
        mZone.lockDescription.SetActive(true);
        mZone.lockDescription.text = "UNLOCKS AT LVL " + myArenaSelection.LevelsToUnlock;

        // Arena 1 shows a game-3 message instead, matching the two-match unlock in showValues.
        if (getMyIndex(myIndex) == 1)
            mZone.lockDescription.text = "UNLOCKS AT GAME 3 ";
    }

    /// <summary>
    /// Does not switch the success screen back on. It relies on showSuccessfulPanel having done so
    /// earlier in showValues.
    /// </summary>
    void UnlockArena()
    {
        mZone.successfulPanel.Description.SetActive(true);
        mZone.successfulPanel.SuccessfulScreen.GetComponent<BButton>().enabled = true;

        mZone.lockPanel.SetActive(false);
        mZone.lockDescription.SetActive(false);
        mZone.lockDescription.text = string.Empty;

        mZone.inactiveBG.SetActive(false);
    }

    void HandleUIAfterArenaSelected()
    {
        // Recorded before either branch, so the chosen arena counts as last played even when the
        // match is a friend challenge.
        Singleton<DashboardManager>.Instance.
            dashboardInfo.UserProfileData.UserStats.LastPlayedArena = myIndex;
        if (BManager<ChallengeManager>.Instance.aroundTheWorldRuleManager.mode == AroundTheWorldMode.PLAY_WITH_FRNDS) {
            // Friend mode sends a challenge to the stored friend ID, swaps the arena screen for
            // the friend UI and hides the current environment if one is loaded.
            Singleton<FBFriendManager>.Instance.ChallegeOnlineFriend(Singleton<UIManager>.Instance.arenaManager.mZone.friendFBID);
            Singleton<UIManager>.Instance.gameUIManager.mZone.infoPanel.playPanel.play.SetActive(false);
        
            Singleton<UIManager>.Instance.fbPWFUImanager.gameObject.SetActive(true);
            Singleton<UIManager>.Instance.arenaManager.SetActive(false);
            Singleton<UIManager>.Instance.gameUIManager.mZone.infoPanel.Home.SetActive(true);
            Singleton<UIManager>.Instance.gameUIManager.mZone.infoPanel.newPlayPanel.SetActive(true);
            if (Singleton<EnvironmentManager>.Instance.currentEnvObj != null) {
                Singleton<EnvironmentManager>.Instance.currentEnvObj.SetActive(false);
            }

        }
        else {
            
            Singleton<UIManager>.Instance.gameUIManager.showUserInfo(true);
            BManager<GameManager>.Instance.onArenaSelection();
            Singleton<EnvironmentManager>.Instance.mZone.stash3D.sZone.stashAnimator.SetTrigger(HashId.hideTrigger);


            //This is for transition animation of FTRS
            Singleton<UIManager>.Instance.gameUIManager.findRivalManager.mzone.resetZoneState();
            // The rival search screen is reset, then given the arena's entry fee to display.
            Singleton<UIManager>.Instance.gameUIManager.findRivalManager.mzone.matchFees = arenaSelection.coinCost.count;
            //FTRS code
            Singleton<UIManager>.Instance.gameUIManager.mZone.infoPanel.playPanel.play.SetActive(true);
            Singleton<UIManager>.Instance.gameUIManager.mZone.infoPanel.playPanel.FindTheRival.SetActive(true);
            Singleton<UIManager>.Instance.coachMsgsManager.sendMatchMakingMetrics();
            // The coroutine runs on this component, so it stops if this object is deactivated or
            // destroyed.
            StartCoroutine(BManager<ChallengeManager>.Instance.uiAvatarRuleManager.setAvatarFindRival(false));
            Singleton<UIManager>.Instance.gameUIManager.mZone.setGameUI(false, false, false);

            Singleton<UIManager>.Instance.gameUIManager.hudManager.showUniversityRelatedStaff();
            // Loads the environment that belongs to the chosen arena index.
            Singleton<EnvironmentManager>.Instance.loadEnvironment(myIndex);

            int matches = Singleton<DashboardManager>.Instance.dashboardInfo.TOTAL_MATCHES();
            // The screen view is logged only from the fifth match on.
            if (matches > 4)
                GoogleAnalyticsManager.Instance.LogScreen("Find Rival Screen");

        }
    }
}
