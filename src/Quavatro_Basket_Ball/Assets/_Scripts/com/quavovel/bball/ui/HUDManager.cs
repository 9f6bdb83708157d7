/*
 * Drives the in-game basketball HUD: player names, logos, university colors, scores, timer, a shot
 * power meter and a boost/streak meter. The component registers itself with AllListeners in Start,
 * OnEnable and OnGameStart, then receives score, shot, timer and game-status callbacks that write
 * into the HudZone cached from the same GameObject. A shot flows through shotStarted (fillToPeak)
 * and drainPowerMeter, while expectedRotationalVelocityCalculated refreshes the meter on every
 * call; updateShotMeterRotation and allowPowerMeterDrain coordinate these. The streak meter fills
 * in fillStreakMeter when boostStarted reports progress, arms a boost button when full, and is
 * emptied over the boost duration by drainStreakMeter, whose running enumerators are kept so a
 * second boost can restart them.
 */
namespace com.quavovel.bball.ui {
	using System;
	using System.Collections;
	using System.Collections.Generic;

	using UnityEngine;
	using UnityEngine.UI;

	using com.quavovel.bball.api;
	using com.quavovel.bball.data;
	using com.quavovel.bball.listener;
	using com.quavovel.bball.manager;
	using com.quavovel.bball.play.manager;
	using com.quavovel.bball.util;
	using com.quavovel.bball.zone;
	using com.quavovel.util;

	/// <summary>
	/// Implements the score, timer, audio, game-status and shot listener interfaces so the shared
	/// AllListeners lists can push events to this HUD; OnGameEnd and BoostHandler return the meter
	/// state to its start values.
	/// </summary>
	public class HUDManager: BManager , ScoreChangeListener , IGamePlayTimerController , AudioChangeListener , IGameStatus, ShotListener {
		/// <summary>
		/// Set to true by fillStreakMeter when the computed step exceeds 1 while the meter image is
		/// already full, and back to false when a visible fill animation starts.
		/// </summary>
		public bool isStrickfull = false;
		/// <summary>
		/// Weight on the difficulty term of the perfect-shot zone's vertical scale in
		/// expectedRotationalVelocityCalculated; angleChanged overwrites it from the debug slider.
		/// </summary>
		private float ballSlider = 5f;
		/// <summary>
		/// Weight on the velocity term of that same scale formula; swipeAngleChanged overwrites it.
		/// </summary>
		public float distanceSlider = 1f;
		private HudZone _hZone;
		/// <summary>
		/// Fetches the HudZone on this GameObject on first access and reuses it; every HUD widget
		/// below is reached through it, so the component must sit on the same object.
		/// </summary>
		public HudZone hZone {
			get {
				if(_hZone == null) {
					_hZone = GetComponent<HudZone>();
				}
				
				return _hZone;
			}
		}
		/// <summary>
		/// Held true while drainStreakMeter or emptyStreakMeter runs for that side; boostStarted
		/// refuses non-BOOST fills while it is set, so new points cannot refill a draining bar.
		/// </summary>
		public bool userStreakBarFull = false;
		public bool rivalStreakBarFull = false;

		/// <summary>
		/// Streak counts turned into a fill fraction in fillStreakMeter; both are zeroed in
		/// OnGameEnd, and rivalPoints also when the rival meter is emptied.
		/// </summary>
		private int userPoints = 0;
		private int rivalPoints = 0;

		/// <summary>
		/// Makes the first-match arrow hint appear at most once per component instance.
		/// </summary>
		private bool isTapTextShown = false;

		/// <summary>
		/// Source of difficultyModifierForce for the perfect-shot zone size; accuracyChanged does
		/// nothing while this is null.
		/// </summary>
		public PlayerShotCalculator playershotcal;

		/// <summary>
		/// Timer and game-status registrations happen once here and are not removed by this class,
		/// unlike the score and shot listeners toggled in OnEnable and OnDisable.
		/// </summary>
		void Start() {
			AllListeners.Instance.Add<IGamePlayTimerController>(AllListeners.Instance.gamePlayTimerListeners, this);
			AllListeners.Instance.Add<IGameStatus>(AllListeners.Instance.gameStatusListeners, this);
		}

		// setStartMessaging.
		public IEnumerator setStartMessaging(bool showMsg) {
			// Blanks the timer label with a single space before the start message; it is reached
			// through UIManager's hudManager rather than this instance's hZone.
			UIManager.Instance.gameUIManager.hudManager.hZone.timerInfo.timer.text = " ";
			// showMsg true shows the start banner at once (or hides it in tutorial mode); showMsg
			// false waits two seconds and then hides it.
			if(showMsg) {
				if(BManager<GameManager>.Instance.mode != GameMode.TUTORIAL) {
					hZone.gameStartMsg.SetActive(true);
					
					// The countdown sounds are skipped only when the sound volume is exactly zero.
					if(GameAudioManager.Instance.getSoundVolume() != 0f){
						StartCoroutine("playStartMessagingSound");
					}
				} else {
					hZone.gameStartMsg.SetActive(false);
				}
			} else {
				yield return new WaitForSeconds(2f);

				hZone.gameStartMsg.SetActive(false);
			}
			yield return 0;
		}

		//playStartMessagingSound.
		public IEnumerator playStartMessagingSound() {
			// Plays the AudioSources on the banner's first three children at about 0.3 s, 1.2 s
			// and 2.2 s after start; the banner needs at least three children, each with an
			// AudioSource.
			yield return new WaitForSeconds(0.3f);
			hZone.gameStartMsg.transform.GetChild(0).GetComponent<AudioSource>().Play();
			yield return new WaitForSeconds(0.9f);
			hZone.gameStartMsg.transform.GetChild(1).GetComponent<AudioSource>().Play();
			yield return new WaitForSeconds(1.0f);
			hZone.gameStartMsg.transform.GetChild(2).GetComponent<AudioSource>().Play();
		}

		// showVFX.
		public void showVFX(ShotType type, int score, bool isBankShot) {
		}

		// showPlayersInfo.
		public void showPlayersInfo(GameType type) {
			// Closes any open pause and quit menus and unchecks the pause toggle so the match
			// starts with the pause UI collapsed.
			UIManager.Instance.gameUIManager.mZone.pMPanel.quitPanel.SetActive (false);
			UIManager.Instance.gameUIManager.mZone.pMPanel.menuPanel.SetActive(false);
			UIManager.Instance.gameUIManager.mZone.pMPanel.pauseMenu.GetComponent < TToggle > ().isOn = false;
			UIManager.Instance.gameUIManager.showNickName();
			// Only bot and multiplayer matches take the rival name from RivalData; other game
			// types keep whatever rivalName_InGame already holds, and both end-screen names are
			// copied from the in-game labels in upper case.
			if(  type == GameType.BOT || type == GameType.MULTIPLAYER){
				hZone.rivalInfo.rivalName_InGame.text = RivalData.Instance.NN.ToUpper();
			}
			hZone.playerInfo.playerName_GameEnd.text = hZone.playerInfo.playerName_InGame.text.ToUpper();
			hZone.rivalInfo.rivalName_GameEnd.text = hZone.rivalInfo.rivalName_InGame.text.ToUpper();
			// Logos load only when the user has a non-blank selected university id; the rival logo
			// comes from the same bundle and is skipped for bot matches or a blank rival id,
			// leaving any earlier sprite in place.
			if(DashboardManager.Instance.dashboardInfo.UserProfileData.UserStats.selectedUniversityId.Trim().Length > 0) {
				AssetBundle uniLogoRef = AssetBundleManager.Instance.getAssetBundle(DashboardManager.Instance.dashboardInfo.AssetBundleData.UniversityLogos);
				hZone.playerInfo.Logo_Holder.sprite = AssetBundleManager.Instance.loadAsset<Sprite>(DashboardManager.Instance.dashboardInfo.UserProfileData.UserStats.selectedUniversityId, uniLogoRef);
				if(type != GameType.BOT && RivalData.Instance.UN.Trim().Length > 0) {
					hZone.rivalInfo.Logo_Holder.sprite = AssetBundleManager.Instance.loadAsset<Sprite>(RivalData.Instance.UN, uniLogoRef);
				}
				
			}
			// Runs after the sprites are assigned so a missing logo becomes fully transparent and
			// a present one half transparent.
			logoContrast();
			
			// Empties the power meter and turns live meter tracking back on before play;
			// fillToPeak switches tracking off during a shot.
			hZone.powerMeter.powerMeterImage.fillAmount = 0f;
			updateShotMeterRotation = true;
			showUniversityRelatedStaff ();
		}

		/// <summary>
		/// Practice-mode counterpart of showPlayersInfo: resets the practice panel and copies the
		/// uppercased in-game name into it.
		/// </summary>
		public void setPlayerInfoInPractice() {
			PauseMenuPanel pauseMenuPanel = UIManager.Instance.gameUIManager.mZone.pMPanel;
			pauseMenuPanel.quitPanel.SetActive(false);
			pauseMenuPanel.menuPanel.SetActive(false);
			pauseMenuPanel.pauseMenu.GetComponent<TToggle>().isOn = false;
			pauseMenuPanel.pauseMenu.SetActive(true);
			showPlayerName();
			hZone.practicePlayerInfo.reset();
			hZone.practicePlayerInfo.playerName.text = hZone.playerInfo.playerName_InGame.text.ToUpper();
			hZone.powerMeter.powerMeterImage.fillAmount = 0f;
			// Unlike showPlayersInfo, the logo load is attempted even when the university id is
			// blank; a null sprite is then hidden with alpha 0, otherwise shown at alpha 0.5.
			AssetBundle uniLogoRef = AssetBundleManager.Instance.getAssetBundle(DashboardManager.Instance.dashboardInfo.AssetBundleData.UniversityLogos);
			Image logo = hZone.practicePlayerInfo.logo;
			logo.sprite = AssetBundleManager.Instance.loadAsset<Sprite>(DashboardManager.Instance.dashboardInfo.UserProfileData.UserStats.selectedUniversityId, uniLogoRef);
			if(logo.sprite == null) {
				logo.color = new Color(1, 1, 1, 0);
			} else {
				logo.color = new Color(1, 1, 1, 0.5f);
			}
			
			UniversityData userUnivInfo = null;
			
			// The color indicator keeps its previous color when the id is blank or no
			// UniversityData matches it.
			if(DashboardManager.Instance.dashboardInfo.UserProfileData.UserStats.selectedUniversityId.Trim().Length > 0) {
				userUnivInfo = UIManager.Instance.getUnivData<UniversityData>(univDataRetType.univInfoContainer_ID, DashboardManager.Instance.dashboardInfo.UserProfileData.UserStats.selectedUniversityId);
				if(userUnivInfo != null) {
					hZone.practicePlayerInfo.colorIndicator.color = userUnivInfo.universityColor;
				}
			}
		}

		/// <summary>
		/// Looks up UniversityData for both players by id and tints the end-screen and in-game
		/// color bars; a blank id or a failed lookup leaves that side's colors untouched, and
		/// ResetHud is what returns the rival colors to white.
		/// </summary>
		public void showUniversityRelatedStaff() {
			UniversityData userUnivInfo = null;
			UniversityData rivalUnivInfo = null;
			
			if(DashboardManager.Instance.dashboardInfo.UserProfileData.UserStats.selectedUniversityId.Trim().Length > 0) {
				userUnivInfo = UIManager.Instance.getUnivData<UniversityData>(univDataRetType.univInfoContainer_ID, DashboardManager.Instance.dashboardInfo.UserProfileData.UserStats.selectedUniversityId);
			}
			
			if(RivalData.Instance.UN.Trim().Length > 0) {
				rivalUnivInfo = UIManager.Instance.getUnivData<UniversityData>(univDataRetType.univInfoContainer_ID, RivalData.Instance.UN);
			}

			// Apply university color to various items in HUD.
			if(userUnivInfo != null) {
				hZone.UserColor.color = userUnivInfo.universityColor;
				hZone.UserColor_InGame.color = userUnivInfo.universityColor;
			}

			if(rivalUnivInfo != null) {
				hZone.RivalColor.color = rivalUnivInfo.universityColor;
				hZone.RivalColor_InGame.color = rivalUnivInfo.universityColor;
			}
		}
		
		public void showPlayerName() {
			UIManager.Instance.gameUIManager.showNickName();
		}

		public void incrementScore(int score, PlayerType ptype) {
			showScoreUI(score, ptype);
		}

		/// <summary>
		/// User scores go to the practice panel label in practice mode and to the match label
		/// otherwise; any non-user player type writes the rival label.
		/// </summary>
		public void showScoreUI(int score,PlayerType ptype){
			if(ptype == PlayerType.USER) {
				if(BManager<GameManager>.Instance.mode == GameMode.PRACTICE) {
					hZone.practicePlayerInfo.score.text = score.ToString();
				} else {
					hZone.playerInfo.playerScore.text = score.ToString();
				}
			} else {
				hZone.rivalInfo.rivalScore.text = score.ToString();
			}

		}	

		/// <summary>
		/// Moves a score from the in-game label to the lost-game end label by clearing the former;
		/// the Win variant below does the same for the won-game labels.
		/// </summary>
		public void showGameEndScoreUIDummyLose(int score, PlayerType ptype){
			if(ptype == PlayerType.USER) {
				hZone.playerInfo.playerScore.text = string.Empty;
				hZone.playerInfo.PlayerScore_GameEnd.text = score.ToString();
			} else {
				
				hZone.rivalInfo.rivalScore.text = string.Empty;
				hZone.rivalInfo.RivalScore_GameEnd.text = score.ToString();
			}
		}

		public void showGameEndScoreUIDummyWin(int score, PlayerType ptype){
			if(ptype == PlayerType.USER) {
				hZone.playerInfo.playerScore.text = string.Empty;
				hZone.playerInfo.PlayerScore_GameEndWon.text = score.ToString();
			} else {
				hZone.rivalInfo.rivalScore.text = string.Empty;
				hZone.rivalInfo.RivalScore_GameEndWon.text = score.ToString();
			}
		}

		/// <summary>
		/// Clears all six score labels, in-game and both end-screen variants, for both sides.
		/// </summary>
		public void clearScoreText(){
			hZone.playerInfo.playerScore.text = string.Empty;
			hZone.playerInfo.PlayerScore_GameEnd.text = string.Empty;
			hZone.playerInfo.PlayerScore_GameEndWon.text = string.Empty;
			hZone.rivalInfo.rivalScore.text = string.Empty;
			hZone.rivalInfo.RivalScore_GameEnd.text = string.Empty;
			hZone.rivalInfo.RivalScore_GameEndWon.text = string.Empty;
		}

		/// <summary>
		/// Joins status and amount with one space, e.g. "WON" and 50 read "WON 50", and dims both
		/// logos to alpha 0.25 for the end screen.
		/// </summary>
		public void changeHUDGameEnd(string credStatus, int credToShow) {
			hZone.CredWinLoose_Status.text = credStatus + " " + credToShow;
			logoContrast(0.25f);
		}

		// Handling HUDAnim animations
		string lastPlayedHUDanim = string.Empty;

		/// <summary>
		/// Score and shot listeners are added here and removed in OnDisable; OnGameStart adds them
		/// again and OnGameEnd removes only the shot listener.
		/// </summary>
		public void OnEnable() {
			AllListeners.Instance.Add<ScoreChangeListener>(AllListeners.Instance.scoreChangeListener, this);
			AllListeners.Instance.Add<ShotListener>(AllListeners.Instance.shotListener, this);

			// Starts with the blue meter background; fillStreakMeter and enableBoostButton switch
			// it to orange when the boost is ready.
			hZone.powerMeter.powerMeterImageBG.sprite = hZone.powerMeter.powerMeterBlueSprite;
			int totalMatches = DashboardManager.Instance.dashboardInfo.TOTAL_MATCHES();
			// The arrow hint is hidden for any user who has completed at least one match.
			if(totalMatches > 0){
				hZone.arrowButton.SetActive(false);
			}
			
		}

		public void OnDisable() {
			AllListeners.Instance.Remove<ScoreChangeListener>(AllListeners.Instance.scoreChangeListener, this);
			AllListeners.Instance.Remove<ShotListener>(AllListeners.Instance.shotListener, this);
		}

		
		/// <summary>
		/// Fires an Animator trigger only when the parameter differs from the last one fired, so
		/// repeated requests for the same state are ignored; "Versus" always fires.
		/// lastPlayedHUDanim starts empty, so the first request always goes through.
		/// </summary>
		public void PlayHUDAnim(string animParam) {
			if(string.Compare(animParam, lastPlayedHUDanim) != 0 || animParam == "Versus") {
				hZone.HUDAnim.SetTrigger(animParam);
				lastPlayedHUDanim = animParam;
			}
		}
		
		public void HUDVisibility(bool status) {
			hZone.HUDPanel.SetActive(status);
		}
		
		/// <summary>
		/// Hides the HUD panel, clears names, scores and timer, shows every 3D cred container,
		/// whitens the rival color bars and applies logo alpha again; the user's color bars are not
		/// reset here.
		/// </summary>
		public void ResetHud() {
			GameObject HUDAnimGameObject = hZone.HUDAnim.gameObject;
			hZone.HUDPanel.SetActive(false);
			ClearOldValues();

			hud3DCredContainers_Visibility(true);

			hZone.RivalColor.color = Color.white;
			hZone.RivalColor_InGame.color = Color.white;
			
			logoContrast();
		}
		
		public void hud3DCredContainers_Visibility(bool status) {
			int arrCount = hZone.hud3DCred_Containers.Length;
			for(int i = 0; i < arrCount; i++) {
				hZone.hud3DCred_Containers[i].SetActive(status);
			}
		}
		
		private void ClearOldValues() {
			hZone.playerInfo.playerName_GameEnd.text = string.Empty;
			hZone.playerInfo.playerName_InGame.text = string.Empty;
			hZone.rivalInfo.rivalName_InGame.text = string.Empty;
			hZone.rivalInfo.rivalName_GameEnd.text = string.Empty;
			hZone.playerInfo.playerScore.text = string.Empty;
			hZone.rivalInfo.rivalScore.text = string.Empty;
			hZone.timerInfo.timer.text = string.Empty;
			
			UIManager.Instance.gameUIManager.findRivalManager.clearHUD_Versus();
		}
		
		/// <summary>
		/// A logo with no sprite gets alpha 0; otherwise it gets the given alpha, 0.5 by default
		/// and 0.25 from changeHUDGameEnd. The color stays white, so only the opacity changes.
		/// </summary>
		public void logoContrast(float alpha = 0.5f) {
			if(hZone.playerInfo.Logo_Holder.sprite == null) {
				hZone.playerInfo.Logo_Holder.color = new Color(1, 1, 1, 0);
			} else {
				hZone.playerInfo.Logo_Holder.color = new Color(1, 1, 1, alpha);
			}
			if(hZone.rivalInfo.Logo_Holder.sprite == null) {
				hZone.rivalInfo.Logo_Holder.color = new Color(1, 1, 1, 0);
			} else {
				hZone.rivalInfo.Logo_Holder.color = new Color(1, 1, 1, alpha);
			}
		}

		// Shooting meter.

		// shotStarted.
		public void shotStarted (float force, float angle){
			// The coroutine is stopped and started by its string name, which StopCoroutine(string)
			// needs in order to find it, so a new shot cancels the previous fill animation.
			StopCoroutine("fillToPeak");
			StartCoroutine("fillToPeak", force);
		}
		
		// setAllowPowerMeterDrain
		public void setAllowPowerMeterDrain(bool value) {
			// While false, performPowerMeterDrain waits and fillToPeak stays alive;
			// expectedRotationalVelocityCalculated clears the meter fill on its first call once
			// this and canShoot both allow shooting again.
			allowPowerMeterDrain = value;
		}

		// fillToPeak
		public bool allowPowerMeterDrain = true;
		/// <summary>
		/// Lerp rate per second for the current-power fill in expectedRotationalVelocityCalculated;
		/// accuracyChanged and forceChanged change it.
		/// </summary>
		float fillSpeed = 8.5f;
		/// <summary>
		/// Animates the shot fill toward |force|/15 over 0.5 s, e.g. force 9 targets 0.6, and
		/// freezes the tilt tick at the rotation derived from peak X acceleration. It then keeps
		/// running until chaseCameraHoldTime seconds after the start have passed and draining is
		/// allowed.
		/// </summary>
		IEnumerator fillToPeak(float force) {
			setAllowPowerMeterDrain(true);
			
			float startTime = Time.time;
			
			float duration = 0.5f;
			
			float endTime = startTime + duration;
			
			float elapsedTime = 0f;

			// Switching this off freezes the perfect-shot zone position and the tilt tick, and
			// makes the current-power fill follow the peak rotation instead of the live one, until
			// performPowerMeterDrain turns it back on.
			updateShotMeterRotation = false;
			hZone.powerMeter.rotationTick.GetComponent<RectTransform>().rotation = Quaternion.Euler(0f, 0f, getConvertedAccelerometerRotation(UserInput.Instance.getPeakAccelerationX()));
			while(Time.time < endTime) {
				// The Lerp starts from the current fill each frame with t rising from 0 toward 1,
				// so the motion eases rather than moving linearly; Image clamps fillAmount to
				// 0..1, so forces of 15 or more show a full meter.
				hZone.powerMeter.powerMeterImage.fillAmount = Mathf.Lerp(hZone.powerMeter.powerMeterImage.fillAmount, Math.Abs(force)/15f, elapsedTime/duration);

				elapsedTime += Time.deltaTime;
				yield return null;
			}
			float holdTime = BManager<GameManager>.Instance.chaseCameraHoldTime;
			endTime = startTime + holdTime;

			while(Time.time < endTime || allowPowerMeterDrain == false) {
				yield return null;
			}
		}

		// drainPowerMeter
		public void drainPowerMeter() {
			// Each call starts a new drain coroutine and does not stop earlier ones.
			StartCoroutine(performPowerMeterDrain());
		}

		IEnumerator performPowerMeterDrain() {
			// Waits until the shot hold lets the meter drain, then empties it in 0.05 s.
			while(allowPowerMeterDrain == false) {
				yield return null;
			}
			
			float duration = 0.05f;
			
			float endTime = Time.time + duration;
			
			float elapsedTime = 0f;
			
			float initialFillAmount = hZone.powerMeter.powerMeterImage.fillAmount;

			// Turns live tracking of the zone, tick and current-power fill back on at the start of
			// the drain.
			updateShotMeterRotation = true;
			while(Time.time < endTime) {

				hZone.powerMeter.powerMeterImage.fillAmount = Mathf.Lerp(initialFillAmount, 0f, elapsedTime/duration);

				elapsedTime += Time.deltaTime;
				yield return null;
			}
			
			// Forces an exact zero because the last frame's elapsed/duration can stop short of 1.
			hZone.powerMeter.powerMeterImage.fillAmount = 0f;
		}
		
		// shotEnded
		public void shotEnded() {
		}
		/// <summary>
		/// Remembers that shooting was blocked so the fill can be cleared exactly once when it
		/// becomes allowed again.
		/// </summary>
		bool playSound = false;
		/// <summary>
		/// Called with the expected rotational velocity of a shot: positions and scales the
		/// perfect-shot zone on the meter, tilts the rotation tick with the accelerometer, and
		/// fills the current-power bar from the X rotation.
		/// </summary>
		public void expectedRotationalVelocityCalculated (float expectedRotationalVelocity) {
			Color c1 = Color.white;
			
			if(UserInput.Instance.canShoot == false || allowPowerMeterDrain == false) {
				c1.a = 0.5f;
				playSound = true;
			}	else {
				if(playSound == true){
					playSound = false;
					hZone.powerMeter.powerMeterImage.fillAmount = 0f;	
				}
			}
			
			float maxHeight = hZone.powerMeter.powerMeterRect.rect.height;
			// Maps |velocity| 0..15 onto the meter from -height to 0, e.g. height 300 and velocity
			// 7.5 give -150; velocity 15 puts the zone at the top.
			float ypos= -maxHeight + (maxHeight * Math.Abs(expectedRotationalVelocity) /15);
			
			if(updateShotMeterRotation == true) {
				// Moves 14 × deltaTime of the remaining distance per frame, about 23% at 60 fps,
				// so the zone glides instead of jumping.
				hZone.powerMeter.perfectShotRect.anchoredPosition = Vector2.Lerp(hZone.powerMeter.perfectShotRect.anchoredPosition, new Vector2(0f, ypos),4f*3.5f*Time.deltaTime);
			} 
			
			// A higher difficultyModifierForce shrinks this term, e.g. 0.5 gives -9 + 14.5 = 5.5
			// and 0 gives 14.5.
			float calculatedDifficulty = -18f * playershotcal.difficultyModifierForce + 14.5f;
			
			// With the default sliders (5 and 1), difficulty 5.5 and velocity 6: 5.5/10 × 5 = 2.75
			// plus (0.01667 × 6 + 3) × 1 ≈ 3.1, a vertical scale of about 5.85. The scale is
			// applied on every call, even while position tracking is frozen.
			float newScale = calculatedDifficulty / 10 * ballSlider + (-0.01667f * (-expectedRotationalVelocity) + 3f)*distanceSlider;
			
			hZone.powerMeter.perfectShotRect.localScale = new Vector3(1,newScale,1);
			
			// Rotate the meter as the user rotates the device.
			if(updateShotMeterRotation == true) {
				hZone.powerMeter.rotationTickRect.rotation = Quaternion.Euler(0f, 0f, getConvertedAccelerometerRotation(UserInput.Instance.getAccelerometerX()));
				// A tilt beyond 0.2 in either direction greys the tick.
				if(Mathf.Abs(UserInput.Instance.getAccelerometerX()) > 0.2f) {
					hZone.powerMeter.rotationTickImage.color = Color.gray;
				} else {
					hZone.powerMeter.rotationTickImage.color = Color.white;
				}
			}

			// Fill the X rotation. Max 15.
			float currRotationX = UserInput.Instance.getCurrentRotationX();
			float peakRotationX = UserInput.Instance.getPeakRotationX();
			
			// Uses the more negative of current and peak rotation, then negates it and floors it
			// at 0, e.g. current -6 and peak -9 give 9, a fill target of 9/15 = 0.6.
			if(peakRotationX < currRotationX) {
				currRotationX = peakRotationX;
			}
			currRotationX = Mathf.Max(0, currRotationX * -1);
			
			if(updateShotMeterRotation == true) {
				hZone.powerMeter.currentPowerMeterImage.fillAmount = Mathf.Lerp(hZone.powerMeter.currentPowerMeterImage.fillAmount, currRotationX/15f, Time.deltaTime * fillSpeed);
			} else {
				// While frozen after a shot, the bar follows the negated peak rotation instead,
				// without the floor at 0.
				hZone.powerMeter.currentPowerMeterImage.fillAmount = Mathf.Lerp(hZone.powerMeter.currentPowerMeterImage.fillAmount, peakRotationX * -1 / 15f, Time.deltaTime * fillSpeed);
			}
		}
			/// <summary>
			/// Shared switch between the shot coroutines and the per-call meter update: false from
			/// fillToPeak until performPowerMeterDrain or showPlayersInfo sets it true.
			/// </summary>
			public bool updateShotMeterRotation = false;
			/// <summary>
			/// Maps accelerometer X to a Z rotation in degrees with the opposite sign, clamped to
			/// ±4, e.g. -0.5 gives 7.111 × 0.25 + 0.667 ≈ 2.44, 0.5 gives about -2.44, and ±1
			/// reaches the 4 degree limit.
			/// </summary>
			float getConvertedAccelerometerRotation(float accelerometerX) {
				float convertedValue = 0f;
				
				if(accelerometerX < 0) {
					convertedValue = 7.111f * accelerometerX * accelerometerX - 1.333f * accelerometerX;
					convertedValue = Mathf.Clamp(convertedValue, 0f, 4f);
				} else {
					convertedValue = -7.111f * accelerometerX * accelerometerX - 1.333f * accelerometerX;
					convertedValue = Mathf.Clamp(convertedValue, -4f, 0f);
				}
				
				return convertedValue;
			}
		
		public void shotMissed(PlayerType pType) {
			
		}
		
		// Booster/Streak Meter
		public void boostStarted(ScoreBoardInfo scoreInfo, float totalIntervals, PlayerType pType, bool isBoostOn, BackBoardBonusType bonusType) {
			// The three-pointer challenge shows no streak meter progress.
			if(BManager<GameManager>.Instance.selectedChallenge == Challenge.THREE_POINTER){
				return;
			}
			// The user meter always updates for a BOOST bonus; otherwise only when the bar is not
			// draining, no boost is on, and the mode is not tutorial.
			if(pType == PlayerType.USER) {
				if(bonusType == BackBoardBonusType.BOOST) {
					StartCoroutine(fillStreakMeter(pType, scoreInfo, totalIntervals, hZone.streakMeter.playerStreak, hZone.playerInfo.streakMeterVFX, bonusType, isBoostOn));
				} else if(!userStreakBarFull && BManager<GameManager>.Instance.mode == GameMode.PRACTICE && !isBoostOn) {
					StartCoroutine(fillStreakMeter(pType, scoreInfo, totalIntervals, hZone.streakMeter.playerStreak, hZone.playerInfo.streakMeterVFX, bonusType, isBoostOn));
				} else if(!userStreakBarFull && BManager<GameManager>.Instance.mode != GameMode.TUTORIAL && !isBoostOn) {
					StartCoroutine(fillStreakMeter(pType, scoreInfo, totalIntervals, hZone.streakMeter.playerStreak, hZone.playerInfo.streakMeterVFX, bonusType, isBoostOn));
				}
			} else if(pType == PlayerType.RIVAL) {
				// Rival progress is passed with a null image and VFX, so fillStreakMeter only
				// updates counters and boost triggers for the rival and animates nothing.
				if(BManager<GameManager>.Instance.mode != GameMode.TUTORIAL) {
					if(bonusType == BackBoardBonusType.BOOST) {
						StartCoroutine(fillStreakMeter(pType, scoreInfo, totalIntervals, null, null, bonusType, isBoostOn));
					} else if(!rivalStreakBarFull) {
						StartCoroutine(fillStreakMeter(pType, scoreInfo, totalIntervals, null, null, bonusType, isBoostOn));
					}
				}
			}
		}
		
		// boostEnded
		public void boostEnded(PlayerType pType) {
			// Empties the user meter by the practice panel's streak fill amount, hides the boost
			// button and filled VFX, restores the blue meter background and puts the UI canvas
			// back in overlay mode.
			if(pType == PlayerType.USER) {
				StartCoroutine(emptyStreakMeter(pType, hZone.streakMeter.playerStreak, hZone.playerInfo.streakMeterVFX, hZone.practicePlayerInfo.streakMeter.fillAmount));
				showBoostButton(false);
				hZone.playerInfo.streakMeterVFX.streakMeterFilled.SetActive(false);
				hZone.powerMeter.powerMeterImageBG.sprite = hZone.powerMeter.powerMeterBlueSprite;
				UIManager.Instance.MakeUICanvasOverlayMode(true);
			} else if(pType == PlayerType.RIVAL) {
			}
		}
		
		public void showDrawVfx() {
		}

		/// <summary>
		/// Turns the Animator on with a red text material when low time starts and off with white
		/// when it ends; the enabled check makes these writes happen only on a change, not on every
		/// tick. The timer object needs a MeshRenderer whenever it has an Animator.
		/// </summary>
		public void OnUpdateTimer(string toDisplay, bool lowTimeAlert) {
			hZone.timerInfo.timer.text = toDisplay;
			Animator timerAnim = hZone.timerInfo.timer.GetComponent<Animator>();
			if(timerAnim) {
				if(lowTimeAlert) {
					if(timerAnim.enabled == false) {
						timerAnim.enabled = true;
						timerAnim.GetComponent<MeshRenderer>().material.color = Color.red;
					}
				} else {
					if(timerAnim.enabled == true) {
						timerAnim.enabled = false;
						timerAnim.GetComponent<MeshRenderer>().material.color = Color.white;
					}
				}
			}
		}

		public void OnTimerFinished() {
		}

		/// <summary>
		/// Works out a fill fraction step from points over totalIntervals, handles a boost arriving
		/// while another runs, then animates the user meter toward step and arms the boost button
		/// once the meter is full.
		/// </summary>
		public IEnumerator fillStreakMeter(PlayerType pType, ScoreBoardInfo scoreInfo, float totalIntervals, Image streakMeterImage, HudZone.StreakMeterVFX streakMeterVFX, BackBoardBonusType bonusType, bool isBoostOn) {
			float step = 0f;
			int streak = 0;
			
			// With the FTUE three-baskets pref set, both players use shotCount, e.g. 3 shots of 5
			// intervals gives step 0.6.
			if(PlayerPrefs.GetInt(PrefsConsts.FTUE_MAKE_3_BASKETS) == 1) {
				userPoints = scoreInfo.shotCount;
				step = (float)userPoints / totalIntervals;
				streak = userPoints;
			} else {
				if(pType == PlayerType.USER) {
					if(bonusType == BackBoardBonusType.BOOST) {
						// A boost arriving while one is running: the current drain is stopped, its
						// remaining fill moves to the second meter, the main meter refills and a
						// new drain starts. endBoost is scheduled for the duration plus the second
						// meter's share, e.g. 10 s with 0.4 left gives 14 s, matching
						// drainStreakMeter's 4 s second-meter phase followed by 10 s.
						if(isBoostOn) {
							StopCoroutine(playerDrainMeter);
							fillSecondStreakMeter(streakMeterImage.fillAmount);
							streakMeterImage.fillAmount = 1;
							scoreInfo.isDualBoostOn = true;
							float streakDuration = ScoreManager.Instance.getBoostDuration(DashboardManager.Instance.dashboardInfo.UserProfileData.UserStats.SelectedBallId);
							playerDrainMeter = drainStreakMeter(PlayerType.USER, streakDuration, scoreInfo);
							ScoreManager.Instance.endBoost("endBooster", streakDuration + hZone.streakMeter.playerStreak2.fillAmount * streakDuration);
							StartCoroutine(playerDrainMeter);
						} else {
							// With no boost running, a boost point count already at the interval
							// total fills the second meter for a dual boost; boostPoint is then
							// pinned to totalIntervals, so step below becomes 1.
							if(scoreInfo.boostPoint >= totalIntervals) {
								fillSecondStreakMeter(1f);
								scoreInfo.isDualBoostOn = true;
							} else {
								hZone.streakMeter.playerStreak2.SetActive(false);
								scoreInfo.isDualBoostOn = false;
							}
							scoreInfo.boostPoint = (int)totalIntervals;
						}
					}
					userPoints = scoreInfo.boostPoint;
					step = (float)userPoints / totalIntervals;
					streak = userPoints;
				} else if(pType == PlayerType.RIVAL) {
					if(bonusType == BackBoardBonusType.BOOST) {
						if(isBoostOn) {
							StopCoroutine(rivalDrainMeter);
							if(streakMeterImage != null) fillSecondStreakMeter(streakMeterImage.fillAmount);
							scoreInfo.isDualBoostOn = true;
							float streakDuration = ScoreManager.Instance.getBoostDuration(RivalData.Instance.sbID);
							rivalDrainMeter = drainStreakMeter(PlayerType.RIVAL, streakDuration, scoreInfo);
							// The extra drain time for the rival is read from the playerStreak2
							// meter.
							ScoreManager.Instance.endBoost("rivalEndBooster", streakDuration + hZone.streakMeter.playerStreak2.fillAmount * streakDuration);
							StartCoroutine(rivalDrainMeter);
						} else {
							if(scoreInfo.boostPoint >= totalIntervals) {
								scoreInfo.isDualBoostOn = true;
							} else {
								hZone.streakMeter.playerStreak2.SetActive(false);
								scoreInfo.isDualBoostOn = false;
							}
							scoreInfo.boostPoint = (int)totalIntervals;
						}
					}
					// Counts up locally unless boostPoint is exactly 1, which restarts the count
					// at 1, e.g. points 1, 2, 3 give rivalPoints 1, 2, 3 and step 3/total.
					rivalPoints = scoreInfo.boostPoint != 1 ? rivalPoints + 1 : scoreInfo.boostPoint;
					step = (float)rivalPoints / totalIntervals;
					streak = rivalPoints;
					// In bot matches the rival starts its own boost as soon as its points reach
					// the total.
					if(scoreInfo.boostPoint >= totalIntervals && BManager<GameManager>.Instance.gameType == GameType.BOT) {
						ScoreManager.Instance.rivalStartBooster();
					}
				}
			}

			// An already full meter with step above 1 only sets isStrickfull; the null check lets
			// rival calls, which pass no image, fall through to the branches below.
			if(step > 1 && streakMeterImage != null && streakMeterImage.fillAmount >= 1) {
				isStrickfull = true;
			} else if(streakMeterVFX != null) {
				float currentFillAmount = streakMeterImage.fillAmount;
				float Speed = 0.07f;
				isStrickfull = false;

				while(streakMeterImage.fillAmount <= step) {
					// Each frame closes 7% of the gap to step + 0.16, e.g. fill 0.4 and step 0.6
					// give 0.4 + 0.07 × 0.36 ≈ 0.425; the overshoot target lets the loop actually
					// pass step instead of creeping toward it.
					streakMeterImage.fillAmount = Mathf.Lerp(currentFillAmount, step + 0.16f, Speed);

					currentFillAmount = streakMeterImage.fillAmount;

					int totalmatches = DashboardManager.Instance.dashboardInfo.TOTAL_MATCHES();
					// Reaching full arms the boost button and leaves the loop through break; the
					// canvas leaves overlay mode with a 6 second argument.
					if(currentFillAmount >= 1) {
						UIManager.Instance.MakeUICanvasOverlayMode(false, 6.0f);
						Button boostButton = hZone.streakMeter.boostBtn;
						// Layout is applied only when the button is not already showing, so
						// repeated fills do not reposition it or retrigger its "Up" animation.
						if(!boostButton.IsActive()) {
							// The first-ever match shows the arrow hint once, placed on the right.
							if(isTapTextShown == false && totalmatches == 0) {
								isTapTextShown = true;
								hZone.arrowButton.transform.localPosition = new Vector3(499, -696, 0);
								hZone.arrowButton.transform.localRotation = Quaternion.Euler(0, 0, -180);
								hZone.arrowButton.SetActive(true);
							}
                            //when user played tutorial and he has replay tut then arrow button will  shown as per user selected settings
		                    #region  Tut-Arrow Button
				                    if(PlayerPrefs.GetInt(PrefsConsts.TUT_REPLAY_ACTIVE) == 1){
					                    if( UIManager.Instance.settingsManager.isPowerMeterLeft()){
                                            
				                            hZone.arrowButton.transform.localPosition = new Vector3(-500, -696, 0);
				                            hZone.arrowButton.transform.localRotation = Quaternion.Euler(0, 0, -180);
				                            hZone.arrowButton.SetActive(true);
					                    }
					                    else{
						                    hZone.arrowButton.transform.localPosition = new Vector3(499, -696, 0);
						                    hZone.arrowButton.transform.localRotation = Quaternion.Euler(0, 0, -180);
						                    hZone.arrowButton.SetActive(true);
					                    }
				                    }
                        #endregion
							
							UIManager.Instance.mZone.UICanvas_Back.renderMode = RenderMode.WorldSpace;
							boostButton.GetComponent<Animator>().SetTrigger("Up");
							hZone.powerMeter.powerMeterImageBG.sprite = hZone.powerMeter.powerMeterOrangeSprite;
							RectTransform bt = boostButton.GetComponent<RectTransform>();
							// The button and the filled VFX parent move to the power meter's side:
							// x -500 and -4.94 on the left, 500 and 4.94 on the right.
							if( UIManager.Instance.settingsManager.isPowerMeterLeft()){
								bt.anchoredPosition = new Vector2(-500, bt.anchoredPosition.y);
								
								Vector3 pp = streakMeterVFX.streakMeterFilled.gameObject.transform.parent.localPosition;
								streakMeterVFX.streakMeterFilled.gameObject.transform.parent.localPosition = new Vector3(-4.94f, pp.y, pp.z);
							
							}
							else{
								bt.anchoredPosition = new Vector2(500, bt.anchoredPosition.y);
								
								Vector3 pp = streakMeterVFX.streakMeterFilled.gameObject.transform.parent.localPosition;
								streakMeterVFX.streakMeterFilled.gameObject.transform.parent.localPosition = new Vector3(4.94f, pp.y, pp.z);
							}
						}
						showBoostButton(true);
						boostButton.enabled = true;
						// Clearing listeners before adding keeps a single click handler even when
						// the meter fills repeatedly; a click plays the tap sound, hides the arrow
						// and starts the booster.
						boostButton.onClick.RemoveAllListeners();
						boostButton.onClick.AddListener(() => {
							GameAudioManager.Instance.playGenericSound(Resources.Load(GameConstants.BOOST_BUTTON_TAP_SOUND) as AudioClip);
							hZone.arrowButton.SetActive(false);
							ScoreManager.Instance.startBooster();
						});
						break;
					}  
					yield return null;
				}
				
			} else if(pType != PlayerType.RIVAL) {
				float currentFillAmount = streakMeterImage.fillAmount;
				float Speed = 0.07f;

				while(streakMeterImage.fillAmount <= step) {
					streakMeterImage.fillAmount = Mathf.Lerp(currentFillAmount, step + 0.1f, Speed);
					currentFillAmount = streakMeterImage.fillAmount;
					yield return null;
				}
			}
		}

		/// <summary>
		/// Shows the second meter and sets its fill; drainStreakMeter empties it first during a
		/// dual boost.
		/// </summary>
		private void fillSecondStreakMeter(float fillAmount) {
			hZone.streakMeter.playerStreak2.SetActive(true);
			hZone.streakMeter.playerStreak2.fillAmount = fillAmount;
		}

		private bool backBoardBoostBonusActivated = false;

		public void playSoundAfterSomeDelay(){
			GameAudioManager.Instance.playBoostMusic(Resources.Load(GameConstants.BOOST_AFTERTAP_FIRE_SOUND) as AudioClip, true);
		}

		/// <summary>
		/// Starts the user drain, shows the filled VFX and queues the boost music one second later
		/// through Invoke; the enumerator is stored so fillStreakMeter can stop it when a second
		/// boost arrives.
		/// </summary>
		public void drainMeter(float duration, ScoreBoardInfo scoreInfo) {
			Invoke("playSoundAfterSomeDelay",1);
			hZone.playerInfo.streakMeterVFX.streakMeterFilled.gameObject.SetActive(true);
			playerDrainMeter = drainStreakMeter(PlayerType.USER, duration, scoreInfo);
			StartCoroutine(playerDrainMeter);
		}

		public void drainRivalMeter(float duration, ScoreBoardInfo scoreInfo) {
			rivalDrainMeter = drainStreakMeter(PlayerType.RIVAL, duration, scoreInfo);
			StartCoroutine(rivalDrainMeter);
		}
		/// <summary>
		/// Hold the running drain coroutines so StopCoroutine can target that exact instance.
		/// </summary>
		private IEnumerator playerDrainMeter;
		private IEnumerator rivalDrainMeter;

		/// <summary>
		/// Marks the side's bar full, drains the second meter first during a dual boost, then
		/// empties the main meter linearly over duration while scaling the particle emission rate,
		/// and finally restores the rate and clears the flag. Only the user meter is drawn; a rival
		/// drain just holds rivalStreakBarFull for the same time.
		/// </summary>
		IEnumerator drainStreakMeter(PlayerType pType, float duration, ScoreBoardInfo scoreInfo) {
			ParticleSystem ps = hZone.playerInfo.streakMeterVFX.streakMeterFilled.GetComponent<ParticleSystem>();
			ParticleSystem.EmissionModule em = ps.emission;
			// Saves the original constant emission rate so it can be scaled during the drain and
			// restored afterwards.
			var value = em.rate.constant;
			ParticleSystem.MinMaxCurve emm = ps.emission.rate;
			emm.mode = ParticleSystemCurveMode.Constant;
			Image bMeter = hZone.streakMeter.playerStreak;
			Image secondMeter = hZone.streakMeter.playerStreak2;
			float currentTime = 0f;
			if(pType == PlayerType.USER) {
				userStreakBarFull = true;
			} else if(pType == PlayerType.RIVAL) {
				rivalStreakBarFull = true;
			}
			if(scoreInfo.isDualBoostOn){
				currentTime = 0f;
				// The second meter's phase lasts in proportion to its fill, e.g. 10 s at 0.4 fill
				// lasts 4 s; the timer then restarts for the main meter.
				float secondMeterDuration = duration * secondMeter.fillAmount;
				float secondValue = secondMeter.fillAmount;
				while(currentTime <= secondMeterDuration) {
					currentTime += Time.deltaTime;

					float decreaseValue = currentTime / secondMeterDuration;
					if(pType == PlayerType.USER) secondMeter.fillAmount = secondValue - (secondValue * decreaseValue);
					yield return null;
				}
				if(pType == PlayerType.USER) secondMeter.SetActive(false);
				currentTime = 0f;
			}
			while(currentTime <= duration) {
				currentTime += Time.deltaTime;

				float decreaseValue = currentTime / duration;

				// Remaining fraction, e.g. 2 s into 8 s leaves 0.75 fill and 75% of the original
				// emission rate.
				float decresePercentage = 1 - Mathf.Clamp01(decreaseValue);
				
				if(pType == PlayerType.USER) {
					bMeter.fillAmount = decresePercentage;

					ParticleSystem.EmissionModule er = ps.emission;
					er.rate = new ParticleSystem.MinMaxCurve(value * decresePercentage);
				}
				
				yield return null;
			}
			if(pType == PlayerType.USER) {
				userStreakBarFull = false;
			} else if(pType == PlayerType.RIVAL) {
				rivalStreakBarFull = false;
			}
			if(pType == PlayerType.USER) {
				ParticleSystem.EmissionModule e = ps.emission;
				e.rate = new ParticleSystem.MinMaxCurve(value);
			}
		}
		/// <summary>
		/// Hides the filling VFX, resets its position except in practice, then lowers the fill by
		/// 0.035 per frame until it reaches the old fill minus amountToDecrease, with a floor of
		/// 0.01.
		/// </summary>
		IEnumerator emptyStreakMeter(PlayerType pType, Image streakMeterImage, HudZone.StreakMeterVFX streakMeterVFX, float amountToDecrease) {
			if(streakMeterVFX != null) {
				ExtensionMethods.SetActive(streakMeterVFX.streakMeterFilling_FullOpacity, false);
				ExtensionMethods.SetActive(streakMeterVFX.streakMeterFilling_LessOpacity, false);
				
				// reset when not practice mode.
				if(BManager<GameManager>.Instance.mode != GameMode.PRACTICE) {
					streakMeterVFX.streakMeterFilling_FullOpacity.localPosition = new Vector3(streakMeterVFX.startPoint.x, streakMeterVFX.streakMeterFilling_FullOpacity.localPosition.y, streakMeterVFX.streakMeterFilling_FullOpacity.localPosition.z);
					streakMeterVFX.streakMeterFilling_LessOpacity.localPosition = streakMeterVFX.streakMeterFilling_FullOpacity.localPosition;
				}
			}

			float currentFillAmount = streakMeterImage.fillAmount;

			float speedDecrease = 0.035f;
			// E.g. fill 1.0 and amount 0.3 target 0.7; nine steps later the fill is 0.685 and the
			// loop ends. An amount of 0 makes the target equal to the current fill, so nothing
			// moves.
			float value = streakMeterImage.fillAmount - amountToDecrease;
			float streakFillAmount = value > 0.01f ? value : 0.01f;

			// The full flag is held during the loop so boostStarted cannot refill a bar that is
			// emptying.
			while(streakMeterImage.fillAmount > streakFillAmount) {
				if(pType == PlayerType.USER) {
					userStreakBarFull = true;
				} else if(pType == PlayerType.RIVAL) {
					rivalStreakBarFull = true;
				}
				streakMeterImage.fillAmount -= speedDecrease;
				currentFillAmount = streakMeterImage.fillAmount;

				if(currentFillAmount < 0.01f) {
					break;
				}
				yield return null;
			}
			
			// Emptying the user meter also stops the streak fire sound; emptying the rival meter
			// also restarts the rival count.
			if(pType == PlayerType.USER) {
				GameAudioManager.Instance.stopStreakFireSound();
				userStreakBarFull = false;
			} else if(pType == PlayerType.RIVAL) {
				rivalStreakBarFull = false;
				rivalPoints = 0;
			}
		}

		/// <summary>
		/// Logs the play screen to analytics in practice only, hides in-play UI once the user has
		/// at least one match, registers the score and shot listeners again and shows the streak
		/// effect camera.
		/// </summary>
		public void OnGameStart() {
			if(BManager<GameManager>.Instance.mode == GameMode.PRACTICE) {
				GoogleAnalyticsManager.Instance.LogScreen("Game Play Screen");
			}


			int totalMatches = DashboardManager.Instance.dashboardInfo.TOTAL_MATCHES();
			if(totalMatches >= 1){
				UIManager.Instance.showUIDuringGamePlay(false);
			}
			AllListeners.Instance.Add<ScoreChangeListener>(AllListeners.Instance.scoreChangeListener, this);
			AllListeners.Instance.Add<ShotListener>(AllListeners.Instance.shotListener, this);
			hZone.StreakMeterEffectCam.gameObject.SetActive(true);
		}

		public void OnGameQuit() {
			if(BManager<GameManager>.Instance.mode == GameMode.PRACTICE) {
				ExtensionMethods.SetActive(hZone.practicePlayerInfo.practiceHUD, false);
			}
		}

		#region library related
		private void printgameend() {
			List<IGameStatus> gameStatusListeners = AllListeners.Instance.gameStatusListeners;
			foreach(IGameStatus data in gameStatusListeners) {
			}
		}
		#endregion
		/// <summary>
		/// Stops shot events, returns the meters, counters and both players' streak VFX to their
		/// start state, opens the end screen except in the three-pointer challenge, and ends with
		/// BoostHandler to clear the boost UI.
		/// </summary>
		public void OnGameEnd() {
			AllListeners.Instance.Remove<ShotListener>(AllListeners.Instance.shotListener, this);
			hZone.powerMeter.powerMeterImageBG.sprite = hZone.powerMeter.powerMeterBlueSprite;
			hZone.streakMeter.playerStreak.fillAmount = 0f;
			hZone.streakMeter.playerStreak2.fillAmount = 0f;
			userPoints = 0;
			rivalPoints = 0;
			hZone.StreakMeterEffectCam.gameObject.SetActive(false);

			HudZone.StreakMeterVFX streakMeterVFX = hZone.playerInfo.streakMeterVFX;
			// Each filling VFX goes back to its startPoint x with y and z kept, and the
			// less-opacity copy is placed at the same spot.
			streakMeterVFX.streakMeterFilling_FullOpacity.localPosition = new Vector3(streakMeterVFX.startPoint.x, streakMeterVFX.streakMeterFilling_FullOpacity.localPosition.y, streakMeterVFX.streakMeterFilling_FullOpacity.localPosition.z);
			streakMeterVFX.streakMeterFilling_LessOpacity.localPosition = streakMeterVFX.streakMeterFilling_FullOpacity.localPosition;
			ExtensionMethods.SetActive(streakMeterVFX.streakMeterFilled, false);
			ExtensionMethods.SetActive(streakMeterVFX.streakMeterFilling_FullOpacity, false);
			ExtensionMethods.SetActive(streakMeterVFX.streakMeterFilling_LessOpacity, false);

			streakMeterVFX = hZone.rivalInfo.streakMeterVFX;
			streakMeterVFX.streakMeterFilling_FullOpacity.localPosition = new Vector3(streakMeterVFX.startPoint.x, streakMeterVFX.streakMeterFilling_FullOpacity.localPosition.y, streakMeterVFX.streakMeterFilling_FullOpacity.localPosition.z);
			streakMeterVFX.streakMeterFilling_LessOpacity.localPosition = streakMeterVFX.streakMeterFilling_FullOpacity.localPosition;
			ExtensionMethods.SetActive(streakMeterVFX.streakMeterFilled, false);
			ExtensionMethods.SetActive(streakMeterVFX.streakMeterFilling_FullOpacity, false);
			ExtensionMethods.SetActive(streakMeterVFX.streakMeterFilling_LessOpacity, false);
			if(BManager<GameManager>.Instance.selectedChallenge != Challenge.THREE_POINTER) {
				UIManager.Instance.gameUIManager.gameEndManager.showGameEndScreen();
			}
			BoostHandler();
		}

		/// <summary>
		/// Clears both full flags, hides the boost button and filled VFX and restores overlay
		/// canvas mode; OnGameEnd calls it last.
		/// </summary>
		public void BoostHandler() {
			userStreakBarFull = false;
			rivalStreakBarFull = false;
			showBoostButton(false);
			hZone.playerInfo.streakMeterVFX.streakMeterFilled.SetActive(false);
			UIManager.Instance.MakeUICanvasOverlayMode(true);
		}
		public void DisableScoreUpgradeListener() {
			AllListeners.Instance.Remove<ScoreChangeListener>(AllListeners.Instance.scoreChangeListener, this);
		}

		// accuracyChanged.
		public void accuracyChanged(float value) {
			if(playershotcal == null) {
				return;
			}
			// Negative values are floored at 0 before being used as both the force and angle
			// difficulty modifiers.
			if(value < 0) {
				value = 0;
			}
			playershotcal.difficultyModifierForce = value;
			playershotcal.difficultyModifierAngle = value;
			
			// Values below 0.71 give a fill speed of 8.75; anything else sets it to 8.5.
			if(value < 0.71f){
				fillSpeed = 8.75f;
			} else if(value < 0.61f){
				fillSpeed = 9f;
			} else {
				fillSpeed = 8.5f;
			}
		}
		#region Debugger
		public BText forceText;
		public BText angleText;
		public BText perfectForceFactor;
		
		/// <summary>
		/// Debug slider: fillSpeed becomes value/10, e.g. 85 gives 8.5, and the AI avatar's
		/// expected score is set to the truncated value and its checkpoint score recalculated.
		/// </summary>
		public void forceChanged(float value) {
			fillSpeed = value/10f;
			forceText.text = value.ToString();
			BManager<ChallengeManager>.Instance.teamManager.mZone.aiAvatar.GetComponent< PlayerBotController>().setExpectedScore((int)value);
			BManager<ChallengeManager>.Instance.teamManager.mZone.aiAvatar.GetComponent< PlayerBotController>().adjustCheckpointScore();
		}
		public void angleChanged(float value) {
			ballSlider = value;

			angleText.text = value.ToString();
		}
		
		public void swipeForceChanged(float value) {
			hZone.swipeForceText.text = value.ToString();
			// Recalculates in-game accuracy from the truncated slider value with a fixed second
			// argument of 10.
			BallAttributeCalculator.Instance.calculateInGameAccuracy((int)value, 10);
		}
		
		public void swipeAngleChanged(float value) {
			hZone.swipeAngleText.text = value.ToString();
			distanceSlider = value;
		}
		
		public void swipeDelayChanged(float value) {
			UserInput.Instance.setSwipeDelayTime(value);
			hZone.swipeDelayText.text = value.ToString();
		}
		#endregion
		#region ScoreChangeListener Implemetationn

		public void setVolume() {
		}

		public void bonusChange(BonusType bonusType, PlayerType playerType) {
		}

		/// <summary>
		/// The single switch for boost button visibility, used by fillStreakMeter,
		/// enableBoostButton, boostEnded and BoostHandler.
		/// </summary>
		public void showBoostButton(bool show) {
			hZone.streakMeter.boostBtn.SetActive(show);
		}

		/// <summary>
		/// Fills the main streak meter to full; when a boost is already on it then tops up the
		/// second meter, and when none is on it arms the boost button at full, or fills the second
		/// meter if the main one was already full.
		/// </summary>
		IEnumerator AddBackboardBonusBoost() {
			if(ScoreManager.Instance.isBoostOn) {
				float currentFillAmount = hZone.streakMeter.playerStreak.fillAmount;
				float Speed = 0.1f;
				float fillForNextBonusBoost = currentFillAmount;

				while(hZone.streakMeter.playerStreak.fillAmount <= 1f) {
					// setting +1+0.18 makes the fill so that the boost orange does not appear...
					hZone.streakMeter.playerStreak.fillAmount = Mathf.Lerp(currentFillAmount, 1f + 0.18f, Speed);
					currentFillAmount = hZone.streakMeter.playerStreak.fillAmount;
					yield return null;
				}
				while(hZone.streakMeter.playerStreak2.fillAmount <= fillForNextBonusBoost) {
					hZone.streakMeter.playerStreak2.fillAmount = Mathf.Lerp(currentFillAmount, 1f + 0.18f, Speed);
					currentFillAmount = hZone.streakMeter.playerStreak2.fillAmount;
					yield return null;
				}

				float currentTime = 0f;
				// Set once the bonus fill finishes during a running boost.
				backBoardBoostBonusActivated = true;
			} else {
				if(hZone.streakMeter.playerStreak.fillAmount < 1) {
					float currentFillAmount = hZone.streakMeter.playerStreak.fillAmount;
					float Speed = 0.07f;

					while(hZone.streakMeter.playerStreak.fillAmount <= 1f) {
						// setting +1+0.18 makes the fill so that the boost orange does not appear...
						hZone.streakMeter.playerStreak.fillAmount = Mathf.Lerp(currentFillAmount, 1f + 0.18f, Speed);
						currentFillAmount = hZone.streakMeter.playerStreak.fillAmount;
						if(currentFillAmount >= 1f) {
							UIManager.Instance.MakeUICanvasOverlayMode(false, 6.0f);
							enableBoostButton();
							break;
						}
						yield return null;
					}
				} else if(hZone.streakMeter.playerStreak.fillAmount >= 1f) {
					float currentFillAmount = hZone.streakMeter.playerStreak2.fillAmount;
					float Speed = 0.1f;
					//do dual Boost
					while(hZone.streakMeter.playerStreak2.fillAmount <= 1f) {
						// setting +1+0.18 makes the fill so that the boost orange does not appear...
						hZone.streakMeter.playerStreak2.fillAmount = Mathf.Lerp(currentFillAmount, 1f + 0.18f, Speed);
						currentFillAmount = hZone.streakMeter.playerStreak2.fillAmount;
						yield return null;
					}
				}
			}
		}

		/// <summary>
		/// Same ready-state layout and click wiring as the full-meter branch of fillStreakMeter,
		/// without the arrow hint.
		/// </summary>
		private void enableBoostButton() {
			HudZone.StreakMeterVFX streakMeterVFX = hZone.playerInfo.streakMeterVFX;
			Button boostButton = hZone.streakMeter.boostBtn;
			if(!boostButton.IsActive()) {
				UIManager.Instance.mZone.UICanvas_Back.renderMode = RenderMode.WorldSpace;
				boostButton.GetComponent<Animator>().SetTrigger("Up");
				hZone.powerMeter.powerMeterImageBG.sprite = hZone.powerMeter.powerMeterOrangeSprite;
				RectTransform bt = boostButton.GetComponent<RectTransform>();
				if( UIManager.Instance.settingsManager.isPowerMeterLeft()){
				bt.anchoredPosition = new Vector2(-500, bt.anchoredPosition.y);
				Vector3 pp = streakMeterVFX.streakMeterFilled.gameObject.transform.parent.localPosition;
				streakMeterVFX.streakMeterFilled.gameObject.transform.parent.localPosition = new Vector3(-4.94f, pp.y, pp.z);
				
				}
				else{
					bt.anchoredPosition = new Vector2(500, bt.anchoredPosition.y);
					Vector3 pp = streakMeterVFX.streakMeterFilled.gameObject.transform.parent.localPosition;
					streakMeterVFX.streakMeterFilled.gameObject.transform.parent.localPosition = new Vector3(4.94f, pp.y, pp.z);
				}
			
			}
			showBoostButton(true);
			boostButton.enabled = true;
			boostButton.onClick.RemoveAllListeners();
			boostButton.onClick.AddListener(() => {
				GameAudioManager.Instance.playGenericSound(Resources.Load(GameConstants.BOOST_BUTTON_TAP_SOUND) as AudioClip);
				hZone.arrowButton.SetActive(false);
				ScoreManager.Instance.startBooster();
			});
		}
		#endregion
	}
}
