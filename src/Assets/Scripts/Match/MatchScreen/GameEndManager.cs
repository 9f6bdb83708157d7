/*
 * Runs the post-match result screen. OnUserWin or OnUserLoose records currency and XP, fills the
 * scoreboard and starts two overlapping coroutines through showCred. Those coroutines count the
 * credit and XP rewards down while the top-panel counter and XP bar move to their new values. A
 * tap, or the end of the credit countdown, moves HandleSequence to its final stage: it stops the
 * counters, shows level-up or the buttons plus at most one of several prompts, and syncs data.
 * Home, Play Again and Rematch may first pass through showTournament, then leave via
 * exitResultScreen, whose curtain coroutine tears the screen down. isWin, levelIncreased,
 * currentSequence and the stored exit callback are shared across these steps.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;
using UnityEngine.Events;
using DG.Tweening;
using com.quavovel.util;
using com.quavovel.bball.manager;
using com.quavovel.bball.VFX;
using com.quavovel.bball.achievement;
using com.quavovel.bball.data;
using com.quavovel.bball.ui;
using com.quavovel.bball.util;
using com.quavovel.bball.api;
using com.quavovel.bball.listener;
using com.quavovel.bball.play.manager;
using UnityEngine.Purchasing;
using Health;

/// <summary>
/// Guarantees a GameEndZone on the same GameObject, so the mZone getter always finds one.
/// </summary>
[RequireComponent (typeof(GameEndZone))]
public class GameEndManager : BMonoBehaviour ,IGameResultStatus, ILevelChangeListener, IGameStatus, IButtonClick
{
	/// <summary>
	/// Cache for mZone; filled on first access.
	/// </summary>
	GameEndZone _mZone;
	/// <summary>
	/// 1 after OnUserWin, 0 after OnUserLoose. CountdownXP, enableResultScreen and the March to
	/// Glory return paths read it, and the return paths test 1 and 0 explicitly.
	/// </summary>
	int isWin = 0;
	/// <summary>
	/// Cleared in OnGameEnd and set once any exit path begins; checkAndShowCourtBallPopup raises
	/// nothing while it is true.
	/// </summary>
	bool exitingResultScreen = false;
	string Text1, Text2;
	/// <summary>
	/// Both are reset to false on every result. showTournament opens the full tournament flow on a
	/// repeat visit only when both are true.
	/// </summary>
	public bool tournamentResponseReceived = false;
	public bool rankedUp = false;
	/// <summary>
	/// Set true by each win and consumed by the first showTournament call afterwards, so the
	/// division panel appears at most once per win.
	/// </summary>
	private bool tournamentShouldShow = true;
	/// <summary>
	/// Set by checkAndShowThreePCPopup; OnEnable consumes it and opens the popup on the next enable
	/// instead of immediately.
	/// </summary>
	bool threePCUnlockPopUpShown = false;

	public void AllListenerRemoved(Button button)
	{
	}

	public GameEndZone mZone{

		get{
			// Fetched once and then reused; RequireComponent guarantees the component is present.
			if(_mZone == null){
				_mZone = GetComponent<GameEndZone>();
			}
			return _mZone;
		}
	}

	/// <summary>
	/// Registers for match results, level changes and game status. Button clicks are registered
	/// separately in OnGameEnd, so they are only heard from game end until shortly after this
	/// screen is disabled.
	/// </summary>
	public void activateListeners(){
		AllListeners.Instance.Add<IGameResultStatus>(AllListeners.Instance.gameResultListeners, this);
		AllListeners.Instance.Add<ILevelChangeListener>(AllListeners.Instance.levelChangeListeners, this);
		AllListeners.Instance.Add<IGameStatus>(AllListeners.Instance.gameStatusListeners, this);
	}

	// Use this for initialization
	void OnEnable () 
	{
		GameAudioManager.Instance.stopCrowdMusic ();
		GameAudioManager.Instance.stopStreakFireSound ();
		// The rematch button's scale is reset on every enable.
		mZone.rematch_button.transform.localScale = new Vector3 (1, 1, 1);

		// The HUD timer text is cleared so the last match's clock does not show behind the result
		// screen.
		UIManager.Instance.gameUIManager.hudManager.hZone.timerInfo.timer.text = string.Empty; 

		GoogleAnalyticsManager.Instance.LogScreen ("Game End Screen");

		UIManager.Instance.showUIDuringGamePlay(true);

		// disableThisScreen is scheduled four seconds after every enable.
		Invoke("disableThisScreen",4f);

		// The flag is cleared before the popup opens, so the popup is opened only once per check.
		if(threePCUnlockPopUpShown){
			threePCUnlockPopUpShown = false;
			show3PCUnlockPopUp ();
		}
	}

	void disableCoachBagBuyPrompt(){
		// Switches the coach to the shop and tells every coach listener to remove the claim-bag
		// message.
		UIManager.Instance.coachMsgsManager.SwitchToShop (true);
		AllListeners.Instance.coachMsgsListener.ForEach(x=>x.onMsgEvent(CoachMsgEvents.REM_COACH_CLAIMBAG));			
	}

	void OnDisable () 
	{	
		// Deferred half a second, so a click landing just as the screen closes is still routed to
		// AnyButtonClicked.
		Invoke("removeButtonClickListener", 0.5f);
		// Resets the reward stage counter, so the next result starts its stages from zero.
		currentSequence = 0;
		enableResultScreenAnimators (false);
		// activeSelf is false only when the GameObject itself was deactivated, not just this
		// component; the whole result screen is then torn down.
		if (!gameObject.activeSelf) 
		{
			disableResultScreen ();
		}
	}

	public void OnGameStart()
	{
	}
		
	public void OnGameQuit()
	{
	}

	void showScoreOnHudGameEndLose()
	{	
		updateScoreCard (false);
	}

	void showScoreOnHudGameEndWin(){
		updateScoreCard (true);
	}

	void showGameEndInfo(bool isWon){// dont use. Left left for future use.
		mZone.GameEndPlayerInfo.SetActive(true);
		mZone.GameEndRivalInfo.SetActive(true);

		mZone.GameEndPlayerInfo.GetComponent<Animator>().enabled = true;
		mZone.GameEndRivalInfo.GetComponent<Animator>().enabled = true;

		mZone.GameEndPlayerInfo.GetComponent<GameEndPlayerInfoZone>().showValues(PlayerType.USER, isWon);
		mZone.GameEndRivalInfo.GetComponent<GameEndPlayerInfoZone>().showValues(PlayerType.RIVAL, !isWon);
	}

	/// <summary>
	/// Prepares for a result: clears the exit flag, starts listening to every button, and hides the
	/// button panels and chat until HandleSequence calls showButtons.
	/// </summary>
	public void OnGameEnd()
	{
		exitingResultScreen = false;
		addButtonClickListener ();
		mZone.ButtonPanels.SetActive(false);
		mZone.ChatHandle.SetActive(false);
		UIManager.Instance.gameUIManager.mZone.bZone.SetActive (false);
		UIManager.Instance.gameUIManager.hudManager.hud3DCredContainers_Visibility (true);
	}

	void addButtonClickListener()
	{
		AllListeners.Instance.Add<IButtonClick>(AllListeners.Instance.anyButtonClickListener, this);
	}

	void removeButtonClickListener()
	{
		AllListeners.Instance.Remove<IButtonClick>(AllListeners.Instance.anyButtonClickListener, this);
	}

	public void AnyButtonClicked (string buttonName)
	{
		// In multiplayer, any click other than the listed chat, rematch, claim and reward buttons
		// ends the session. It leaves the play circle, clears multiplayer data and closes the play
		// socket. The manual-close flag is set before the disconnect call, so it is already true
		// when the socket closes.
		if(GameManager.Instance.gameType == GameType.MULTIPLAYER
			&& !buttonName.Equals("ClosePromotionalOffer")
			&& !buttonName.Contains("Chat_Prefab")
			&& !buttonName.Equals("REMATCH_Button")
			&& !buttonName.Equals("Chat_Handle")
			&& !buttonName.Equals("Claim_Button")
			&& !buttonName.Contains("Bag_Reward") 
			&& !buttonName.Contains("Arena_Unlocked") 
			&& !buttonName.Contains("Tittle_Up") 
			&& !buttonName.Equals("CLAIM_NOW") 
			&& !buttonName.Equals("CLAIM_LATER") 
		) {
			GameManager.Instance.leavePlayCircleMP();
			GameManager.Instance.clearMPData ();
			SocketManager.Instance.isPlaySocketClosedManually = true;
			SocketManager.Instance.disconnectSocketConnection (SocketManager.Instance.playServerSocket);
		}
	}
	public void showGameEndScreen()
	{
		// Switches the UI canvas to overlay, opens the result screen and restarts the chat engine
		// for the post-match chat.
		UIManager.Instance.MakeUICanvasOverlayMode (true,float.NegativeInfinity);
		EnableGameEndScreen();
		ShowScore ();
		ChatManager.Instance.RestartEngine();
	}

	/// <summary>
	/// Stores the tournament currency on the profile and syncs the tournament; the callback ignores
	/// the result.
	/// </summary>
	void handleTournamentTask(int currency)
	{
		DashboardManager.Instance.dashboardInfo.UserProfileData.UserGameData.TournamentCurrency = currency;
		DashboardManager.Instance.syncTournament(result=>
		{
			return;
		});
	}

	void EnableGameEndScreen()
	{
		// Hides the in-match UI, bottom-bar text and every pause-menu panel before the result
		// screen and its parent are activated.
		UIManager.Instance.setTopPanelCanvalToOverlay(false);
		UIManager.Instance.gameUIManager.mZone.setGameUI(false, false, false);
		UIManager.Instance.gameUIManager.mZone.bZone.animatingBottomBarText(false, false,false);

		UIManager.Instance.gameUIManager.mZone.pMPanel.pauseMenu.SetActive(false);
		UIManager.Instance.gameUIManager.mZone.pMPanel.quitPanel.SetActive(false);
		UIManager.Instance.gameUIManager.mZone.pMPanel.menuPanel.SetActive(false);

		mZone.gameEndScreen.SetActive(true);
		UIManager.Instance.gameUIManager.hudManager.hZone.setTopHud.topHud.SetActive(false);
		mZone.gameEndScreen.transform.parent.gameObject.SetActive(true);

		// March to Glory uses its own backdrop-enter sound; every other mode uses the normal one.
		if(ChallengeManager.Instance.aroundTheWorldRuleManager.mode == AroundTheWorldMode.MARCH_TO_GLORY){
			GameAudioManager.Instance.playInGameVfxSound(Resources.Load(GameConstants.M2G_BACKDROP_ENTER) as AudioClip, 0.6f);
		}
		else{
			GameAudioManager.Instance.playInGameVfxSound(Resources.Load(GameConstants.BACKDROP_ENTER_NORMAL) as AudioClip, 0.6f);
		}
		// The curtain and backdrop animation runs as a coroutine so its 0.2 second delay does not
		// block this call.
		StartCoroutine(enableResultScreen());
		// With music muted, the background source is forced to zero so the new screen does not
		// raise it.
		if(GameAudioManager.Instance.getMusicVolume() == 0)
			GameAudioManager.Instance.mZone.bgMusicAudioSource.volume = 0;
	}

	void showTopButtonAtGameEnd()
	{
		// The third argument keeps the bottom bar in its current visible or hidden state.
		UIManager.Instance.gameUIManager.mZone.setGameUI(false, true, UIManager.Instance.gameUIManager.mZone.bZone.gameObject.activeSelf);
	}

	public void showButtons(){
		mZone.ButtonPanels.SetActive(true);
	}

	public void enableButtonsIfGameEnd(){
		// Buttons are shown only while the result screen is active, so a late call does nothing
		// after exit.
		if (mZone.gameEndScreen.activeSelf) {
			showButtons ();
		}
	}

	void MatchButton_BottomPanelVisibility(bool status)
	{
		mZone.gameEndScreen.SetActive(status);
		UIManager.Instance.gameUIManager.mZone.bZone.gameObject.SetActive (status);
	}

	void ShowScore()
	{

	}

	/// <summary>
	/// Win path. It resets the per-result flags, increments the match streak and credits the arena
	/// or March to Glory prize and win XP without display. It then starts the reward countdown,
	/// notifies achievement listeners and grants a slot bag.
	/// </summary>
	public void OnUserWin(ScoreBoardInfo userScoreboard, ScoreBoardInfo rivalScoreboard)
	{
		tournamentShouldShow = true;
		// Cleared before the XP is added below, so only a levelChanged callback arriving after
		// this point marks a level-up for this match.
		levelIncreased = false;
		isWin = 1;
		DashboardManager.Instance.dashboardInfo.UserProfileData.UserGameData.StreakInCurrentMatch += 1;
		ArenaSelection arena = UIManager.Instance.getArenaData<ArenaSelection>(arenaDataRetType.dataInfoContainer, DashboardManager.Instance.dashboardInfo.UserProfileData.UserStats.LastPlayedArena);
		userStatsData userStats = DashboardManager.Instance.dashboardInfo.UserProfileData.UserStats;
		GameAudioManager.Instance.gameWinMusic ();
		showScoreOnHudGameEndWin ();
		Invoke("playMainBgMusic",4);
		int cred = 0;

		// Captured before the XP is added, so CountdownXP animates the bar from the pre-match
		// ratio.
		originalXpFillAmount = LevelManager.Instance.getXPRatio(userStats.Level,userStats.XP);

		if(ChallengeManager.Instance.aroundTheWorldRuleManager.mode == AroundTheWorldMode.MARCH_TO_GLORY){
			M2GManager.Instance.m2gMapManager.onGameWin();

			updateStatsDoNotDisplay(M2GManager.Instance.m2gMapManager.m2gCurrentMatchProperties.MatchPrize, arena.xp_Win);
			// The tournament figure is net of the entry fee. A prize of 500 with a fee of 200
			// gives 300.
			cred = M2GManager.Instance.m2gMapManager.m2gCurrentMatchProperties.MatchPrize - M2GManager.Instance.m2gMapManager.m2gCurrentMatchProperties.MatchFees;
		}
		else if(ChallengeManager.Instance.aroundTheWorldRuleManager.mode == AroundTheWorldMode.NORMAL ||
			ChallengeManager.Instance.aroundTheWorldRuleManager.mode == AroundTheWorldMode.PLAY_WITH_FRNDS){
			updateStatsDoNotDisplay(arena.winningPrizeInfo.count, arena.xp_Win);
			cred = arena.winningPrizeInfo.count - arena.coinCost.count;
		}

		tournamentResponseReceived = false;
		rankedUp = false;
		DashboardManager.Instance.dashboardInfo.UserProfileData.UserGameData.TournamentCurrency = cred;
		// Rank-up is checked only after tournamentResponseReceived and rankedUp were reset above.
		UIManager.Instance.tournamentManager.checkRankUp();

		if(ChallengeManager.Instance.aroundTheWorldRuleManager.mode == AroundTheWorldMode.MARCH_TO_GLORY){
			// The countdown shows the gross prize, not the net figure stored for the tournament.
			showCred(M2GManager.Instance.m2gMapManager.m2gCurrentMatchProperties.MatchPrize, true);
		}
		else if(ChallengeManager.Instance.aroundTheWorldRuleManager.mode == AroundTheWorldMode.NORMAL ||
				ChallengeManager.Instance.aroundTheWorldRuleManager.mode == AroundTheWorldMode.PLAY_WITH_FRNDS){
			showCred(arena.winningPrizeInfo.count, true);
		}
		UIManager.Instance.gameUIManager.hudManager.PlayHUDAnim ("YouWon");

		AllListeners.Instance.achievementController.ForEach ((x) => {
			x.handleGameEndAchievements(InGameAchievements.BeatOpponents);
		});

		PromotionsManager.Instance.MATCHES_THIS_SESSION += 1;

		UIManager.Instance.tournamentManager.atleastOneMatchWon = true;

		GiveSlotBagAsReward ();
	}

	/// <summary>
	/// Loss path. It resets the streak and adds XP with no currency, then counts down the entry fee
	/// already paid and shows either the lost or the abandoned banner.
	/// </summary>
	public void OnUserLoose(ScoreBoardInfo userScoreboard, ScoreBoardInfo rivalScoreboard)
	{
		levelIncreased = false;
		isWin = 0;
		tournamentResponseReceived = false;
		rankedUp = false;
		DashboardManager.Instance.dashboardInfo.UserProfileData.UserGameData.StreakInCurrentMatch = 0;
		ArenaSelection arena = UIManager.Instance.getArenaData<ArenaSelection>(arenaDataRetType.dataInfoContainer, DashboardManager.Instance.dashboardInfo.UserProfileData.UserStats.LastPlayedArena);
		userStatsData userStats = DashboardManager.Instance.dashboardInfo.UserProfileData.UserStats;
		GameAudioManager.Instance.gameLoseMusic ();

		Invoke("playMainBgMusic",4);
		showScoreOnHudGameEndLose ();
		int xp = 0;
		// Outside the tutorial a loss grants xp_Win as well; xp_Loose applies only while a
		// tutorial is active. CountdownXP repeats this choice for display.
		if(GameManager.Instance.tutorialType == Tutorial.DISABLED){
			xp = arena.xp_Win;
		}
		else{
			xp = arena.xp_Loose;
		}

		originalXpFillAmount = LevelManager.Instance.getXPRatio(userStats.Level,userStats.XP);

		// Zero currency is added, so the top-panel counter stays on the current balance.
		updateStatsDoNotDisplay(0, xp);
		if(ChallengeManager.Instance.aroundTheWorldRuleManager.mode == AroundTheWorldMode.MARCH_TO_GLORY){
			M2GManager.Instance.m2gMapManager.onGameLose();
			// On a loss the figure counted down is the fee (match fee or arena coin cost), not a
			// reward.
			showCred(M2GManager.Instance.m2gMapManager.m2gCurrentMatchProperties.MatchFees, false);
		}
		else if(ChallengeManager.Instance.aroundTheWorldRuleManager.mode == AroundTheWorldMode.NORMAL ||
				ChallengeManager.Instance.aroundTheWorldRuleManager.mode == AroundTheWorldMode.PLAY_WITH_FRNDS){
			showCred(arena.coinCost.count, false);
		}
		UIManager.Instance.gameUIManager.hudManager.PlayHUDAnim ("YouLost");

		// hasUserLost selects the abandoned banner over the plain lost banner.
		if(ScoreManager.Instance.hasUserLost){
			UIManager.Instance.gameUIManager.hudManager.hZone.youLostText.gameObject.SetActive (false);
			UIManager.Instance.gameUIManager.hudManager.hZone.abandonedText.gameObject.SetActive (true);
		}
		else{
			UIManager.Instance.gameUIManager.hudManager.hZone.youLostText.gameObject.SetActive (true);
			UIManager.Instance.gameUIManager.hudManager.hZone.abandonedText.gameObject.SetActive (false);
		}

		// A loss records zero tournament currency and syncs at once.
		handleTournamentTask(0);
		PromotionsManager.Instance.MATCHES_THIS_SESSION += 1;
		Text topPanelCred = UIManager.Instance.gameUIManager.mZone.topPanel.totalCreds;

		// The reward bag panel stays hidden on a loss; showRewardBag is what turns it on.
		mZone.resultScreen.bagInfo.SetActive (false);
	}

	public void showRewardBag(Sprite bagImage, string bagName){
		mZone.resultScreen.bagImage.sprite = bagImage;
		// Bag names are shown upper-cased.
		mZone.resultScreen.bagName.text = bagName.ToUpper();
		mZone.resultScreen.bagInfo.SetActive (true);
	}

	void GiveSlotBagAsReward(){
		Debug.Log("GiveSlotBagAsReward called from gameendmanager");
		BagManager.Instance.AddRewardInSlot ();
	}

	void Update(){
		// While the reward sequence runs, a tap jumps ahead through HandleSequence.
		if(OnSequenceStart){
			if(Input.GetMouseButtonDown(0)){
				HandleSequence (true);
			}
		}
	}

	/// <summary>
	/// Advances the reward sequence one stage per call. showCred starts countdownCred, which sets
	/// currentSequence to 0, and then CountdownXP, which sets it to 1. The first call, whether from
	/// a tap or from countdownCred finishing, therefore lands on stage 2. Stage 1 is reached only
	/// if something sets the counter back to 0 first.
	/// </summary>
	void HandleSequence(bool forceStop = false){
		++currentSequence;
		if(currentSequence == 1){//cred
			// Stopping the stored enumerator halts that coroutine, so its own HandleSequence call
			// never fires a second advance.
			StopCoroutine (countdownCredCoroutine);
			UIManager.Instance.gameUIManager.hudManager.hZone.CredWinLoose_Status.text = string.Empty;
			// Snaps the top-panel counter to the final balance that the countdown was heading to.
			UIManager.Instance.gameUIManager.setCreditAmount (DashboardManager.Instance.dashboardInfo.UserProfileData.UserStats.SoftCurrency);
			GameAudioManager.Instance.stopCredAndXpTransferSound ();
			GameAudioManager.Instance.stopCredAndXpTransferSound_1 ();
		}else if(currentSequence == 2){//xp
			StopCoroutine (countdownCredCoroutine);
			StopCoroutine (countdownXpCoroutine);
			if(credAnimVFX){
				// The credit particles are destroyed only when a tap forced the stop; on the
				// natural finish they are left to play out.
				if(forceStop){
					GameObject.Destroy(credAnimVFX);
				}
			}
			UIManager.Instance.gameUIManager.hudManager.hZone.CredWinLoose_Status.text = string.Empty;
			UIManager.Instance.gameUIManager.showUserInfo(false);
			GameAudioManager.Instance.stopCredAndXpTransferSound ();
			GameAudioManager.Instance.stopCredAndXpTransferSound_1 ();
			bool popupShown = false;
			// Clearing this before anything else stops further taps from pushing the counter past
			// this stage.
			OnSequenceStart = false;
			// A level-up screen counts as a shown popup, so promotion and ball prompts below are
			// skipped for that result.
			popupShown = displayLevelUpScreen();
			int totalmatches = DashboardManager.Instance.dashboardInfo.TOTAL_MATCHES();
			UIManager.Instance.gameUIManager.hudManager.hud3DCredContainers_Visibility (false);
			showButtons();
			// Pushes the updated profile to the server; the callback ignores the result.
			DashboardManager.Instance.sendSyncDataRequest (result=>{
				return;
			},-1);
			GameMode prevGameMode = GameManager.Instance.mode;

			// Panel choice by total matches: matches 1 to 5 and March to Glory get the reduced
			// panel, and only the first match gets the coach message. From match 6 on, normal and
			// friends modes get the full panel.
			if(totalmatches == 1)
			{
				UIManager.Instance.gameUIManager.mZone.ftueCoachMessages.SetActive(true);
				mZone.showGameEndPanel(false, false, false, true, isWin);
				Invoke ("disableFirstMatchCoach", 6f);
			}
			else if (totalmatches == 2 || totalmatches == 3 || totalmatches == 4 || totalmatches == 5)
			{
				mZone.showGameEndPanel(false, false, false, true,isWin);
			}
			else if(ChallengeManager.Instance.aroundTheWorldRuleManager.mode == AroundTheWorldMode.MARCH_TO_GLORY){
				mZone.showGameEndPanel(false, false, false, true,isWin);
			}
			else if(ChallengeManager.Instance.aroundTheWorldRuleManager.mode == AroundTheWorldMode.NORMAL ||
				ChallengeManager.Instance.aroundTheWorldRuleManager.mode == AroundTheWorldMode.PLAY_WITH_FRNDS){
				mZone.showGameEndPanel(true, true, true, false,isWin);

				if(GameManager.Instance.getGameType() == GameType.BOT){
					// The integer overload is used, so the chat button is changed after a
					// whole-second delay of 4 to 7 seconds against a bot.
					float timeToEnableChat = UnityEngine.Random.Range (4, 8);
					Invoke ("makeChatButtonInactive", timeToEnableChat);
				}
			}

			// Restores background music to 0.45 only when the player has not muted it.
			if(GameAudioManager.Instance.getMusicVolume() != 0)//if user has some music volume, maintain that. else let it be 0.
			GameAudioManager.Instance.mZone.bgMusicAudioSource.volume = 0.45f;

			GameManager.Instance.tutorialType = Tutorial.DISABLED;

			// After exactly two results (for example one win and one loss), the balance is raised
			// by 1000 if it is below 1000, and arena 1 is unlocked.
			if(DashboardManager.Instance.dashboardInfo.UserProfileData.UserGameData.Wins +
				DashboardManager.Instance.dashboardInfo.UserProfileData.UserGameData.Losses == 2){
				if(DashboardManager.Instance.dashboardInfo.UserProfileData.UserStats.SoftCurrency < 1000)
					CurrencyManager.Instance.addCurrencyNoDisplay(CurrencyType.SOFT, 1000, false, false);
				UIManager.Instance.levelUpManager.UnlockArena(1, 0);
			}

			// On the third match with no bag ever bought, the claim-bag coach message takes the
			// place of every other prompt.
			if(checkConditionsForFtue3rdGame(totalmatches)){
				PlayerPrefs.SetInt(PrefsConsts.FTUE_TUT_GAME_3_STARTED, 1);
				UIManager.Instance.gameUIManager.mZone.ftueCoachMessages.SetActive(true);
				AllListeners.Instance.coachMsgsListener.ForEach(x=>x.onMsgEvent(CoachMsgEvents.DISP_COACH_CLAIMBAG));			
			}else{
				bool purchaseFirstBagTriggered = false;

				// The match-end promotion is tried only from the fifth match and only if no popup
				// is up. Its result is passed on, so the ball prompt does not stack on top of it.
				if(!popupShown && totalmatches >= 5){
					purchaseFirstBagTriggered = PromotionsManager.Instance.triggerPromotion(PromotionsConst.L_MATCH_END_SCREEN);
					popupShown = purchaseFirstBagTriggered;
				}
				checkAndShowCourtBallPopup(popupShown, totalmatches);
			}
			// The home button is wired every time the final stage runs.
			showHomeBtnPanel(true);
		}
	}

	public void checkAndShowM2GPopup(){
		userStatsData userStats = DashboardManager.Instance.dashboardInfo.UserProfileData.UserStats;
		// The March to Glory unlock popup shows only at its exact unlock level. It also needs
		// neither it nor the BYM screen to have been shown, and no March to Glory match won yet.
		if(userStats.Level == ItemsDataManager.Instance.m2GData.returnM2GData<int>(m2GDataRetType.unlockLevel, 0, 0)
			&& PlayerPrefs.GetInt(PrefsConsts.SHOW_M2G_UNLOCK_POPUP)==0
			&& PlayerPrefs.GetInt(PrefsConsts.BYM_SHOWN)==0
			&& DashboardManager.Instance.dashboardInfo.UserProfileData.UserStats.M2GMatchesWon < 1){
			showM2GUnlockPopUp();
		}
	}

	public void checkAndShowThreePCPopup(){
		userStatsData userStats = DashboardManager.Instance.dashboardInfo.UserProfileData.UserStats;
		// Only flags the popup, which opens on the next OnEnable; the pref check means it is
		// flagged only until that popup has been shown.
		if(userStats.Level == ItemsDataManager.Instance.threePCParamsClass.getUnlockLevel() 
			&& PlayerPrefs.GetInt(PrefsConsts.SHOW_3PC_UNLOCK_POPUP)==0){
			threePCUnlockPopUpShown = true;
		}
	}		

	/// <summary>
	/// Suggests a better ball or an upgrade after a losing streak. It needs more than five matches,
	/// an arena below 4, at least two straight losses, no other popup, no exit under way and no
	/// prior prompt this session or for this arena.
	/// </summary>
	void checkAndShowCourtBallPopup(bool anyPopupShown, int totalmatches){
		int x = PlayerPrefs.GetInt (PrefsConsts.TRY_BALL_POPUP_SHOWN_INSESSION, 0);
		// A session-wide marker also counts as a shown popup, so the prompt appears at most once
		// per session.
		if(x == 1){
			anyPopupShown = true;
		}		
		int currentArenaNumber = DashboardManager.Instance.dashboardInfo.UserProfileData.UserStats.LastPlayedArena;
		if(!exitingResultScreen && !anyPopupShown && 
			totalmatches > 5 &&
			currentArenaNumber < 4 &&
			DashboardManager.Instance.dashboardInfo.UserProfileData.UserGameData.CurrentLooseStreak >= 2){
			// The per-arena key appends the arena number, so each arena prompts at most once.
			string playerPrefKey = PrefsConsts.TRY_BALL_POPUP_SHOWN + currentArenaNumber;
			if(PlayerPrefs.GetInt(playerPrefKey, 0)==0){
				GameUIZone gameUiZone = UIManager.Instance.gameUIManager.mZone;
				CoachMsgZone coachMsgZone = gameUiZone.ftueCoachMessages.GetComponent<CoachMsgManager>().mZone;
				gameUiZone.ftueCoachMessages.SetActive(true);
				string suitableBallId = ItemsDataManager.Instance.arenaDataClass.ReturnArenaData<ArenaSelection>(arenaDataRetType.dataInfoContainer, currentArenaNumber).suitableBallId;
				int suitableBallTypeInt = 0;
				// The ball type number is the id with its first character dropped, so "T3" gives
				// 3; a non-numeric remainder leaves 0.
				int.TryParse (suitableBallId.Substring(1, suitableBallId.Length-1), out suitableBallTypeInt);
				// Ids are built with a one-based number: a ball id of 2 becomes "T3" and matches a
				// suggested "T3".
				int ballIDToShow = DashboardManager.Instance.dashboardInfo.UserProfileData.UserStats.UserBall.id+1;
				string currentBall = "T" + ballIDToShow;
				int currentBallLevel = DashboardManager.Instance.dashboardInfo.UserProfileData.UserStats.UserBall.level;
				int maxBallLevel = BallArchitectureManager.Instance.ballLevelUpgradableUpto(DashboardManager.Instance.dashboardInfo.UserProfileData.UserStats.UserBall.id);
				if(!suitableBallId.Equals(currentBall)){
					GameAudioManager.Instance.stopCredAndXpTransferSound_1();
					coachMsgZone.suitableBallId = suitableBallId;
					coachMsgZone.suitableBallTypeInt = suitableBallTypeInt;
					coachMsgZone.currentBallId = currentBall;
					coachMsgZone.currentBallTypeInt = ballIDToShow;
					coachMsgZone.currentBallName = DashboardManager.Instance.dashboardInfo.UserProfileData.UserStats.UserBall.heading;
					// The arena < 4 check above leaves cases 0 to 3; each sets the suggested ball
					// name and raises that arena's coach message.
					switch(currentArenaNumber){
					case 0:
						coachMsgZone.suitableBallName = "FAST BREAK";
						AllListeners.Instance.coachMsgsListener.ForEach(x=>x.onMsgEvent(CoachMsgEvents.DISP_COACH_BALL_STREET));
						break;
					case 1:
						coachMsgZone.suitableBallName = "MONEY BALL";
						AllListeners.Instance.coachMsgsListener.ForEach(x=>x.onMsgEvent(CoachMsgEvents.DISP_COACH_BALL_TRYOUT));
						break;
					case 2:
						coachMsgZone.suitableBallName = "SHARP SHOOTER";
						AllListeners.Instance.coachMsgsListener.ForEach(x=>x.onMsgEvent(CoachMsgEvents.DISP_COACH_BALL_GYM));
						break;
					case 3:
						coachMsgZone.suitableBallName = "ALL AROUND"; 
						AllListeners.Instance.coachMsgsListener.ForEach(x=>x.onMsgEvent(CoachMsgEvents.DISP_COACH_BALL_SCRIMMAGE));
						break;
					}
				}else{
					GameAudioManager.Instance.stopCredAndXpTransferSound_1();
					// When the player already owns the suggested ball, the stash upgrade is
					// offered while it can still level up, otherwise the shop upgrade.
					if(currentBallLevel < maxBallLevel){
						AllListeners.Instance.coachMsgsListener.ForEach(x=>x.onMsgEvent(CoachMsgEvents.DISP_COACH_BALL_STASH_UPGRADE));
					}else{
						coachMsgZone.currentBallLevelInt = currentBallLevel;
						coachMsgZone.currentBallName = DashboardManager.Instance.dashboardInfo.UserProfileData.UserStats.UserBall.heading.ToUpper();
						AllListeners.Instance.coachMsgsListener.ForEach(x=>x.onMsgEvent(CoachMsgEvents.DISP_COACH_BALL_SHOP_UPGRADE));
					}
				}
				// Both markers are written only after a prompt was actually raised.
				PlayerPrefs.SetInt(PrefsConsts.TRY_BALL_POPUP_SHOWN_INSESSION, 1);
				PlayerPrefs.SetInt(playerPrefKey, 1);
			}
		}
	}

	void makeChatButtonInactive(){
		mZone.ChangeRematchAndChatStatus(false);
	}

	void showM2GUnlockPopUp(){
		// The pref is written first, so the popup appears at most once.
		PlayerPrefs.SetInt(PrefsConsts.SHOW_M2G_UNLOCK_POPUP, 1);
		// The popup is created under the game canvas and then re-parented to the UI canvas. Its
		// local position is zeroed after the move, so it sits at the canvas origin.
		GameObject popupObj = Instantiate<GameObject>(UIManager.Instance.gameUIManager.mZone.M2GGenericPopup, UIManager.Instance.gameUIManager.mZone.canvas, false);
		popupObj.transform.parent = UIManager.Instance.mZone.UICanvas.transform;
		popupObj.transform.localPosition = Vector3.zero;
		M2GGenericPopupManager m2gPopUp = popupObj.GetComponent<M2GGenericPopupManager>();
		m2gPopUp.setPopupType(M2GPopupType.M2G_LOCKED);
		m2gPopUp.mZone.unlockSpriteHolder.TryItButton.gameObject.SetActive(true);
		m2gPopUp.mZone.unlockSpriteHolder.unLockedButton.gameObject.SetActive(false);
		GoogleAnalyticsManager.Instance.LogScreen ("M2G Unlocked PopUp");
		Button tryItButton = m2gPopUp.mZone.unlockSpriteHolder.TryItButton;
		// Try It plays a sound, leaves the result screen, resets the avatar to the main menu and
		// then lets the popup close itself.
		tryItButton.onClick.AddListener(()=>{
			GameAudioManager.Instance.playCredTransferSound((Resources.Load(GameConstants.M2G_MOVE_2_NEXT_LEVEL_NODE)) as AudioClip);
			exitGameEndScreen();
			BManager<ChallengeManager>.Instance.uiAvatarRuleManager.setAvatarMainMenu();
			m2gPopUp.onClickListener();
		});
	}

	void show3PCUnlockPopUp(){
		// Leaves the result screen and goes home before opening the 3PC popup, and marks it shown
		// so checkAndShowThreePCPopup will not flag it again.
		exitGameEndScreen();
		mZone.ButtonPanels.SetActive(false);
		mZone.resultScreen.foreground.SetActive(false);
		UIManager.Instance.gameUIManager.switchToHome(true);
		BManager<ChallengeManager>.Instance.uiAvatarRuleManager.setAvatarMainMenu();
		PlayerPrefs.SetInt(PrefsConsts.SHOW_3PC_UNLOCK_POPUP, 1);
		UIManager.Instance.threePCMgr.mZone.ThreePCBCtrllr.onClickThreePCButton ();
		GoogleAnalyticsManager.Instance.LogScreen ("3PC Unlocked PopUp");
	}

	void disableFirstMatchCoach(){
	}
	/// <summary>
	/// True from the start of countdownCred until HandleSequence's final stage; gates the tap
	/// handling in Update.
	/// </summary>
	bool OnSequenceStart = false;
	/// <summary>
	/// Stage counter for HandleSequence, written by countdownCred, CountdownXP,
	/// displayLevelUpScreen and OnDisable.
	/// </summary>
	int currentSequence = 0;
	/// <summary>
	/// Enumerators are kept so HandleSequence can stop these exact coroutine instances.
	/// </summary>
	System.Collections.IEnumerator countdownCredCoroutine;
	System.Collections.IEnumerator countdownXpCoroutine;
	IEnumerator countdownCred(Text displayText, string credStatus, int credDisplayAmount, bool userWon){
		// Hides the result screen and bottom bar while the counters run.
		MatchButton_BottomPanelVisibility(false);
		currentSequence = 0;
		OnSequenceStart = true;
		userStatsData userStats = DashboardManager.Instance.dashboardInfo.UserProfileData.UserStats;
		// Waits two seconds before counting, giving the curtain animation time to settle.
		yield return new WaitForSeconds(2f);
		float originalAmount = (float)credDisplayAmount;
		float elapsedTime = 0f;
		float totalTime = 2.0f; 
		// With the "#,#" format a zero amount renders as an empty number.
		displayText.text = credStatus +" "+ credDisplayAmount.ToString ("#,#", CultureInfo.InvariantCulture);
		int finalTopPanelCredDisplayAmount = DashboardManager.Instance.dashboardInfo.UserProfileData.UserStats.SoftCurrency;
		int originalTopPanelCredDisplayAmount = finalTopPanelCredDisplayAmount-credDisplayAmount;
		if (userWon) {
			// On a win, 75 credit particles fly from the credit icon to a point 70 units below the
			// player's picture over the two-second countdown time.
			credAnimVFX = (GameObject)Instantiate(mZone.CredAdditionVFX_GameEnd);
			EffectManager emCred = credAnimVFX.GetComponentInChildren<EffectManager>();
			emCred.transform.position = mZone.resultScreen.credImage.transform.position;
			emCred.target.position = Camera.main.ScreenToWorldPoint(Camera.main.WorldToScreenPoint(mZone.resultScreen.userNode.proPic.transform.position - new Vector3(0,70,0)));
			emCred.timeToReachTarget = totalTime;
			emCred.objCount = 75;
			emCred.playEffect();			
		}

		GameAudioManager.Instance.playCredTransferSound_New ((Resources.Load(GameConstants.CRED_TRANSFER_COIN_SOUND)) as AudioClip);

		// The decrease is spread over 60 frames in whole steps. For 250 the step is 4, so the text
		// goes 250, 246, … down to 14, and then the line after the loop sets it to 0. Any amount
		// under 60 has a step of 0 and stays put until then.
		int FrameCount = 60;//i.e. will spend this many frames in the coroutine to decrease the cred
		int totalFrame = FrameCount;
		int step = credDisplayAmount/FrameCount;
		while (FrameCount > 0) {
			displayText.text = (credDisplayAmount - (step * (totalFrame - FrameCount))).ToString ("#,#", CultureInfo.InvariantCulture);
			FrameCount--;
			yield return new WaitForEndOfFrame ();
		}
		credDisplayAmount = 0;
		displayText.text = credStatus +" "+ credDisplayAmount;
		GameAudioManager.Instance.stopCredAndXpTransferSound_1 ();
		// The top panel is set to the balance read before the countdown, which already includes
		// the reward.
		UIManager.Instance.gameUIManager.setCreditAmount(finalTopPanelCredDisplayAmount);
		yield return new WaitForSeconds(0.15f);
		// Finishing the countdown advances the sequence exactly as a tap would.
		HandleSequence(false);
	}

	void showTournament(UnityAction onComplete){
		// When the panel is not due, the continuation runs at once.
		if(!tournamentShouldShow){
			onComplete();
			return;
		}
		tournamentShouldShow = false;
		try{
			// On a repeat visit the tournament panel closes right away unless a rank-up was
			// confirmed by a received response; otherwise the full flow runs and continues
			// afterwards.
			UIManager.Instance.tournamentManager.ShowDivisionOnly(DivisionOnlyPlaces.GAME_END, (firstTime)=>{
				if(!firstTime){
					if((!rankedUp || !tournamentResponseReceived))
					{
						onComplete();
						UIManager.Instance.tournamentManager.SetActive(false);
						return;
					}
				}
				UIManager.Instance.tournamentManager.CallFromGameEnd(true, 
					()=>{
					onComplete();
				});
			});
		}catch(Exception e){
			Debug.LogError("some error while showing league at game end. error is: " + e);
			onComplete();
		}
	}

	bool levelIncreased = false;
	/// <summary>
	/// Runs alongside countdownCred. It shows the earned XP for one second, then over two seconds
	/// counts it to zero while the XP bar moves from the pre-match ratio to the new one.
	/// </summary>
	System.Collections.IEnumerator CountdownXP()
	{
		// This write follows countdownCred's reset to 0, so the next HandleSequence call reaches
		// stage 2.
		currentSequence = 1;
		UIManager.Instance.MakeUICanvasOverlayMode(true, float.NegativeInfinity);
		Text displayText = UIManager.Instance.gameUIManager.hudManager.hZone.CredWinLoose_Status;
		ArenaSelection arenaSelection = UIManager.Instance.getArenaData<ArenaSelection>(arenaDataRetType.dataInfoContainer, DashboardManager.Instance.dashboardInfo.UserProfileData.UserStats.LastPlayedArena);
		userStatsData userStats = DashboardManager.Instance.dashboardInfo.UserProfileData.UserStats;

		int xpToGiveOnLose = 0;
		if(GameManager.Instance.tutorialType == Tutorial.DISABLED){
			xpToGiveOnLose = arenaSelection.xp_Win;
		}
		else{
			xpToGiveOnLose = arenaSelection.xp_Loose;
		}
		int xpDisplayAmount =  isWin != 0? arenaSelection.xp_Win : xpToGiveOnLose;
		mZone.resultScreen.xpAmount.text = "+"+ xpDisplayAmount;
		displayText.text = "XP EARNED: "+ xpDisplayAmount;
		yield return new WaitForSeconds(1f);

		float originalAmount = (float)xpDisplayAmount;
		float elapsedTime = 0f;
		float totalTime = 2.0f; 
		elapsedTime = 0f;
		// A level-up fills the bar to 1 rather than to the ratio within the new level.
		float finalTopPanelXpFillAmount = LevelManager.Instance.getXPRatio(userStats.Level,userStats.XP);
		if(levelIncreased){
			finalTopPanelXpFillAmount = 1f;
		}
		GameAudioManager.Instance.playCredTransferSound ((Resources.Load(GameConstants.CRED_TRANSFER_SOUND)) as AudioClip);

		// Each frame yields first, then lerps by elapsed fraction. Halfway through, 40 XP shows as
		// 20, and the bar is halfway between its start and end values.
		while (elapsedTime < totalTime) {
			yield return null; 
			xpDisplayAmount = (int)Mathf.Lerp (originalAmount, 0, elapsedTime / totalTime); 
			displayText.text = "XP EARNED: "+ xpDisplayAmount;
			elapsedTime += Time.deltaTime; 

			float currentXpBarFillAmount = Mathf.Lerp (originalXpFillAmount, finalTopPanelXpFillAmount, elapsedTime / totalTime); 
			UIManager.Instance.gameUIManager.setXPBarFillAmount(currentXpBarFillAmount);
		}
		GameAudioManager.Instance.stopCredAndXpTransferSound ();
		xpDisplayAmount = 0;
		displayText.text = "XP EARNED: "+ xpDisplayAmount;
		UIManager.Instance.gameUIManager.showUserInfo(false);
		yield return new WaitForSeconds(0.02f);
	}

	/// <summary>
	/// Displays the level up screen.
	/// </summary>
	/// <returns>returns true if level up screen was unlocked and false if it did not.</returns>
	bool displayLevelUpScreen()
	{
		// Marks stage 2 so a later HandleSequence call moves past the final stage.
		currentSequence = 2;
		if(levelIncreased){
			// The flag is cleared here, so the level-up screen opens only once per level change.
			levelIncreased = false;
			UIManager.Instance.levelUpManager.OnLevelUp(false);
			// A level-up sets the bag type to L.
			GameManager.Instance.bagType = BagType.L.ToString();

			return true;
		}
		else
		{
			UIManager.Instance.gameUIManager.showUserInfo(true);
		}
		return false;
	}

	/// <summary>
	/// Draws are never treated as handled; the method always reports false.
	/// </summary>
	public bool OnUserDraw()
	{
		return false;
	}

	void playMainBgMusic(){
		if(GameAudioManager.Instance.getMusicVolume() == 0)
			return;
	}

	/// <summary>
	/// Adds currency through the displayed reward path, with a flag and the value 50, then shows
	/// the user info.
	/// </summary>
	void updateStats(int currencyToAdd, int xpToAdd)
	{
		CurrencyManager.Instance.addCurrency(CurrencySourceType.GAME_END_REWARD, CurrencyType.SOFT, currencyToAdd,true,50);
		LevelManager.Instance.addXp(xpToAdd,a=>{});
		UIManager.Instance.gameUIManager.showUserInfo(true);
	}

	/// <summary>
	/// Adds the currency silently, then sets the top-panel counter back by the same amount so the
	/// countdown can finish on the real balance. With 1500 after adding 500, the panel shows 1000.
	/// </summary>
	void updateStatsDoNotDisplay(int currencyToAdd, int xpToAdd)
	{
		CurrencyManager.Instance.addCurrencyNoDisplay(CurrencyType.SOFT, currencyToAdd,true,false);
		UIManager.Instance.gameUIManager.setCreditAmount (DashboardManager.Instance.dashboardInfo.UserProfileData.UserStats.SoftCurrency - currencyToAdd);

		LevelManager.Instance.addXp(xpToAdd,a=>{});
	}
	/// <summary>
	/// Play Again after the tournament step. Depending on mode and balance, the player goes back to
	/// arena selection, to home with the credit boost offer, or to the March to Glory map.
	/// </summary>
	void OnPlayAgain_Delayed(){
		int currentCredAvailable = DashboardManager.Instance.dashboardInfo.UserProfileData.UserStats.SoftCurrency;
		ArenaSelection arena = null;
		int totalArenaCount = ItemsDataManager.Instance.arenaDataClass.ReturnArenaData<int>(arenaDataRetType.arenaCount, 0);
		int currentLevel = DashboardManager.Instance.dashboardInfo.UserProfileData.UserStats.Level;
		bool haveCred = false;
		// haveCred is true when any arena is both unlocked at the player's level and affordable.
		// At level 5 with 300 credits, an arena unlocked at level 3 costing 250 qualifies.
		for(int i=0; i<totalArenaCount; i++){
			arena = ItemsDataManager.Instance.arenaDataClass.ReturnArenaData<ArenaSelection>(arenaDataRetType.dataInfoContainer, i);
			int arenaReqCred = arena.coinCost.count;
			if(arena.LevelsToUnlock <= DashboardManager.Instance.dashboardInfo.UserProfileData.UserStats.Level && 
				currentCredAvailable >= arenaReqCred){
				haveCred = true;
				break;
			}
		}
		arena = UIManager.Instance.getArenaData <ArenaSelection> (arenaDataRetType.dataInfoContainer, DashboardManager.Instance.dashboardInfo.UserProfileData.UserStats.LastPlayedArena);
		exitingResultScreen = true;
		if(ChallengeManager.Instance.aroundTheWorldRuleManager.mode == AroundTheWorldMode.NORMAL ||
			ChallengeManager.Instance.aroundTheWorldRuleManager.mode == AroundTheWorldMode.PLAY_WITH_FRNDS){
			// Play-with-friends is switched back to normal before moving on.
			ChallengeManager.Instance.aroundTheWorldRuleManager.mode = AroundTheWorldMode.NORMAL;
			// Home with the credit boost offer only when neither the last arena nor any unlocked
			// arena is affordable; otherwise the player returns to arena selection.
			if(currentCredAvailable < arena.coinCost.count && !haveCred){
				UIManager.Instance.gameUIManager.switchToHome(true);
				UIManager.Instance.gameUIManager.mZone.topBar.mObj.SetActive(true);
				UIManager.Instance.gameUIManager.credboostManager.OnCredBoostClick();
				exitGameEndScreen();
			}else{
				UIManager.Instance.gameUIManager.showUserInfo(true);
				UIManager.Instance.onSelectArena();
				UIManager.Instance.gameUIManager.mZone.bZone.SetActive(true);
				exitResultScreen(()=>{
					UIManager.Instance.gameUIManager.hudManager.ResetHud();
				});
			}
		}else if(ChallengeManager.Instance.aroundTheWorldRuleManager.mode == AroundTheWorldMode.MARCH_TO_GLORY){
			M2GManager.Instance.m2gBracketManager.mZone.setStadium(true);
			GameAudioManager.Instance.mZone.bgMusicAudioSource.volume = 0f;
			M2GManager.Instance.m2gMapManager.gameObject.SetActive(true);
			UIManager.Instance.gameUIManager.mZone.infoPanel.playPanel.play.SetActive(false);
			// March to Glory checks only the last-played arena's cost; if it is unaffordable the
			// mode drops to normal, and the player goes home with the credit boost offer.
			if(currentCredAvailable < arena.coinCost.count){
				ChallengeManager.Instance.aroundTheWorldRuleManager.mode = AroundTheWorldMode.NORMAL;
				UIManager.Instance.gameUIManager.switchToHome(true);
				UIManager.Instance.gameUIManager.mZone.topBar.mObj.SetActive(true);
				UIManager.Instance.gameUIManager.credboostManager.OnCredBoostClick();
				GameAudioManager.Instance.mZone.bonusAudioSource.loop = false;
				GameAudioManager.Instance.mZone.bgMusicAudioSource.mute = false;
				exitGameEndScreen();
				UIManager.Instance.gameUIManager.playTopBarSlideDownAnimation();
			}else{
				exitResultScreen(()=>
				{
				});
				UIManager.Instance.gameUIManager.mZone.setGameUI(false, false, false);
				// Returning to the map passes 1 after a win and 2 after a loss.
				if(isWin == 1){
					M2GManager.Instance.m2gMapManager.onReturningAfterWinningAGame(1);
				}else if(isWin == 0){
					M2GManager.Instance.m2gMapManager.onReturningAfterLosingAGame(2);
				}
				BManager<ChallengeManager>.Instance.uiAvatarRuleManager.setAvatarMainMenu();
			}
		}
	}

	public void OnPlayAgain(){
		// Play Again always clears the play-with-friends flag before the tournament step.
		GameManager.Instance.isPWF = false;
		showTournament(OnPlayAgain_Delayed);
	}

	void DeductCurrency(){
		// Subtracts the last-played arena's entry cost in that arena's own currency type.
		ArenaSelection arena = UIManager.Instance.getArenaData <ArenaSelection> (arenaDataRetType.dataInfoContainer, DashboardManager.Instance.dashboardInfo.UserProfileData.UserStats.LastPlayedArena);
		CurrencyManager.Instance.subtractCurrency(arena.coinCost.type, arena.coinCost.count);
	}

	/// <summary>
	/// Rematch. It regenerates bank shots for the arena and picks a shot position. It then
	/// rematches only if the current arena is still affordable; otherwise it falls back to arena
	/// selection or home like OnPlayAgain_Delayed.
	/// </summary>
	void OnRematch_Delayed(){
		BankShotsManager.Instance.bankShotListGenerator(DashboardManager.Instance.dashboardInfo.UserProfileData.UserStats.LastPlayedArena);
		// Shot type selection//
		GameManager.Instance.shotPositionIndex = UnityEngine.Random.Range(0,3);

		int currentCredAvailable = DashboardManager.Instance.dashboardInfo.UserProfileData.UserStats.SoftCurrency;
		ArenaSelection arena = null;
		int totalArenaCount = ItemsDataManager.Instance.arenaDataClass.ReturnArenaData<int>(arenaDataRetType.arenaCount, 0);
		int currentLevel = DashboardManager.Instance.dashboardInfo.UserProfileData.UserStats.Level;
		bool haveCred = false;
		for(int i=0; i<totalArenaCount; i++){
			arena = ItemsDataManager.Instance.arenaDataClass.ReturnArenaData<ArenaSelection>(arenaDataRetType.dataInfoContainer, i);
			int arenaReqCred = arena.coinCost.count;
			if(arena.LevelsToUnlock <= DashboardManager.Instance.dashboardInfo.UserProfileData.UserStats.Level && 
				currentCredAvailable >= arenaReqCred){
				haveCred = true;
				break;
			}
		}
		arena = UIManager.Instance.getArenaData <ArenaSelection> (arenaDataRetType.dataInfoContainer, DashboardManager.Instance.dashboardInfo.UserProfileData.UserStats.LastPlayedArena);
		// An unaffordable arena also ends play-with-friends.
		if(currentCredAvailable < arena.coinCost.count){
			GameManager.Instance.isPWF = false;
			if(!haveCred){
				UIManager.Instance.gameUIManager.switchToHome(true);
				UIManager.Instance.gameUIManager.mZone.topBar.mObj.SetActive(true);
				UIManager.Instance.gameUIManager.credboostManager.OnCredBoostClick();
				exitGameEndScreen();
			}else{
				UIManager.Instance.gameUIManager.showUserInfo(true);
				UIManager.Instance.onSelectArena();
				UIManager.Instance.gameUIManager.mZone.bZone.SetActive(true);
				exitResultScreen(()=>
				{
					UIManager.Instance.gameUIManager.hudManager.ResetHud();
				});
			}
		}else{
			// The rematch request and its chat message go out only when the current arena is
			// affordable.
			GameManager.Instance.OnRematch();
			ChatManager.Instance.OnRematchChatSend();
		}

	}
	public void OnRematch(){
		OnRematch_Delayed();
	}

	public void levelChanged(bool increment){
		// Only records the level-up; displayLevelUpScreen acts on it at the final reward stage.
		levelIncreased = true;
	}
	public void titleChanged(bool increment){
		// Updates the top-panel title and plays the title-up screen at once.
		UIManager.Instance.gameUIManager.mZone.topPanel.changeTitle (DashboardManager.Instance.dashboardInfo.UserProfileData.UserStats.PlayerTitle);
		UIManager.Instance.levelUpManager.OnTitleUp ();
	}

	public void OnPlayTryOutCourt(){
		StartPlayinTryOutArena();
	}

	void RepositionCred(float position){

	}

	void StartPlayinTryOutArena(){
		
	}

	bool checkConditionsForFtue3rdGame(int gamesPlayed){
		// True only on exactly the third match and only if no bag purchase is recorded.
		if(gamesPlayed != 3)
			return false;
		if(PlayerPrefs.GetInt(PrefsConsts.BAGS_PURCHASED, 0) > 0)
			return false;
		return true;
	}

	void updateScoreCard(bool playerWin){
		// Hides the top panel and HUD, fills names, levels, scores and university badges, then
		// toggles each winner element for the player and the opposite for the rival.
		UIManager.Instance.gameUIManager.mZone.topPanel.mobj.SetActive (false);
		UIManager.Instance.gameUIManager.hudManager.HUDVisibility (false);
		showUniversityRelatedStaff ();
		mZone.resultScreen.userNode.userBallInfo.SetActive (true);
		mZone.resultScreen.rivalNode.userBallInfo.SetActive (true);
		mZone.resultScreen.userNode.name.text = DashboardManager.Instance.dashboardInfo.UserProfileData.UserStats.NickName.ToUpper();
		mZone.resultScreen.rivalNode.name.text = RivalData.Instance.NN.ToUpper();
		mZone.resultScreen.userNode.level.text = DashboardManager.Instance.dashboardInfo.UserProfileData.UserStats.Level + string.Empty;
		mZone.resultScreen.rivalNode.level.text = RivalData.Instance.PL + string.Empty;
		mZone.resultScreen.userNode.score.text = ScoreManager.Instance.scoreInfoUser.score + string.Empty;
		mZone.resultScreen.rivalNode.score.text = ScoreManager.Instance.scoreInfoRival.score + string.Empty;
		// The best-score badge follows the score manager's high-score flag for this match.
		mZone.resultScreen.bestScore.SetActive(ScoreManager.Instance.highScoreMade);
		mZone.resultScreen.userWonUI.SetActive (playerWin);
		mZone.resultScreen.userSpotLight.SetActive (playerWin);
		mZone.resultScreen.userNode.crown.SetActive (playerWin);
		mZone.resultScreen.userNode.winnerText.SetActive (playerWin);
		mZone.resultScreen.rivalWonUI.SetActive (!playerWin);
		mZone.resultScreen.rivalSpotLight.SetActive (!playerWin);
		mZone.resultScreen.rivalNode.crown.SetActive (!playerWin);
		mZone.resultScreen.rivalNode.winnerText.SetActive (!playerWin);
	}

	public void showUniversityRelatedStaff(){
		UniversityData playerUniv = null, rivalUniv = null;
		// Blank or whitespace-only university ids leave the data null, so that side's badge is
		// left unchanged.
		if(DashboardManager.Instance.dashboardInfo.UserProfileData.UserStats.selectedUniversityId.Trim().Length > 0){
			playerUniv = UIManager.Instance.getUnivData<UniversityData> (univDataRetType.univInfoContainer_ID, DashboardManager.Instance.dashboardInfo.UserProfileData.UserStats.selectedUniversityId);
		}
		if(RivalData.Instance.UN.Trim().Length > 0){
			rivalUniv = UIManager.Instance.getUnivData<UniversityData> (univDataRetType.univInfoContainer_ID, RivalData.Instance.UN);
		}
		// One logo bundle serves both sides; logos are loaded by university id.
		AssetBundle bundle = AssetBundleManager.Instance.getAssetBundle (DashboardManager.Instance.dashboardInfo.AssetBundleData.UniversityLogos);

		if(playerUniv != null){
			mZone.resultScreen.userNode.univColor.color = playerUniv.universityColor;
			mZone.resultScreen.userNode.univLogo.sprite = AssetBundleManager.Instance.loadAsset<Sprite>(DashboardManager.Instance.dashboardInfo.UserProfileData.UserStats.selectedUniversityId, bundle);
			mZone.resultScreen.userNode.univName.text = playerUniv.name;
		}
		if(rivalUniv != null){
			mZone.resultScreen.rivalNode.univColor.color = rivalUniv.universityColor;
			mZone.resultScreen.rivalNode.univLogo.sprite = AssetBundleManager.Instance.loadAsset<Sprite>(RivalData.Instance.UN, bundle);
			mZone.resultScreen.rivalNode.univName.text = rivalUniv.name;
		}
	}

	private GameObject credAnimVFX;
	void showCred(int cred, bool userWon){
		mZone.resultScreen.credAmount.text = cred.ToString ("#,#", CultureInfo.InvariantCulture) + string.Empty;
		// Both countdowns start together: the credit one waits two seconds and the XP one one
		// second, so they overlap.
		countdownCredCoroutine = countdownCred(mZone.resultScreen.credAmount, "", cred, userWon);
		StartCoroutine (countdownCredCoroutine);
		countdownXpCoroutine = CountdownXP();
		StartCoroutine(countdownXpCoroutine);
	}

	private float originalXpFillAmount;
	public void setXPBarFillAmount(float amount){
	}

	void showHomeBtnPanel(bool show){
		// Hiding the panel also hides the reward bag info; showing it rewires the home button.
		mZone.resultScreen.homePanel.SetActive (show);
		if(!show){
			mZone.resultScreen.bagInfo.SetActive (false);
		}
		if(show){
			// Listeners are cleared first, so repeated calls do not stack handlers.
			mZone.resultScreen.homeButton.onClick.RemoveAllListeners ();
			mZone.resultScreen.homeButton.onClick.AddListener (()=>{
				// Home goes through the tournament step first. In normal or friends mode it then
				// goes home; in March to Glory it returns to the map, passing 0 in both the win
				// and loss case.
				showTournament(()=>{
					mZone.resultScreen.bagInfo.SetActive (false);
					exitingResultScreen = true;
					GameAudioManager.Instance.playGenericSound ((Resources.Load (GameConstants.M2G_INACTIVE_NODE)) as AudioClip);
					UIManager.Instance.homeScreenDisplayManager.mZone.iconHolder.mObj.SetActive (true);
					if(ChallengeManager.Instance.aroundTheWorldRuleManager.mode == AroundTheWorldMode.NORMAL ||
						ChallengeManager.Instance.aroundTheWorldRuleManager.mode == AroundTheWorldMode.PLAY_WITH_FRNDS){
						UIManager.Instance.gameUIManager.switchToHome(true);
						UIManager.Instance.gameUIManager.mZone.topBar.mObj.SetActive(true);
						exitGameEndScreen();
					}else if(ChallengeManager.Instance.aroundTheWorldRuleManager.mode == AroundTheWorldMode.MARCH_TO_GLORY){
						M2GManager.Instance.m2gBracketManager.mZone.setStadium(true);
						GameAudioManager.Instance.mZone.bgMusicAudioSource.volume = 0f;
						M2GManager.Instance.m2gMapManager.gameObject.SetActive(true);
						UIManager.Instance.gameUIManager.mZone.infoPanel.playPanel.play.SetActive(false);
						exitResultScreen(()=>
							{
							});
						UIManager.Instance.gameUIManager.mZone.setGameUI(false, false, false);
						if(isWin == 1){
							M2GManager.Instance.m2gMapManager.onReturningAfterWinningAGame(0);
						}else if(isWin == 0){
							M2GManager.Instance.m2gMapManager.onReturningAfterLosingAGame(0);
						}
						BManager<ChallengeManager>.Instance.uiAvatarRuleManager.setAvatarMainMenu();
					}
				});
			});
		}
	}

	void exitGameEndScreen(){
		// Marks the exit, then, after the curtain, turns on the home toggle and shows the home
		// panel 0.4 seconds later.
		exitingResultScreen = true;
		exitResultScreen(()=>{
			UIManager.Instance.gameUIManager.mZone.bZone.home.GetComponent<TToggle>().isOn = true;
			Invoke("showHomePanel", 0.4f);
		});
	}

	void showHomePanel(){
		UIManager.Instance.gameUIManager.mZone.infoPanel.Home.SetActive(true);
	}

	UnityAction onComplete;
	public void exitResultScreen(UnityAction onExit = null){
		// Only one callback is held; a second exit before the curtain finishes replaces the first.
		onComplete = onExit;
		// The coroutine runs on UIManager because disableResultScreen deactivates this GameObject,
		// which would stop coroutines started here.
		UIManager.Instance.StartCoroutine (startCurtainExitAnimation ());
	}

	 IEnumerator startCurtainExitAnimation(){
		showTopButtonAtGameEnd();
		GameAudioManager.Instance.playBoostMusic((Resources.Load(GameConstants.BACKDROP_EXIT)) as AudioClip, false);
		// Only the first dependency of the background is hidden.
		mZone.resultScreen.background.GetComponent<DependentObjects> ().Dependencies [0].SetActive (false);
		mZone.resultScreen.middleLayer.SetActive (false);
		showHomeBtnPanel(false);
		disableResultScreen ();

		// Camera depth returns to 2, the value used outside the result screen.
		Camera.main.depth = 2f;
		// The exit callback runs after the 0.8 second curtain.
		yield return new WaitForSeconds (0.8f);
		if(onComplete!=null){
			onComplete();
		}
		yield return new WaitForEndOfFrame ();
		// Restores the in-game UI one frame after the callback.
		UIManager.Instance.gameUIManager.mZone.setGameUI(false, true, true);
		Invoke ("stopCurtainSlideUpAnim", 1f);
	}

	void stopCurtainSlideUpAnim(){
		disableResultScreen ();
	}

	/// <summary>
	/// Stops the animators, restores the camera depth, brings back the court and shared hoop, and
	/// deactivates this GameObject, which triggers OnDisable.
	/// </summary>
	public void disableResultScreen(){
		enableResultScreenAnimators (false);
		Camera.main.depth = 2f;
		EnvironmentManager.Instance.currentEnvObj.SetActive (true);
		EnvironmentManager.Instance.mZone.sharedHoopGameObject.SetActive (true);
		mZone.resultScreen.background.SetActive (false);
		gameObject.SetActive(false);
		mZone.showMatchResultText (true);
	}


	IEnumerator enableResultScreen(){
		// A depth of 2.48 puts the camera above its normal depth of 2 while the result screen is
		// shown.
		Camera.main.depth = 2.48f;
		mZone.resultScreen.background.SetActive (true);
		mZone.changeBG();
		enableResultScreenAnimators (true);
		// The court and hoop stay visible for 0.2 seconds while the backdrop begins animating.
		yield return new WaitForSeconds (0.2f);
		AllListeners.Instance.m2gBrandingListener.ForEach (x => x.disableM2GBranding());
		EnvironmentManager.Instance.currentEnvObj.SetActive (false);
		EnvironmentManager.Instance.mZone.sharedHoopGameObject.SetActive (false);
		// Only the winner's picture and winner tweens play; a loss plays the rival's.
		if (isWin == 1) {
			mZone.resultScreen.userNode.imageTweenObj.Play (true);
			mZone.resultScreen.userNode.winnerTweenObj.Play (true);
		} else {
			mZone.resultScreen.rivalNode.imageTweenObj.Play (true);
			mZone.resultScreen.rivalNode.winnerTweenObj.Play (true);
		}
	}

	void enableResultScreenAnimators(bool value){
		// The background, foreground and middle-layer animators are always switched together.
		mZone.resultScreen.background.GetComponent<Animator> ().enabled = value;
		mZone.resultScreen.foreground.GetComponent<Animator> ().enabled = value;
		mZone.resultScreen.middleLayer.GetComponent<Animator> ().enabled = value;
	}
}
