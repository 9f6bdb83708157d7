using System.Collections.Generic;

using UnityEngine;

using com.quavovel.util;
using com.quavovel.bball.api;
using com.quavovel.bball.data;
using com.quavovel.bball.listener;
using com.quavovel.bball.play.manager;
using com.quavovel.bball.util;

namespace com.quavovel.bball.manager {
	/*
	 The in-game shot rules ScoreManager applies: the timed backboard (bank shot) bonuses
	 of BankShotsManager's list and the golden ball of the 3 point contest.
	 */
	public class ScoreRuleManager {
		// Time.time when the game play started; the bonus list counts its seconds from here.
		public float gamePlayStartTime;

		public bool isBankShotOpen = false;
		public BackBoardBonusNode activeBackBoardBonus;

		// Set by ThreePCRuleManager when the next ball of the rack is a golden (2 point) ball.
		public bool isGoldenBallOpenThreePC = false;

		private int nextBonusIndex = 0;
		private float bankShotCloseTime;
		private float lastBonusClosedTime = float.NegativeInfinity;

		public ScoreRuleManager() {
			activeBackBoardBonus.bankShotType = BackBoardBonuses.NONE;
		}

		// Polled every second while a game runs: closes the open bonus when its time is over,
		// opens the next bonus of the list when its second has come.
		public void checkForAllShotRules() {
			if(isBankShotOpen) {
				if(Time.time >= bankShotCloseTime) {
					closeBankShotBonus(false, PlayerType.USER);
				}
				return;
			}

			List<BackBoardBonusNode> bankShots = Singleton<BankShotsManager>.Instance.bankShots;
			bool isPractice = BManager<GameManager>.Instance != null && BManager<GameManager>.Instance.mode == GameMode.PRACTICE;

			if(isPractice && bankShots.Count == 0) {
				Singleton<BankShotsManager>.Instance.bankShotListGenerator(Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.UserStats.LastPlayedArena);
			}

			if(nextBonusIndex >= bankShots.Count) {
				// practice has no end: the bonus list starts over
				if(isPractice && bankShots.Count > 0) {
					resetTimerAfterPracticeMode();
				}
				return;
			}

			float elapsedTime = Time.time - gamePlayStartTime;
			float minimumTimeBetweenBonuses = Singleton<ItemsDataManager>.Instance.bankShotParamsClass.returnMinimumTimeBetweenBonuses();

			if(bankShots[nextBonusIndex].bankShotsTimeEvent <= elapsedTime && Time.time - lastBonusClosedTime >= minimumTimeBetweenBonuses) {
				openBankShotBonus(bankShots[nextBonusIndex]);
				nextBonusIndex++;
			}
		}

		private void openBankShotBonus(BackBoardBonusNode node) {
			activeBackBoardBonus = node;
			isBankShotOpen = true;
			bankShotCloseTime = Time.time + Mathf.Max(1, Singleton<ItemsDataManager>.Instance.bankShotParamsClass.returnCoolDownTimer());

			notifyBonusChange(BonusType.BACKBOARD_ON, PlayerType.USER);
		}

		// Closes the open bonus: claimed by a bank shot of pType (earned), or run out.
		public void closeBankShotBonus(bool isClaimed, PlayerType pType) {
			if(!isBankShotOpen) {
				return;
			}
			isBankShotOpen = false;
			lastBonusClosedTime = Time.time;

			notifyBonusChange(isClaimed ? BonusType.BACKBOARD_EARNED : BonusType.BACKBOARD_OFF, pType);

			BackboardVfxManager backboardVfxManager = BManager<BackboardVfxManager>.Instance;
			if(backboardVfxManager != null) {
				backboardVfxManager.destroyBackboardVFX();
			}
		}

		// Starts the bonus list over: a new game, or the end of a practice round.
		public void resetTimerAfterPracticeMode() {
			closeBankShotBonus(false, PlayerType.USER);
			nextBonusIndex = 0;
			lastBonusClosedTime = float.NegativeInfinity;
			gamePlayStartTime = Time.time;
		}

		public void reset() {
			resetTimerAfterPracticeMode();
			activeBackBoardBonus.bankShotType = BackBoardBonuses.NONE;
			isGoldenBallOpenThreePC = false;
		}

		private void notifyBonusChange(BonusType bonusType, PlayerType pType) {
			ScoreChangeListener[] listeners = Singleton<AllListeners>.Instance.scoreChangeListener.ToArray();
			foreach(ScoreChangeListener listener in listeners) {
				listener.bonusChange(bonusType, pType);
			}
		}
	}
}
