/*
 * Runs the find-the-rival screen between arena or March to Glory map selection and a match.
 * OnEnable disables the selection controls, starts a dot animation and hides the pause menu.
 * showCurtain then starts the showNewFTR coroutine. It fills the versus curtain with the user's
 * data and loops a searching animation until OnRivalFound sets searchingComplete, or ends the
 * search at once for isPWF outside March to Glory. It then fills the rival side, hands readiness
 * flags and waitTime to uiAvatarRuleManager, and waits for gameIsReadyToStart before reversing the
 * curtain and deactivating itself. returnToArena undoes all this by closing the hub socket and
 * restoring the map or arena UI for the current mode.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using com.quavovel.util;
using com.quavovel.bball.api;
using com.quavovel.bball.manager;
using com.quavovel.bball.play.manager;
using com.quavovel.bball.data;
using com.quavovel.bball.util;
using com.quavovel.bball.zone;
using com.quavovel.bball.listener;

namespace com.quavovel.bball.ui
{
	/// <summary>
	/// Guarantees a FindTheRivalZone on the same GameObject, so the lookup in mzone always has a
	/// component to find.
	/// </summary>
	[RequireComponent (typeof(FindTheRivalZone))]
	public class FindTheRivalManager : com.quavovel.bball.manager.BManager
	{
		/// <summary>
		/// Backing field for mzone, filled on first access.
		/// </summary>
		private FindTheRivalZone _mzone;
		/// <summary>
		/// showNewFTR sets this false before searching and its loops poll it each tick;
		/// OnRivalFound sets it true, and so does the isPWF path outside March to Glory.
		/// </summary>
		public bool searchingComplete;
		/// <summary>
		/// Seconds the curtain shows the rival before it may rise, set in OnRivalFound; it stays at
		/// its default of zero if OnRivalFound has not run.
		/// </summary>
		private float waitTime;

		public FindTheRivalManager ()
		{
		}

		/// <summary>
		/// Runs on every activation, so each search starts from these steps.
		/// </summary>
		void OnEnable ()
		{
			// Outside March to Glory with the arena selection panel open, this turns off the arena
			// controller. Otherwise it mutes the map's AudioSource. returnToArena switches them
			// back on in the WAR_ROOM and March to Glory branches.
			if(BManager < ChallengeManager > .Instance.aroundTheWorldRuleManager.mode != AroundTheWorldMode.MARCH_TO_GLORY && Singleton<UIManager>.Instance.gameUIManager.mZone.infoPanel.playPanel.ArenaSelection.activeSelf == true)
				Singleton<ArenaManager>.Instance.mZone.arenaSelection.ControllerScript.enabled = false;
			else
				Singleton<M2GManager>.Instance.m2gMapManager.GetComponent<AudioSource> ().enabled = false;

			Singleton<UIManager>.Instance.removeCredBoostPrefab ();
			mzone.setAvatarAndCamAttributes();

			// The searching sound plays only in March to Glory, 1.5 seconds after the screen
			// opens.
			if(BManager < ChallengeManager > .Instance.aroundTheWorldRuleManager.mode == AroundTheWorldMode.MARCH_TO_GLORY)
				Invoke ("playSearchingSound",1.5f); 
				
			invokeAnimateSearching();
			mzone.cancelButton.SetActive(false);
			Singleton<UIManager>.Instance.gameUIManager.mZone.pMPanel.pauseMenu.SetActive(false);
			// Sets the user's ball rarity strip from the selected ball id before the curtain is
			// shown.
			FindTheRivalZone.NewCurtain newCurtain = mzone.newCurtain;
			BallInfo ballInfo = Singleton<EnvironmentManager>.Instance.mZone.stashItemManager.getBallData ((Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.UserStats.SelectedBallId));
			showRarityLine (ballInfo, newCurtain.userBallInfo.rarityLine);
		}

		/// <summary>
		/// Stops whichever find-rival clip is playing and restores the pause menu that OnEnable
		/// hid.
		/// </summary>
		void OnDisable()
		{
			Singleton<GameAudioManager>.Instance.stopFindRivalSFX();
			Singleton<UIManager>.Instance.gameUIManager.mZone.pMPanel.pauseMenu.SetActive(true);
			mzone.cancelButton.SetActive(false);
		}

		/// <summary>
		/// Runs once for the component's lifetime. It blanks both score labels, shows the nickname,
		/// hides the power meter and writes the user's level.
		/// </summary>
		void Start ()
		{
			Singleton<UIManager>.Instance.gameUIManager.hudManager.hZone.practicePlayerInfo.score.text = string.Empty.ToString();
			Singleton<UIManager>.Instance.gameUIManager.hudManager.hZone.playerInfo.playerScore.text = string.Empty.ToString();
			Singleton<UIManager>.Instance.gameUIManager.showNickName ();
			BManager <GameManager>.Instance.hidePowerMeter();
			mzone.playerInfo.Level_No.text = Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.UserStats.Level.ToString ();
		}
		/// <summary>
		/// Called by name through Invoke in OnEnable, so renaming it silently breaks the delayed
		/// call.
		/// </summary>
		void playSearchingSound(){
			Singleton<GameAudioManager>.Instance.playFindRivalSFX(Resources.Load(GameConstants.FTRSEARCHING_Sound) as AudioClip);//SEARCH THE RIVAL
		}

		/// <summary>
		/// Lazy accessor. Every other method reaches the zone through it, so it also works before
		/// Start or Awake have cached anything.
		/// </summary>
		public FindTheRivalZone mzone {
			get {
				if (_mzone == null) {
					_mzone = GetComponent <FindTheRivalZone> ();
				}
				return _mzone;
			}
		}

		/// <summary>
		/// Adds one dot per call and clears at five characters. The label goes "", ".", "..",
		/// "...", "....", then "....." becomes "" in the same call, so zero to four dots show. At
		/// the 0.2 second repeat a full cycle takes one second.
		/// </summary>
		void animateSearchingIndicator ()
		{
			mzone.rivalInfo.dots.text += ".";
			if (mzone.rivalInfo.dots.text.Length >= 5) {
				mzone.rivalInfo.dots.text = string.Empty;
			}
		}

		void invokeAnimateSearching ()
		{
			mzone.rivalInfo.Searching.text = "SEARCHING..";
			
			// Guard against a second repeating invoke when the object is re-enabled. Two repeats
			// would add dots twice as fast.
			if (IsInvoking ("animateSearchingIndicator"))
				return; 
			InvokeRepeating ("animateSearchingIndicator", 0f, 0.2f);
		}

		/// <summary>
		/// Leaves the search and returns the player to where they came from, based on
		/// aroundTheWorldRuleManager.mode. Modes other than March to Glory and WAR_ROOM only get
		/// the decline-mode reset and the background step.
		/// </summary>
		public void returnToArena ()
		{
			Singleton<FBFriendManager>.Instance.pwfChalDeclineMode = PwfChallengeDeclineMode.NONE;
			// Re-shows the arena background that showNewFTR hides for FTUE 0 in WAR_ROOM. Here the
			// check covers every mode except March to Glory.
			if ((Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.UserStats.FTUE == 0) && BManager<ChallengeManager>.Instance.aroundTheWorldRuleManager.mode != AroundTheWorldMode.MARCH_TO_GLORY)
				Singleton<ArenaManager>.Instance.GetComponent<ArenaBgController>().parentObj.SetActive(true);
			
			if(BManager<ChallengeManager>.Instance.aroundTheWorldRuleManager.mode == AroundTheWorldMode.MARCH_TO_GLORY)
			{
				Singleton<M2GManager>.Instance.m2gBracketManager.mZone.setStadium(true);
				Singleton<SocketManager>.Instance.isHubSocketClosedManually = true;
				Singleton<SocketManager>.Instance.disconnectSocketConnection(Singleton<SocketManager>.Instance.mpHubSocket);
				BManager <GameManager>.Instance.clearMPData();
				Camera.main.depth = 2;

				// Stops showNewFTR and its helper coroutines on this component, which ends any
				// running search loop, before the curtain is hidden.
				StopAllCoroutines();
				BManager<ChallengeManager>.Instance.uiAvatarRuleManager.StopAllCoroutines();
				BManager<ChallengeManager>.Instance.uiAvatarRuleManager.setAvatarReturnToArena();

				mzone.newCurtain.self.SetActive (false);

				// Brings the map back and re-enables its back, leaderboard and ticket buttons,
				// then unmutes the map audio that OnEnable muted.
				Singleton <M2GManager>.Instance.m2gMapManager.gameObject.SetActive(true);
				Singleton<UIManager>.Instance.gameUIManager.SetActive (false);
				Singleton<M2GManager>.Instance.m2gMapManager.populateNodes();
				Singleton <UIManager>.Instance.gameUIManager.mZone.infoPanel.playPanel.FindTheRival.SetActive(false);
				Singleton <UIManager>.Instance.gameUIManager.mZone.pMPanel.pauseMenu.SetActive(false);

				Singleton<M2GManager>.Instance.m2gMapManager.mZone.backButton.interactable = true;
				Singleton<M2GManager>.Instance.m2gMapManager.mZone.LeaderBoardButton.GetComponent<BButton>().interactable = true;
				Singleton<M2GManager>.Instance.m2gTicketManager.mZone.ticketBtn.interactable = true;

				Singleton<M2GManager>.Instance.m2gMapManager.GetComponent<AudioSource> ().enabled = true;
			}

			else if(BManager < ChallengeManager > .Instance.aroundTheWorldRuleManager.mode == AroundTheWorldMode.WAR_ROOM)
			{
				Singleton < ArenaManager > .Instance.mZone.arenaSelection.ControllerScript.enabled = true;
				BManager < ChallengeManager >.Instance.uiAvatarRuleManager.hide3d = false;
				Singleton <UIManager>.Instance.gameUIManager.mZone.infoPanel.playPanel.ArenaSelection.GetComponent < ArenaManager > ().mZone.scrollRect.SetActive (true);
				Singleton <UIManager>.Instance.gameUIManager.mZone.infoPanel.playPanel.ArenaSelection.GetComponent < ArenaManager > ().mZone.Button.SetActive (true);

				GameUIZone gameUIZone = Singleton<UIManager>.Instance.gameUIManager.mZone;
				Singleton<UIManager>.Instance.gameUIManager.showUserInfo (true);
				gameUIZone.infoPanel.playPanel.FindTheRival.SetActive(false);
				gameUIZone.pMPanel.menuPanel.SetActive(false);
				gameUIZone.infoPanel.playPanel.ArenaSelection.SetActive(true);

				Singleton < UIManager >.Instance.gameUIManager.hudManager.ResetHud ();
				gameUIZone.setGameUI (false);
				Singleton <SocketManager> .Instance.isHubSocketClosedManually = true;
				Singleton <SocketManager> .Instance.disconnectSocketConnection (Singleton <SocketManager> .Instance.mpHubSocket);
				BManager <GameManager>.Instance.clearMPData();
				Camera.main.depth = 2;
				// selectArena runs after clearMPData in this branch, so it sees the multiplayer
				// data already cleared.
				Singleton < ArenaManager > .Instance.selectArena ();
				StopAllCoroutines ();
				BManager < ChallengeManager >.Instance.uiAvatarRuleManager.StopAllCoroutines ();
				BManager < ChallengeManager >.Instance.uiAvatarRuleManager.setAvatarReturnToArena ();
				mzone.newCurtain.self.SetActive (false);

				Singleton < UIManager >.Instance.MakeUICanvasOverlayMode (true, float.NegativeInfinity);
				Singleton < EnvironmentManager >.Instance.mZone.sharedHoopGameObject.SetActive (true);

				Singleton<GameAudioManager>.Instance.playMainMenuMusic ();
				Singleton<GameAudioManager>.Instance.mZone.bgMusicAudioSource.mute = false;

			}
		}

		/// <summary>
		/// Switches from searching to found. It cancels the repeating dot animation, swaps the
		/// searching clip for the opponent-found clip and blanks both searching labels. It then
		/// writes the player and rival names and levels into the zone and the in-game HUD.
		/// </summary>
		public void showInfoPlayers (GameType type)
		{
			CancelInvoke ("animateSearchingIndicator");
			Singleton<GameAudioManager>.Instance.stopFindRivalSFX();
			Singleton<GameAudioManager>.Instance.playFindRivalSFX(Resources.Load(GameConstants.OPPONENTFOUND_Sound) as AudioClip);// OPPONENT FOUND
			mzone.rivalInfo.dots.text = string.Empty;
			mzone.rivalInfo.Searching.text = string.Empty;
			Singleton<UIManager>.Instance.gameUIManager.showNickName();
			mzone.playerInfo.Level_No.text = Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.UserStats.Level.ToString ();
			mzone.rivalInfo.Rival_Name.text = Singleton<RivalData>.Instance.NN.ToUpper ();
			mzone.rivalInfo.Level_No.text = Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.UserStats.Level.ToString ();
			Singleton<UIManager>.Instance.gameUIManager.hudManager.showUniversityRelatedStaff ();
			Singleton<UIManager>.Instance.gameUIManager.hudManager.hZone.rivalInfo.rivalName_InGame.text = Singleton<RivalData>.Instance.NN.ToUpper ();
		}

		/// <summary>
		/// Blanks the versus labels so a later search does not show the previous rival.
		/// </summary>
		public void clearHUD_Versus ()
		{
			
			mzone.playerInfo.Level_No.text = string.Empty;
			mzone.rivalInfo.Rival_Name.text = string.Empty;
			mzone.rivalInfo.Level_No.text = string.Empty;
			mzone.rivalInfo.dots.text += string.Empty;
		}

		/// <summary>
		/// Entry point for the curtain. It takes the top panel canvas out of overlay, plays the
		/// backdrop clip for the mode, activates and recolours the curtain, then starts showNewFTR.
		/// </summary>
		public void showCurtain (){
			
			Singleton<UIManager>.Instance.setTopPanelCanvalToOverlay (false);

			//Play backdrop SFX
			if(BManager < ChallengeManager > .Instance.aroundTheWorldRuleManager.mode == AroundTheWorldMode.MARCH_TO_GLORY)
				Singleton<GameAudioManager>.Instance.playBoostMusic(Resources.Load(GameConstants.BACKDROP_ENTER_M2G_VERSUS) as AudioClip,false);//BACKDROP_ENTER - M2G
			else
				Singleton<GameAudioManager>.Instance.playBoostMusic(Resources.Load(GameConstants.BACKDROP_ENTER_NORMAL) as AudioClip,false);//BACKDROP_ENTER - NORMALGAME

			mzone.newCurtain.self.SetActive (true);
			mzone.changeBG ();
			BManager <ChallengeManager>.Instance.teamManager.mZone.userAvatar.GetComponent < PlayerAvatarZone > ().dribbleBallAudioController.setVolume ();
			StartCoroutine (showNewFTR ());
		}

		/// <summary>
		/// Main curtain sequence. It resets the readiness flags, prepares the user side, waits
		/// through a canvas mode change, then searches until searchingComplete. Next it shows the
		/// rival, hands waitTime and rivalFound to uiAvatarRuleManager and waits for
		/// gameIsReadyToStart before reversing.
		/// </summary>
		IEnumerator showNewFTR ()
		{
			// Both flags start false, so uiAvatarRuleManager sees neither a raisable curtain nor a
			// ready game until this coroutine sets them.
			BManager<ChallengeManager>.Instance.uiAvatarRuleManager.curtainIsReadyToRaise = false;
			BManager<ChallengeManager>.Instance.uiAvatarRuleManager.gameIsReadyToStart = false;
			UniversityData userUnivData = null, rivalUnivData = null;
			Singleton<UIManager>.Instance.gameUIManager.hudManager.HUDVisibility (false);
			if (Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.UserStats.selectedUniversityId.Trim().Length > 0) {
				userUnivData = Singleton<UIManager>.Instance.getUnivData<UniversityData> (univDataRetType.univInfoContainer_ID, Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.UserStats.selectedUniversityId);
			}
			// Hides the user and rival panels and clears rival texts before repopulating, so
			// leftovers from an earlier match never flash.
			RefreshNewCurtainData ();
			FindTheRivalZone.NewCurtain newCurtain = mzone.newCurtain;
			userUnivData = Singleton<UIManager>.Instance.getUnivData<UniversityData> (univDataRetType.univInfoContainer_ID, Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.UserStats.selectedUniversityId);
			ChangeTextsAlpha_Back (newCurtain);
			// Takes the UI canvas out of overlay mode for 1.2 seconds (0.5 + 0.7) and then
			// restores it. In WAR_ROOM with FTUE 0 the arena background is hidden partway through.
			Singleton<UIManager>.Instance.MakeUICanvasOverlayMode (false, float.NegativeInfinity);
			yield return new WaitForSeconds (0.5f);
			if ((Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.UserStats.FTUE == 0) && BManager<ChallengeManager>.Instance.aroundTheWorldRuleManager.mode == AroundTheWorldMode.WAR_ROOM)
				Singleton<ArenaManager>.Instance.GetComponent<ArenaBgController>().parentObj.SetActive(false);
			yield return new WaitForSeconds (0.7f);
			Singleton<UIManager>.Instance.MakeUICanvasOverlayMode (true, float.NegativeInfinity);
			ProfileData profileData = Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData;
			string baseURL = Singleton<DashboardManager>.Instance.dashboardInfo.AssetBundleData.UniversityLogos;
			// Logos are loaded from this bundle by university id, both for the user and for the
			// rival and flicker logos below.
			AssetBundle bundle = Singleton<AssetBundleManager>.Instance.getAssetBundle (baseURL);
			newCurtain.userInfo.Self.SetActive (true);
			newCurtain.userBallInfo.Self.SetActive (true);
			newCurtain.prizeDescrp.SetActive(true);
			newCurtain.userInfo.univLogo.SetActive (true);
			newCurtain.rivalInfo.univLogo.SetActive (true);
			newCurtain.ArenaTitle.SetActive (true);
			newCurtain.PrizeAmount.SetActive (true);
			newCurtain.PrizeIcon.SetActive(true);
			newCurtain.rivalInfo.Self.SetActive (true);
			newCurtain.searching.SetActive (true);
			newCurtain.searching.text = "SEARCHING...";
			newCurtain.userInfo.Name.text = profileData.UserStats.NickName.ToUpper ();
			newCurtain.userInfo.Level_No.text = profileData.UserStats.Level.ToString ();
			newCurtain.userInfo.Univ.text = userUnivData.name.ToUpper();
			newCurtain.userBallInfo.Name.text = profileData.UserStats.UserBall.heading.ToUpper ();
			newCurtain.userBallInfo.Level_No.text = profileData.UserStats.UserBall.level.ToString ();
			newCurtain.userInfo.univLogo.sprite = bundle.LoadAsset<Sprite> (profileData.UserStats.selectedUniversityId);
			newCurtain.ArenaTitle.text = Singleton<UIManager>.Instance.getArenaData<ArenaSelection> (arenaDataRetType.dataInfoContainer, profileData.UserStats.LastPlayedArena).title.ToString ();
			newCurtain.rivalInfo.proPic.texture = Resources.Load ("DefaultProfile_Big") as Texture;
			Singleton<UIManager>.Instance.gameUIManager.gameEndManager.mZone.resultScreen.rivalNode.proPic.texture = Resources.Load ("DefaultProfile_Big") as Texture;
			// "#,#" with the invariant culture groups thousands with commas: a prize of 12500
			// shows as "12,500". A count of 0 gives an empty string with this format.
			if(BManager < ChallengeManager > .Instance.aroundTheWorldRuleManager.mode != AroundTheWorldMode.MARCH_TO_GLORY)
				newCurtain.PrizeAmount.text = Singleton<UIManager>.Instance.getArenaData<ArenaSelection> (arenaDataRetType.dataInfoContainer, profileData.UserStats.LastPlayedArena).winningPrizeInfo.count.ToString ("#,#", System.Globalization.CultureInfo.InvariantCulture);
			else
			{
				// In March to Glory the prize comes from the current match properties, and the map
				// is hidden while the curtain is up.
				newCurtain.PrizeAmount.text = string.Empty + Singleton<M2GManager>.Instance.m2gMapManager.m2gCurrentMatchProperties.MatchPrize;
				Singleton<M2GManager>.Instance.m2gMapManager.gameObject.SetActive(false);
			}
			searchingComplete = false;
			UnityEngine.UI.Image univLogo = newCurtain.rivalInfo.univLogo;
			// Collects every university id so the non March to Glory search can flash random
			// logos.
			UniversityData[] univArray = Singleton<UIManager>.Instance.getUnivData<UniversityData[]> (univDataRetType.univArray, -1);
			string[] univIDs = new string[univArray.Length];
			for (int i = 0; i < univArray.Length; i++)
				univIDs [i] = univArray [i].id;
			// In March to Glory the rival logo is fixed to the playable node's university and only
			// the text animates.
			if(BManager < ChallengeManager > .Instance.aroundTheWorldRuleManager.mode == AroundTheWorldMode.MARCH_TO_GLORY)
			{
				GameObject node = Singleton<M2GManager>.Instance.m2gMapManager.getPlayableNode();
				string univID = node.GetComponent < M2GUnivPrefabManager > ().uData.id;
				univLogo.sprite = bundle.LoadAsset<Sprite> (univID);
				int dotsCount = 0;
				string dots = string.Empty;
				// The label lags the dots string by one step. It shows "SEARCHING", ".", "..",
				// "..." (after SEARCHING), then dotsCount reaches 4 and resets, so four states
				// cycle every second at 0.25 s.
				while (!searchingComplete) {
					newCurtain.searching.text = "SEARCHING" + dots;
					dots = string.Empty;
					for(int i = 0; i <= dotsCount; i++)
						dots += ".";
					dotsCount++;
					if(dotsCount == 4)
					{
						dotsCount = 0;
						dots = string.Empty;
					}
					yield return new WaitForSeconds (0.25f);
				}
			}
			else
			{
				// Outside March to Glory a PWF match skips the loop entirely. Otherwise a random
				// university logo replaces the rival logo every 0.4 seconds until OnRivalFound
				// ends the search. Random.Range with ints excludes the upper bound, so the index
				// stays within univIDs.
				if(BManager < GameManager > .Instance.isPWF) searchingComplete = true;
				while (!searchingComplete) {
					univLogo.sprite = bundle.LoadAsset<Sprite> (univIDs[UnityEngine.Random.Range(0, univIDs.Length)]);
					yield return new WaitForSeconds (0.4f);
				}
			}
			newCurtain.searching.SetActive (false);
			// rivalUnivData stays null when the RivalData UN value is blank. This skips the rival
			// university name, colour lerp and logo below.
			if (Singleton<RivalData>.Instance.UN.Trim().Length > 0) {
				rivalUnivData = Singleton<UIManager>.Instance.getUnivData<UniversityData> (univDataRetType.univInfoContainer_ID, Singleton<RivalData>.Instance.UN);
			}

			newCurtain.rivalInfo.Level_Text.text = string.Empty + "LVL";
			newCurtain.rivalInfo.Self.SetActive (true);
			newCurtain.rivalBallInfo.Self.SetActive (true);
			newCurtain.rivalInfo.Name.text = Singleton<RivalData>.Instance.NN.ToUpper ();
			newCurtain.rivalInfo.Level_No.text = Singleton<RivalData>.Instance.PL.ToString ();
			// In THREE_POINTER_CHALLENGE uiAvatarRuleManager.waitTime is also left as it was.
			if(BManager < ChallengeManager > .Instance.aroundTheWorldRuleManager.mode != AroundTheWorldMode.THREE_POINTER_CHALLENGE) // in 3-pointer challenge we can not show Rival Avatar & rival's current nba team
			{
				newCurtain.rivalInfo.proPic.gameObject.SetActive (true);
				StartCoroutine (getRivalProPic (newCurtain));
				if (rivalUnivData != null) {
					newCurtain.rivalInfo.Univ.text = rivalUnivData.name.ToUpper();
					StartCoroutine (changeRivalColorInLerp (rivalUnivData.universityColor));
					univLogo.sprite = bundle.LoadAsset<Sprite> (Singleton<RivalData>.Instance.UN);
				}
				BallInfo ballInfo = Singleton<EnvironmentManager>.Instance.mZone.stashItemManager.getBallData ((Singleton<RivalData>.Instance.sbID));
				showRarityLine (ballInfo, newCurtain.rivalBallInfo.rarityLine);
				newCurtain.rivalBallInfo.Name.text = ballInfo.heading.ToUpper ();
				newCurtain.rivalBallInfo.Level_No.text = string.Empty + Singleton<RivalData>.Instance.BL;
				BManager<ChallengeManager>.Instance.uiAvatarRuleManager.waitTime = waitTime;
			}
			// Tells uiAvatarRuleManager a rival is in place, which happens in every mode.
			BManager<ChallengeManager>.Instance.uiAvatarRuleManager.rivalFound = true;

			// waitTime is split in two halves. With 3.5 seconds, ChangeTextsAlpha starts after
			// 1.75 seconds and curtainIsReadyToRaise becomes true 1.75 seconds later.
			yield return new WaitForSeconds (waitTime * 0.5f);
			StartCoroutine (ChangeTextsAlpha (newCurtain, waitTime * 0.5f));

			yield return new WaitForSeconds (waitTime * 0.5f);
			BManager<ChallengeManager>.Instance.uiAvatarRuleManager.curtainIsReadyToRaise = true;
			// Sets curtainIsReadyToRaise again every frame until uiAvatarRuleManager sets
			// gameIsReadyToStart, so the flag reads true whenever it is checked during the wait.
			while (!BManager<ChallengeManager>.Instance.uiAvatarRuleManager.gameIsReadyToStart) {
				BManager<ChallengeManager>.Instance.uiAvatarRuleManager.curtainIsReadyToRaise = true;
				yield return null;
			}

			// Teardown: it enables branding listeners, hides every curtain panel and plays the
			// exit clip and reverse animation. stopCurtainSlideUpAnim runs at 0.5 s and hideFTRM
			// at 1.5 s; deactivating the object runs OnDisable.
			Singleton<AllListeners>.Instance.m2gBrandingListener.ForEach (x => x.enableM2GBranding ());
			newCurtain.userInfo.Self.SetActive (false);
			newCurtain.rivalInfo.Self.SetActive (false);
			newCurtain.rivalBallInfo.Self.SetActive (false);
			newCurtain.userBallInfo.Self.SetActive (false);
			newCurtain.ArenaTitle.SetActive (false);
			newCurtain.PrizeAmount.SetActive (false);
			newCurtain.prizeDescrp.SetActive(false);
			newCurtain.PrizeIcon.SetActive(false);
			BManager<ChallengeManager>.Instance.uiAvatarRuleManager.allowCameraDepthChange = true;

			Singleton<GameAudioManager>.Instance.playBoostMusic(Resources.Load(GameConstants.BACKDROP_EXIT) as AudioClip,false); // BACKDROP_EXIT
			mzone.newCurtain.animator.Play ("FTR_NewScreenReverse");
			mzone.newCurtain.self.GetComponent < Animator > ().Play ("FTR_NewScreenReverse");
			Invoke ("stopCurtainSlideUpAnim", 0.5f);
			Invoke ("hideFTRM", 1.5f);
			Singleton<EnvironmentManager>.Instance.currentEnvObj.SetActive (true);
		}

		/// <summary>
		/// Picks the rarity strip sprite: COMMON uses index 0, EPIC index 1, RARE index 2. Any
		/// other type leaves the image's sprite unchanged. rarityLines needs at least three
		/// entries.
		/// </summary>
		void showRarityLine (BallInfo info, Image img)
		{
			FindTheRivalZone.NewCurtain newCurtain = mzone.newCurtain;
			switch (info.type) {
			case CardType.COMMON:
				img.sprite = mzone.rarityLines [0];
				img.sprite = mzone.rarityLines [0];
				break;
			case CardType.EPIC:
				img.sprite = mzone.rarityLines [1];
				img.sprite = mzone.rarityLines [1];
				break;
			case CardType.RARE:
				img.sprite = mzone.rarityLines [2];
				img.sprite = mzone.rarityLines [2];
				break;
			default:
				break;
			}
		}

		IEnumerator ChangeTextsAlpha (FindTheRivalZone.NewCurtain newCurtain, float timer)
		{
			yield return new WaitForSeconds (0.01f);
		}

		/// <summary>
		/// Restores full opacity on every curtain text and image before the curtain is shown.
		/// Names, logos, pictures and prize items get opaque white; both ball panel backgrounds get
		/// alpha 0.7.
		/// </summary>
		void ChangeTextsAlpha_Back (FindTheRivalZone.NewCurtain newCurtain)
		{
			FindTheRivalZone.NewCurtain.PlayerInfo userInfo = newCurtain.userInfo;
			FindTheRivalZone.NewCurtain.PlayerInfo rivalInfo = newCurtain.rivalInfo;
			FindTheRivalZone.NewCurtain.BallInfo userBallInfo = newCurtain.userBallInfo;
			FindTheRivalZone.NewCurtain.BallInfo rivalBallInfo = newCurtain.rivalBallInfo;
			userInfo.Name.color = new Color (1f, 1f, 1f, 1f);
			userInfo.Univ.color = new Color (1f, 1f, 1f, 1f);
			userInfo.proPic.color = new Color (1f, 1f, 1f, 1f);
			userInfo.univLogo.color = new Color (1f, 1f, 1f, 1f);
			rivalInfo.Name.color = new Color (1f, 1f, 1f, 1f);
			rivalInfo.Univ.color = new Color (1f, 1f, 1f, 1f);
			rivalInfo.proPic.color = new Color (1f, 1f, 1f, 1f);
			rivalInfo.univLogo.color = new Color (1f, 1f, 1f, 1f);
			userBallInfo.Name.color = new Color (1f, 1f, 1f, 1f);
			userBallInfo.panelBG.color = new Color (1f, 1f, 1f, 0.7f);
			rivalBallInfo.Name.color = new Color (1f, 1f, 1f, 1f);
			rivalBallInfo.panelBG.color = new Color (1f, 1f, 1f, 0.7f);
			newCurtain.PrizeAmount.color = new Color (1f, 1f, 1f, 1f);
			newCurtain.PrizeIcon.color = new Color (1f, 1f, 1f, 1f);
			newCurtain.ArenaTitle.color = new Color (1f, 1f, 1f, 1f);
			newCurtain.prizePoolText.color = new Color (1f, 1f, 1f, 1f);
		}

		/// <summary>
		/// Loads the rival picture from RivalData's URL into both the curtain and the result
		/// screen. With no URL or a download error, the default texture set in showNewFTR stays.
		/// </summary>
		IEnumerator getRivalProPic (FindTheRivalZone.NewCurtain NewCurtain)
		{
			string rivalProPicURL = Singleton<RivalData>.Instance.proPic_URL;
			if (string.IsNullOrEmpty (rivalProPicURL))
				yield break;
			WWW www_proPic = new WWW (rivalProPicURL);
			yield return www_proPic;
			if (www_proPic.error == null) {
				NewCurtain.rivalInfo.proPic.texture = www_proPic.texture;
				Singleton<UIManager>.Instance.gameUIManager.gameEndManager.mZone.resultScreen.rivalNode.proPic.texture = www_proPic.texture;
			}
		}

		/// <summary>
		/// Each frame moves the colour by a fraction Time.deltaTime of the remaining gap for about
		/// 5 seconds. At 60 fps that is 1/60 per frame over 300 frames, leaving about 0.65% of the
		/// original difference.
		/// </summary>
		IEnumerator changeRivalColorInLerp (Color destColor)
		{
			FindTheRivalZone.NewCurtain newCurtain = mzone.newCurtain;
			Image univColor = newCurtain.rivalInfo.univColor;
			float timer = 5;
			while (timer >= 0) {
				univColor.color = Color.Lerp (univColor.color, destColor, Time.deltaTime);
				timer -= Time.deltaTime;
				yield return new WaitForEndOfFrame ();
			}
		}

		/// <summary>
		/// Invoked 0.5 seconds after the reverse animation starts. It halts the curtain animator
		/// and hides the curtain.
		/// </summary>
		private void stopCurtainSlideUpAnim ()
		{
			mzone.newCurtain.animator.Stop ();
			mzone.newCurtain.self.SetActive (false);
		}

		/// <summary>
		/// Invoked 1.5 seconds after the reverse starts. Deactivating the object runs OnDisable,
		/// which stops the SFX and restores the pause menu.
		/// </summary>
		private void hideFTRM ()
		{
			gameObject.SetActive (false);
		}

		/// <summary>
		/// Ends the search loops in showNewFTR on their next tick and sets how long the rival is
		/// shown: 3.5 seconds against a bot, 2.0 otherwise.
		/// </summary>
		public void OnRivalFound ()
		{
			searchingComplete = true;
			UniversityData userUnivData = Singleton<UIManager>.Instance.getUnivData<UniversityData> (univDataRetType.univInfoContainer_ID, Singleton<RivalData>.Instance.UN);
			waitTime = 3.5f;
			if (!Singleton<TimerController>.Instance.isBOT) {
				waitTime = 2.0f;
			}
		}

		/// <summary>
		/// Resets the curtain before each search. Both colour bars start with the user's university
		/// colour, and changeRivalColorInLerp later moves the rival bar toward the rival's colour;
		/// rival labels and the searching text are blanked.
		/// </summary>
		void RefreshNewCurtainData ()
		{
			FindTheRivalZone.NewCurtain curtainZone = mzone.newCurtain;
			curtainZone.userInfo.Self.SetActive (false);
			curtainZone.userBallInfo.Self.SetActive (false);
			curtainZone.userInfo.univLogo.SetActive (false);
			UniversityData userUnivData = Singleton<UIManager>.Instance.getUnivData<UniversityData> (univDataRetType.univInfoContainer_ID, Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.UserStats.selectedUniversityId);
			curtainZone.userInfo.univColor.color = userUnivData.universityColor;
			curtainZone.rivalInfo.univColor.color = userUnivData.universityColor;
			curtainZone.prizeDescrp.SetActive(false);
			curtainZone.rivalBallInfo.Self.SetActive (false);
			curtainZone.rivalInfo.univLogo.SetActive (false);
			curtainZone.rivalInfo.proPic.SetActive (false);
			curtainZone.rivalInfo.Name.text = string.Empty;
			curtainZone.rivalInfo.Level_Text.text = string.Empty;
			curtainZone.rivalInfo.Level_No.text = string.Empty;
			curtainZone.rivalInfo.Univ.text = string.Empty;
			curtainZone.searching.text = string.Empty;
		}
	}
}
