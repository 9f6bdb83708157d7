/*
 * Turns game, economy and match-end events into achievement progress. The public handle methods
 * route each event to a private wrapper. Each wrapper passes a fixed achievement index and a
 * continuation type to progressAchievement. That method reads the static star partitions and the
 * player's stored status entry for the index, merges in the new progress and counts the stars now
 * reached. When that count is higher than the stars already recorded, it writes the new count onto
 * the entry and saves the dashboard data. A separate coroutine waits for a set of popups to close
 * before it instantiates and places an achievement-complete panel.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using com.quavovel.bball.util;
using System;
using com.quavovel.util;
using com.quavovel.bball.ui;
using com.quavovel.bball.ui.achievement;
using com.quavovel.bball.play.manager;
using com.quavovel.bball.api;
using com.quavovel.bball.manager;
using com.quavovel.bball.data;


namespace com.quavovel.bball.achievement{
	
	/// <summary>
	/// Manages achievement
	/// </summary>
	public class AchievementController : Singleton<AchievementController>, IAchievementController {

        /// <summary>
        /// Normal adds each report to the stored progress; InARow keeps the larger of stored and
        /// reported, so only a new best raises it.
        /// </summary>
        public enum AchievementContinuationType {
			Normal,
			InARow
		}

		#region IAchievementController implementation


		public AchievementController () {
		}

		/// <summary>
		/// Starts achievement Engine, Required to be called manually as it's not a MonoBehaviour class. 
		/// </summary>
		public void StartEngine()
		{
			// Adds this instance to the AllListeners registry under its achievementController
			// entry.
			Singleton<AllListeners>.Instance.Add<IAchievementController> (Singleton<AllListeners>.Instance.achievementController, this);
		}

		/// <summary>
		/// checks the progress achievemt. Updates on db if required
		/// </summary>
		/// <param name="progress">Progress of Achievement.</param>
		/// <param name="index">Index of Achievement from Achievement data container.</param>
		private void progressAchievement(int progress,int index, AchievementContinuationType achievementContinuationType){

            // Runs the achievement UI manager's DB count check before any progress is read.
            init_progressAchievement();

            achievementStatusData.achievementStatus item = null;
			Achievements sampleAch;

            sampleAch = default(Achievements);
            int totalStars = 0;

            // The static data supplies the star thresholds. The status entry at the same index
            // holds the player's stored progress and stars, and it is changed in place below.
            getExactAchievementStaticData(index, out sampleAch);
            getExactAchievementStatus(index, out item);

            // Example: Normal with stored 3 and reported 1 gives 4; InARow with stored 12 and
            // reported 9 stays 12. The merged value is written onto the entry before the star
            // check, but the save below only happens when a star is gained.
            item.Progress = getProgressForAchievement(achievementContinuationType, item.Progress, progress);

            
            getStarsAchievable(item.Progress, sampleAch.achievementPartitions, out totalStars);

            // Only a star count higher than the stored one triggers a save; an equal or lower
            // count leaves StarAchieved as it is.
            if (achievementUnlocked(item.StarAchieved,totalStars))
			{
                saveAchievementInDB(totalStars, index);
           }
		}
		

		#endregion
        #region Achievement Calling Function
        /// <summary>
        /// Does nothing in tutorial and practice modes. Otherwise each call adds one at index 3,
        /// raises index 1 to Score if larger and adds one at index 6 for bank shots. Index 4 is
        /// raised only when currentStreak beats its stored value.
        /// </summary>
        public  void handleInGameAchievements(ShotType shotType,int currentStreak, GameMode gameMode, int Score = 0) {
			if(gameMode!=GameMode.TUTORIAL && gameMode!=GameMode.PRACTICE) {
				PointsInOneGame(Score);
				BankShotInMultiplayerMatches(shotType);
				ShotsInARow(currentStreak);
				ShotsInCareer ();
			}


		}

		/// <summary>
		/// SendEmotes adds one at index 10. Any other type counts as a match end: it adds one at
		/// index 0 and raises index 5 to the profile's WinsInARow if that is larger.
		/// </summary>
		public void handleGameEndAchievements(InGameAchievements achievementType =  InGameAchievements.BeatOpponents) {

			var userGame = Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.UserGameData;

			if(achievementType ==  InGameAchievements.SendEmotes) {
				
				SendEmotes ();
				
			} else {

				BeatOpponents ();
				DefeatOpponentsInARow (userGame.WinsInARow);
			}
				
			
		}

		/// <summary>
		/// intToPass is the amount added for SpendCred (index 7) and SpendDiamond (index 13), and
		/// the count added for EquipItems (index 2). UnlockCourts and OwnCompleteJersySet each add
		/// one, and other types do nothing.
		/// </summary>
		public void handleEconomicalAchievements(InGameAchievements achievementType, int intToPass = 0) { // here intToPass is CredOrDimends Spend

			if (achievementType == InGameAchievements.SpendCred) {
				SpendCred (intToPass);	
			} else if(achievementType == InGameAchievements.SpendDiamond) {
				SpendDiamond (intToPass);	
			} else if(achievementType == InGameAchievements.UnlockCourts) {
				UnlockCourts ();
			} else if(achievementType == InGameAchievements.OwnCompleteJersySet) {
				OwnCompleteJersySet();
			} else if(achievementType == InGameAchievements.EquipItems) {
				EquipUniqueShoes (intToPass);
			}
			
		}
		
		/// <summary>
		/// Routes QualifyAsChamp and WinChamoinship to their handlers; other types do nothing.
		/// </summary>
		public void handleTournamentAchievements(InGameAchievements achievementType) {
		
			if (achievementType == InGameAchievements.QualifyAsChamp) {
				QualifyInChampionship ();
				
			} else if(achievementType == InGameAchievements.WinChamoinship) {
				WinChampionship ();
			}
		}

        #endregion

		private void BankShotInMultiplayerMatches(ShotType shotType) {

			if(shotType == ShotType.BankShot) {
				progressAchievement (1, 6, AchievementController.AchievementContinuationType.Normal);
			}
		}

		private void ShotsInARow(int currentStreak) {
			
			// Checked against the stored best before calling, so progressAchievement only runs on
			// a new record.
			if(currentStreak>Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.AchievementStatusData.AchievementStatus[4].Progress) {
				
				progressAchievement (currentStreak, 4, AchievementController.AchievementContinuationType.InARow);
			}
			
		}

		private void PointsInOneGame(int score) {
			// The whole score is reported as InARow, so index 1 keeps the highest single-game
			// score.
			progressAchievement (score, 1, AchievementController.AchievementContinuationType.InARow);
		}

		private void ShotsInCareer() {
			progressAchievement (1, 3, AchievementController.AchievementContinuationType.Normal);
		}

		private void BeatOpponents() {
			progressAchievement (1, 0, AchievementController.AchievementContinuationType.Normal);
		}

		private void DefeatOpponentsInARow(int winStreak) {
			progressAchievement (winStreak, 5, AchievementController.AchievementContinuationType.InARow);
		}

		private void SendEmotes() {
			progressAchievement (1, 10, AchievementController.AchievementContinuationType.Normal);
		}

		private void EquipUniqueShoes(int equipped) {
			// Normal type, so the equipped count is added to the running total rather than
			// replacing it.
			progressAchievement (equipped, 2, AchievementController.AchievementContinuationType.Normal);
		}

		private void SpendCred(int spentCred) {
			progressAchievement (spentCred, 7, AchievementController.AchievementContinuationType.Normal);
		}

		private void SpendDiamond(int spentDiamond) {
			progressAchievement (spentDiamond, 13, AchievementController.AchievementContinuationType.Normal);
		}

		private void OwnCompleteJersySet() {
			var stash = Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.MyStash;

			progressAchievement (1, 9, AchievementController.AchievementContinuationType.Normal);
		}

		private void UnlockCourts() {
			progressAchievement (1, 11, AchievementController.AchievementContinuationType.Normal);
		}

		private void QualifyInChampionship() {
		}
		
		private void WinChampionship() {
		}

        private void init_progressAchievement()
        {
            Singleton<UIManager>.Instance.gameUIManager.achievementUIManager.checkAchievementCount_DB();        }

        private void getExactAchievementStatus(int index, out com.quavovel.bball.api.achievementStatusData.achievementStatus item)
        {
            // The entry is a reference type, so writes through item change the stored profile data
            // directly.
            item = Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.AchievementStatusData.AchievementStatus[index];
        }

        private int getProgressForAchievement(AchievementContinuationType achievementContinuationType, int alreadyProgress, int currentProgress)
        {
            int progress = 0;
            if (achievementContinuationType == AchievementController.AchievementContinuationType.Normal)
            {
                progress = alreadyProgress + currentProgress;
            }
            else {
                progress = Math.Max(alreadyProgress, currentProgress);
            }

            return progress;
        }

        private void getExactAchievementStaticData(int index, out Achievements sampleAch) {//getting Data of achievement from data container
            // Looked up by the same index that is used for the status list.
            sampleAch = Singleton<UIManager>.Instance.getAchievementData<Achievements>(achDataRetType.dataInfoContainer, index);
        }

        /// <summary>
        /// Stars equal one plus the last partition position whose criteria the progress meets.
        /// Example: with criteria 10, 50 and 100, progress 60 gives 2 and progress below 10 gives
        /// 0. The loop does not stop early, so the highest matching position wins.
        /// </summary>
        private void getStarsAchievable(int progress, Achievements.AchievementPartitions[] achievementPartitions, out int stars)
        {
            int length = achievementPartitions.Length;
            int starsAchievable = 0;
            for (int i = 0; i < length; i++)
            {
                if (progress >= achievementPartitions[i].criteria)
                {
                    starsAchievable = i + 1;
                }
            }
            stars = starsAchievable;
        }

		/// <summary>
		/// Polls every quarter second until none of the named popups are found and the find-rival
		/// and login-success panels are hidden. The star count is captured on entry, and if
		/// StarAchieved rises while waiting, the coroutine exits without showing anything.
		/// </summary>
		IEnumerator showAchievementCompleteUI(achievementStatusData.achievementStatus item, Achievements sampleAch, int achIndex) {//Show achievement UI once other popups are closed

			int totalStars = item.StarAchieved;

			while (
				!checkIfTheseScreensAreDisabled (
					GameObject.Find ("LevelUp(Clone)"),
					GameObject.Find ("Arena_Unlocked(Clone)"),
					GameObject.Find ("TitleUpReward(Clone)"),
					GameObject.Find ("BagReward_Tournament(Clone)"),
					GameObject.Find ("Epic_Card(Clone)"),
					GameObject.Find ("BallDetailPopup(Clone)"),
					GameObject.Find ("UniGearSetPopUp(Clone)")) ||
				Singleton<UIManager>.Instance.gameUIManager.findRivalManager.gameObject.activeSelf ||
				Singleton<FBLoginManager>.Instance.mZone.loginSuccessPopUp.activeInHierarchy)
			{
				yield return new WaitForSeconds (.25f);
			}

			if(item.StarAchieved > totalStars) {
				yield break;
			}

			GameObject achievement = UnityEngine.Object.Instantiate<GameObject> (Singleton<UIManager>.Instance.gameUIManager.achievementUIManager.mZone.achievementCompletePrefab);
			Transform achievementParent = Singleton<UIManager>.Instance.mZone.UICanvas_Back.transform;

            // Chooses the parent. The stash parent is used when the stash tab is on. The main
            // UICanvas is used when the home tab is on and the HUD is hidden; otherwise the panel
            // is moved to first sibling before being parented.
            if (Singleton<UIManager>.Instance.gameUIManager.mZone.bZone.stash.GetComponent<TToggle>().isOn)
            {
                achievementParent = Singleton<UIManager>.Instance.mZone.StashAchievementParent.transform;
            }

            if (Singleton<UIManager>.Instance.gameUIManager.mZone.bZone.home.GetComponent<TToggle>().isOn &&
                !GameManager.Instance.hudManager.hZone.HUDPanel.gameObject.activeSelf)
            {
                achievementParent = Singleton<UIManager>.Instance.mZone.UICanvas.transform;
            }
            else
            {
                achievement.transform.SetAsFirstSibling();
            }

            // Passing false keeps the prefab's local layout relative to the new parent instead of
            // preserving its world position.
            achievement.transform.SetParent(achievementParent,false);

            achievement.transform.Reset();

			achievement.GetComponent<AchievementPrefabManager> ().ShowValue (item, sampleAch, achIndex, totalStars);

			AchievementUIManager achievementUI = Singleton<UIManager>.Instance.gameUIManager.achievementUIManager;

			// AchievementShowClicked is invoked only when the achievement panel is already active.
			if (achievementUI.mZone.AchievementUIPanel.activeSelf) {
				achievementUI.AchievementShowClicked ();
			}
		}

        /// <summary>
        /// GameObject.Find returns null for missing or inactive objects, so a null entry means that
        /// popup is not showing. Returns true only when every entry is null, and also for an empty
        /// list.
        /// </summary>
        bool checkIfTheseScreensAreDisabled(params GameObject[] screensToCheck) {
			for (int i = screensToCheck.Length, j = 0; j < i; j++)
				if (screensToCheck [j] != null)
					return false;
			
			return true;
		}

        bool achievementUnlocked (int StarAchieved, int starsAchievable)
        {
            // Example: 1 stored star with 2 reachable gives true; 0 reachable gives false.
            return (StarAchieved < starsAchievable && starsAchievable != 0);
        }

        private void saveAchievementInDB(int starsAchievable,int index) {

            achievementStatusData.achievementStatus item = null;
            getExactAchievementStatus(index,out item);

            // To Save in Db

            item.StarAchieved = starsAchievable;

            // Persists the whole dashboard info after the in-place change, then refreshes the
            // on-screen achievement ticker.
            Singleton<DashboardManager>.Instance.dashboardInfo.save(false);
            Singleton<UIManager>.Instance.gameUIManager.updateAchievementTicker();
        }

    }
}
