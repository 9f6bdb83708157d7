/*
 * Drives one spawned M2G popup. setPopupType stores the type and fills the matching holder of the
 * sibling M2GGenericPopupZone with a sprite loaded from Resources, fixed texts and, for some
 * types, an analytics screen log. The stored type is read again on a button click, to run that
 * type's action, and on close, to unload the sprite that type loaded. Closing plays the disable
 * animation and schedules teardown through Invoke, which destroys the GameObject. The VFX camera
 * of M2GManager is switched off when the popup is enabled, and removeAssets switches it back on.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using com.quavovel.util;
using com.quavovel.bball.zone;
using com.quavovel.bball.util;
using com.quavovel.bball.ui;
using com.quavovel.bball.api;
using com.quavovel.bball.play;
using com.quavovel.bball.play.manager;

namespace com.quavovel.bball.manager {
	public class M2GGenericPopupManager : BManager
	{
		/// <summary>
		/// Zone lookup cached on first read of mZone; it stays null and retries if the GameObject
		/// has no M2GGenericPopupZone.
		/// </summary>
		M2GGenericPopupZone _zone = null;
		/// <summary>
		/// Set only by setPopupType; until then it holds the enum's zero value, which decides the
		/// branches in onClickListener and removeAssets.
		/// </summary>
		M2GPopupType popupType;
		public M2GGenericPopupZone mZone {
			get {
				if (_zone == null) {
					_zone = GetComponent<M2GGenericPopupZone> ();
				}
				return _zone;
			}
		}

		public void setPopupType(M2GPopupType type) {
			popupType = type;
			// BRACKET_OPEN and M2G_LOCKED call resetZoneState first, which hides every holder in
			// the zone's array. M2G_OVER and M2G_BEGIN_MARCH only switch their own holder on, and
			// the zone's showM2GCompletePopUp and showBeginYourMarch reset before calling here.
			// M2G_OPEN_INFO changes nothing.
			switch (type) {
			case M2GPopupType.BRACKET_OPEN:
				mZone.resetZoneState ();
				mZone.popUpCommonBg.SetActive(true);
				mZone.crossButton.SetActive (false);
				mZone.bracketOpenHolder.mObj.SetActive (true);
				// This sprite goes to mainMapImage, which removeAssets unloads for every type
				// other than M2G_BEGIN_MARCH and M2G_OVER.
				mZone.mainMapImage.sprite = Resources.Load<Sprite>("popupMap");
				mZone.bracketOpenHolder.desc_1.text = GameConstants.BRK_OPEN_TEXT_MADE;
				mZone.bracketOpenHolder.desc_2.text = GameConstants.BRK_OPEN_TEXT_FINAL;
				mZone.bracketOpenHolder.desc_3.text = GameConstants.BRK_OPEN_TEXT_TAKE_CHAMP;
				GoogleAnalyticsManager.Instance.LogScreen("M2G Brackets Open PopUp");
				break;
			case M2GPopupType.M2G_LOCKED:
				Singleton<GameAudioManager>.Instance.playCredTransferSound(Resources.Load(GameConstants.POPUP_APPEAR_SOUND_M2G_UNLOCK) as AudioClip);
				mZone.resetZoneState ();
				mZone.popUpCommonBg.SetActive(true);
				mZone.unlockSpriteHolder.mObj.SetActive (true);
				mZone.mainMapImage.sprite = Resources.Load<Sprite>("popupMap");
				mZone.unlockSpriteHolder.desc_1.text = GameConstants.M2G_UNLOCKED_TEXT_1;
				mZone.unlockSpriteHolder.desc_2.text = GameConstants.M2G_UNLOCKED_TEXT_2;
				mZone.unlockSpriteHolder.desc_3.text = GameConstants.M2G_UNLOCKED_TEXT_3;
			break;
			case M2GPopupType.M2G_OPEN_INFO:
				break;
			case M2GPopupType.M2G_OVER:
				mZone.m2GCompleteHolder.mObj.SetActive (true);
				mZone.m2GCompleteHolder.mapImage.sprite = Resources.Load<Sprite>("popupMap");
				mZone.m2GCompleteHolder.M2GCompleteText.text = GameConstants.M2G_COMPLETE_TEXT;
				// The total time is the timeTaken string of this week's leaderboard entry for the
				// user, shown as received.
				mZone.m2GCompleteHolder.TotalTime.text = Singleton<UIManager>.Instance.m2gLeaderboardManager.allTournaments_ThisWeek.leaderBoard.userSpecificData.timeTaken;
				GoogleAnalyticsManager.Instance.LogScreen("M2G Complete PopUp");
				break;
			case M2GPopupType.M2G_BEGIN_MARCH:
				mZone.beginYourMarch.mObj.SetActive(true);
				mZone.beginYourMarch.mapImage.sprite = Resources.Load<Sprite>("M2Gbanner");
				mZone.beginYourMarch.desc_1.text = GameConstants.BTM_TEXT_1;
				mZone.beginYourMarch.desc_2.text = GameConstants.BTM_TEXT_2;
				mZone.beginYourMarch.desc_3.text = GameConstants.BTM_TEXT_3;
				GoogleAnalyticsManager.Instance.LogScreen("M2G Begin March PopUp");
				break;
			}
		}

		/// <summary>
		/// Elapsed time in the week is 7 days (604800 s) minus the seconds remaining on the game UI
		/// manager. For example, 86400 s remaining gives 518400 s, which is formatted as "6D 0H 0M
		/// 0S " with a trailing space.
		/// </summary>
		string getM2gCompletionTime() {
			TimeSpan time;
			time = new TimeSpan();
			
			double weekSeconds = TimeSpan.FromDays(7).TotalSeconds;
			double seconds = weekSeconds - Singleton<UIManager>.Instance.gameUIManager.m2GSecRemaining;
			time = TimeSpan.FromSeconds(seconds);
			
			System.Text.StringBuilder timeString = new System.Text.StringBuilder();
			string timeText = timeString
				.Append (time.Days).Append ("D ")
				.Append (time.Hours).Append ("H ")
				.Append (time.Minutes).Append ("M ")
				.Append (time.Seconds).Append ("S ").ToString ();
			return timeText;
		}

		/// <summary>
		/// Starts the close. After 0.25 s destroyObjAfterSomeTime hides the black background,
		/// unloads the sprite and destroys the popup; removeAssets is also queued for 0.4 s.
		/// </summary>
		public void destroyGameObject() {
            mZone.popUpHolder.GetComponent<Animator>().SetTrigger("DisablePopupAnimation");
			// Invoke finds these methods by their string names, so renaming removeAssets or
			// destroyObjAfterSomeTime means updating these strings too.
			Invoke ("removeAssets", 0.4f);
			Invoke ("destroyObjAfterSomeTime", 0.25f);
		}
		/// <summary>
		/// Reactivates the VFX camera that OnEnable turned off, then unloads the sprite for the
		/// current type. The image reference is cleared before UnloadUnusedAssets so the popup no
		/// longer refers to the released asset.
		/// </summary>
		void removeAssets() {
			Singleton<M2GManager>.Instance.M2gVfxcamera.SetActive (true);
			// The branches match where setPopupType put the sprite: beginYourMarch.mapImage for
			// M2G_BEGIN_MARCH, m2GCompleteHolder.mapImage for M2G_OVER and mainMapImage for the
			// rest.
			if (popupType == M2GPopupType.M2G_BEGIN_MARCH) {
				Resources.UnloadAsset (mZone.beginYourMarch.mapImage.sprite);
				mZone.beginYourMarch.mapImage.sprite = null;
				Resources.UnloadUnusedAssets();
			}else if (popupType == M2GPopupType.M2G_OVER) {
				Resources.UnloadAsset (mZone.m2GCompleteHolder.mapImage.sprite);
				mZone.m2GCompleteHolder.mapImage.sprite = null;
				Resources.UnloadUnusedAssets();
			}else {
				Resources.UnloadAsset (mZone.mainMapImage.sprite);
				mZone.mainMapImage.sprite = null;
				Resources.UnloadUnusedAssets();
			}
		}

		void destroyObjAfterSomeTime() {
			mZone.blackBg.SetActive (false);
			removeAssets ();
			Destroy (gameObject);
		}
		
		private void disableBlackBg() {
			mZone.blackBg.SetActive(false);
		}

        /// <summary>
        /// Runs the action for the stored type, then reaches destroyGameObject on every path. For
        /// M2G_LOCKED it opens the M2G map with a subset of the steps in M2GButtonController's
        /// fillM2GNodes and marks the BYM popup as shown.
        /// </summary>
        public void onClickListener() {
			switch (popupType) {
			case M2GPopupType.M2G_LOCKED:

				Singleton<UIManager>.Instance.removeCredBoostPrefab();
				Singleton<M2GManager>.Instance.m2gMapManager.gameObject.SetActive(true);
				if (Singleton<DashboardManager>.Instance.dashboardInfo.weekReset.Equals("true"))
				{
					Singleton<M2GManager>.Instance.m2gMapManager.resetM2GExceptUI(false);
				}
				Singleton<UIManager>.Instance.gameUIManager.SetActive(false);
				Singleton<M2GManager>.Instance.m2gMapManager.populateNodes();
				BManager<ChallengeManager>.Instance.aroundTheWorldRuleManager.mode = AroundTheWorldMode.MARCH_TO_GLORY;
				if (Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.UserStats.M2GMatchesWon == 0)
				{
					// initialize leaderboard list
					Singleton<DashboardManager>.Instance.syncTournament_M2G(false, 0, (string result) => {
						// do nothing
					});
				}
				// Set the BYM_SHOWN prefs to 1 so it won't show up the next time the user visit ui from brackets or profile pages
				PlayerPrefs.SetInt (PrefsConsts.BYM_SHOWN, 1);

				break;
			case M2GPopupType.BRACKET_OPEN:
				break;
			case M2GPopupType.M2G_OPEN_INFO:
				break;
			case M2GPopupType.M2G_OVER:
				// The M2G_OVER button opens the M2G leaderboard through UIManager before the popup
				// closes.
				Singleton<UIManager>.Instance.onM2GLeaderboardBtnClicked();
				break;
			case M2GPopupType.M2G_BEGIN_MARCH:
				break;
			default:
				break;
			}
			destroyGameObject ();
		}

		/// <summary>
		/// Hides the VFX camera each time the popup is enabled; the close path turns it back on in
		/// removeAssets.
		/// </summary>
		private void OnEnable()
		{
			Singleton<M2GManager>.Instance.M2gVfxcamera.SetActive (false);
		}
	}
}
