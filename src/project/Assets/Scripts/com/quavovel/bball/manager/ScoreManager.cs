/*
 * Shot callbacks go through onSuccessfulShot or onMissShot, which update the player's
 * ScoreBoardInfo, notify the ScoreChangeListeners and then call the caller's onScoreUpdated. The
 * boost methods run one timed flame per side with Invoke, and both its length and the meter size
 * come from the ball's streak stat. clearScores must run before each game: it registers this
 * manager for game-status and cheat events and resets both boards. Once gameEnded is set, shots
 * and further endings do nothing, and a match's stats are saved from OnGameEnd.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

using com.quavovel.util;
using com.quavovel.bball.api;
using com.quavovel.bball.data;
using com.quavovel.bball.listener;
using com.quavovel.bball.play.manager;
using com.quavovel.bball.ui;
using com.quavovel.bball.util;

namespace com.quavovel.bball.manager {
	/*
	 Keeps the score boards of the user and the rival during a game: points of each made shot
	 (bank, rim, flawless), misses, streaks, the boost (flame) meter, the backboard bonuses of
	 its scoreRuleManager, and at the end of a match the result and the player's saved stats.
	 */
	public class ScoreManager : Singleton<ScoreManager>, IGameStatus, IGameResultCheat {
		/// <summary>
		/// clearScores replaces both boards with new objects, so a reference kept from an earlier
		/// game still points at the old board.
		/// </summary>
		public ScoreBoardInfo scoreInfoUser = new ScoreBoardInfo();
		public ScoreBoardInfo scoreInfoRival = new ScoreBoardInfo();

		/// <summary>
		/// clearScores resets this manager in place rather than replacing it.
		/// </summary>
		public ScoreRuleManager scoreRuleManager = new ScoreRuleManager();

		/// <summary>
		/// While set, each of the user's baskets scores double, outside the 3 point contest.
		/// </summary>
		public bool isBoostOn = false;
		public bool isRivalBoostOn = false;

		// The user left (conceded) the match.
		public bool hasUserLost = false;
		// The user's score of the last match beat his best score on that court.
		public bool highScoreMade = false;
		// Score VFX are shown for the user's baskets (off in the tutorial).
		public bool showVfx = true;

		// Multiplayer: the score the rival's own game reported, used for the rival's next basket.
		public bool isRivalScoreReceived = false;
		/// <summary>
		/// Only meaningful while isRivalScoreReceived is true. The next rival basket consumes it,
		/// or the clock running out does.
		/// </summary>
		public int rivalScoreReceived;

		/// <summary>
		/// OnGameEnd and OnGameQuit set it. It makes later shots, boosts ending through them, and
		/// further end calls no-ops until clearScores.
		/// </summary>
		private bool gameEnded = false;
		/// <summary>
		/// Set together with userWon by endMatch or OnGameEnd. saveGameData uses them ahead of its
		/// own score comparison.
		/// </summary>
		private bool resultDecided = false;
		private bool userWon = false;

		#region Shots

		/// <summary>
		/// The three public shot entries differ only in ShotType, which picks the counter to
		/// increment and the VFX kind. Only BankShot can claim a backboard bonus.
		/// </summary>
		public void onFlawlessShot(PlayerType pType, int points, Action<ScoreBoardInfo> onScoreUpdated) {
			onSuccessfulShot(pType, points, ShotType.FlawlessShot, onScoreUpdated);
		}

		public void onRimShot(PlayerType pType, int points, Action<ScoreBoardInfo> onScoreUpdated) {
			onSuccessfulShot(pType, points, ShotType.RimShot, onScoreUpdated);
		}

		public void onBankShot(PlayerType pType, int points, Action<ScoreBoardInfo> onScoreUpdated) {
			onSuccessfulShot(pType, points, ShotType.BankShot, onScoreUpdated);
		}

		public void onMissShot(PlayerType pType, Action<ScoreBoardInfo> onScoreUpdated) {
			// After the end, a late shot is ignored and onScoreUpdated is not called either.
			if(gameEnded) {
				return;
			}
			ScoreBoardInfo scoreInfo = getScoreInfo(pType);
			scoreInfo.shotsTaken++;
			scoreInfo.missedShots++;
			// A miss breaks the streak but leaves the flame meter's boostPoint as it is.
			scoreInfo.currentStreak = 0;

			foreach(ScoreChangeListener listener in getScoreChangeListeners()) {
				listener.shotMissed(pType);
			}
			onScoreUpdated(scoreInfo);
		}

		private void onSuccessfulShot(PlayerType pType, int points, ShotType shotType, Action<ScoreBoardInfo> onScoreUpdated) {
			if(gameEnded) {
				return;
			}
			ScoreBoardInfo scoreInfo = getScoreInfo(pType);
			bool boostOn = isBoostOnFor(pType);
			bool isThreePointContest = BManager<GameManager>.Instance != null && BManager<GameManager>.Instance.selectedChallenge == Challenge.THREE_POINTER;
			// A bonus is claimed only when a bank shot scores while scoreRuleManager has one open.
			bool bankShotBonusClaimed = shotType == ShotType.BankShot && scoreRuleManager.isBankShotOpen;
			BackBoardBonuses bonus = scoreRuleManager.activeBackBoardBonus.bankShotType;

			// points of this basket
			int pointsScored = points;
			// In the 3 point contest the passed points are ignored: a basket gives 2 with the
			// golden ball open and 1 otherwise. No bonus points or boost doubling apply.
			if(isThreePointContest) {
				pointsScored = scoreRuleManager.isGoldenBallOpenThreePC ? 2 : 1;
			} else {
				// The bonus is added before doubling. For example, a 2 point bank shot with P3
				// open and boost on gives (2 + 3) * 2 = 10.
				if(bankShotBonusClaimed && bonus == BackBoardBonuses.P3) {
					pointsScored += 3;
				}
				if(boostOn) {
					pointsScored *= 2;
				}
			}

			scoreInfo.shotsTaken++;
			scoreInfo.successfulShots++;
			scoreInfo.shotCount++;
			scoreInfo.currentStreak++;
			scoreInfo.maxStreak = Mathf.Max(scoreInfo.maxStreak, scoreInfo.currentStreak);
			if(shotType == ShotType.BankShot) {
				scoreInfo.bankshots++;
			} else if(shotType == ShotType.RimShot) {
				scoreInfo.rimShots++;
			} else if(shotType == ShotType.FlawlessShot) {
				scoreInfo.swishes++;
			}

			// In multiplayer, the rival's basket takes the total the rival's game reported instead
			// of adding points. With a score of 10 and 14 reported, the score becomes 14. Clearing
			// the flag makes the next basket add again.
			if(pType == PlayerType.RIVAL && isRivalScoreReceived) {
				// the rival's own game has counted this basket already
				scoreInfo.score = rivalScoreReceived;
				isRivalScoreReceived = false;
			} else {
				scoreInfo.score += pointsScored;
			}

			// each basket fills one step of the flame meter until the boost is used
			int totalPointsToFlame = getTotalPointsToFlame(getBallId(pType), pType);
			// The meter gains one step per basket while the boost is off and stops at the full
			// count. With a full count of 5, a boostPoint of 4 becomes 5 and then stays at 5.
			if(!boostOn && scoreInfo.boostPoint < totalPointsToFlame) {
				scoreInfo.boostPoint++;
			}

			ScoreChangeListener[] listeners = getScoreChangeListeners();
			// Score VFX play only for the user's baskets.
			if(pType == PlayerType.USER && showVfx) {
				foreach(ScoreChangeListener listener in listeners) {
					listener.showVFX(shotType, pointsScored, shotType == ShotType.BankShot);
				}
			}
			// Every basket outside the 3 point contest sends a meter update with NONE. A claimed
			// BF bonus is the exception, because claimBankShotBonus sends boostStarted with BOOST
			// instead.
			if(!isThreePointContest && !(bankShotBonusClaimed && bonus == BackBoardBonuses.BF)) {
				foreach(ScoreChangeListener listener in listeners) {
					listener.boostStarted(scoreInfo, totalPointsToFlame, pType, boostOn, BackBoardBonusType.NONE);
				}
			}
			foreach(ScoreChangeListener listener in listeners) {
				listener.incrementScore(scoreInfo.score, pType);
			}

			// This runs after incrementScore, so a P3 bonus is already part of the score shown.
			if(bankShotBonusClaimed) {
				claimBankShotBonus(pType, scoreInfo, bonus, totalPointsToFlame);
			}

			if(pType == PlayerType.USER && BManager<GameManager>.Instance != null && BManager<GameManager>.Instance.getGameType() == GameType.MULTIPLAYER) {
				// The message carries the user's new total, not the points of this basket.
				BManager<GameManager>.Instance.sendOtherMessage(SocketConst.OTHER_MSG_SCORE + "," + scoreInfo.score + ",SCORE");
			}
			if(pType == PlayerType.USER && BManager<GameManager>.Instance != null) {
				// Only the user's baskets feed achievements, with the current streak, the game
				// mode and the new score.
				Singleton<AllListeners>.Instance.achievementController.ForEach(x => x.handleInGameAchievements(shotType, scoreInfo.currentStreak, BManager<GameManager>.Instance.mode, scoreInfo.score));
			}

			onScoreUpdated(scoreInfo);
		}

		// The open backboard bonus goes to the player who banked a basket in: 3 points (counted
		// with the basket), a full flame meter, or diamonds for the user.
		private void claimBankShotBonus(PlayerType pType, ScoreBoardInfo scoreInfo, BackBoardBonuses bonus, int totalPointsToFlame) {
			// P3 has no case here because its points were added with the basket. Every claim still
			// closes the bonus through closeBankShotBonus(true, pType).
			switch(bonus) {
			case BackBoardBonuses.BF:
				foreach(ScoreChangeListener listener in getScoreChangeListeners()) {
					listener.boostStarted(scoreInfo, totalPointsToFlame, pType, isBoostOnFor(pType), BackBoardBonusType.BOOST);
				}
				// BF fills the meter to full without starting the boost.
				if(scoreInfo.boostPoint < totalPointsToFlame) {
					scoreInfo.boostPoint = totalPointsToFlame;
				}
				break;
			case BackBoardBonuses.D1:
			case BackBoardBonuses.D2:
			case BackBoardBonuses.D5:
				// Only the user receives diamonds, mapped D1 → 1, D2 → 2 and D5 → 5. A rival's
				// diamond bonus only closes.
				if(pType == PlayerType.USER) {
					int diamonds = bonus == BackBoardBonuses.D1 ? 1 : (bonus == BackBoardBonuses.D2 ? 2 : 5);
					Singleton<CurrencyManager>.Instance.addCurrency(CurrencySourceType.GAME_END_REWARD, CurrencyType.HARD, diamonds, false);
				}
				break;
			}
			scoreRuleManager.closeBankShotBonus(true, pType);
		}

		#endregion

		#region Boost

		// The boost button: the user's ball is on fire and scores double until the meter drains.
		public void startBooster() {
			// Pressing again while the boost is on does nothing.
			if(isBoostOn) {
				return;
			}
			string ballId = getBallId(PlayerType.USER);
			float duration = getBoostDuration(ballId);
			int totalPointsToFlame = getTotalPointsToFlame(ballId, PlayerType.USER);

			isBoostOn = true;
			// The meter is forced to full when the boost starts, even if it had not filled.
			if(scoreInfoUser.boostPoint < totalPointsToFlame) {
				scoreInfoUser.boostPoint = totalPointsToFlame;
			}

			HUDManager hudManager = getHudManager();
			float boostTime = duration;
			if(hudManager != null) {
				// With dual boost, the time grows by duration times the second meter's fill. A
				// duration of 8 with a fill of 0.5 gives 12 seconds, while drainMeter still gets
				// 8.
				if(scoreInfoUser.isDualBoostOn) {
					// the second meter drains first
					boostTime += duration * hudManager.hZone.streakMeter.playerStreak2.fillAmount;
				}
				hudManager.drainMeter(duration, scoreInfoUser);
			}
			// The end is scheduled by method name, so renaming endBooster would silently stop the
			// boost from ending.
			endBoost("endBooster", boostTime);
			setDribbleBallOnFire(PlayerType.USER, true);

			foreach(ScoreChangeListener listener in getScoreChangeListeners()) {
				listener.boostStarted(scoreInfoUser, totalPointsToFlame, PlayerType.USER, true, BackBoardBonusType.NONE);
			}

			if(BManager<GameManager>.Instance != null && BManager<GameManager>.Instance.getGameType() == GameType.MULTIPLAYER) {
				BManager<GameManager>.Instance.sendOtherMessage(SocketConst.OTHER_MSG_BOOST);
			}
		}

		public void endBooster() {
			// The pending timer is cancelled first, so an early end from OnGameEnd cannot fire a
			// second time later. A call while the boost is off changes nothing.
			CancelInvoke("endBooster");
			if(!isBoostOn) {
				return;
			}
			isBoostOn = false;
			scoreInfoUser.boostPoint = 0;
			scoreInfoUser.isDualBoostOn = false;
			setDribbleBallOnFire(PlayerType.USER, false);

			foreach(ScoreChangeListener listener in getScoreChangeListeners()) {
				listener.boostEnded(PlayerType.USER);
			}
		}

		// The rival used his boost (the bot's full meter, or the other player's message).
		public void rivalStartBooster() {
			// Unlike the user's boost, the rival's has no dual-boost extension, no boostStarted
			// notification and no network message.
			if(isRivalBoostOn) {
				return;
			}
			string ballId = getBallId(PlayerType.RIVAL);
			float duration = getBoostDuration(ballId);
			int totalPointsToFlame = getTotalPointsToFlame(ballId, PlayerType.RIVAL);

			isRivalBoostOn = true;
			if(scoreInfoRival.boostPoint < totalPointsToFlame) {
				scoreInfoRival.boostPoint = totalPointsToFlame;
			}

			HUDManager hudManager = getHudManager();
			if(hudManager != null) {
				hudManager.drainRivalMeter(duration, scoreInfoRival);
			}
			endBoost("rivalEndBooster", duration);
			setDribbleBallOnFire(PlayerType.RIVAL, true);
		}

		public void rivalEndBooster() {
			CancelInvoke("rivalEndBooster");
			if(!isRivalBoostOn) {
				return;
			}
			isRivalBoostOn = false;
			scoreInfoRival.boostPoint = 0;
			scoreInfoRival.isDualBoostOn = false;
			setDribbleBallOnFire(PlayerType.RIVAL, false);

			foreach(ScoreChangeListener listener in getScoreChangeListeners()) {
				listener.boostEnded(PlayerType.RIVAL);
			}
		}

		// (Re)schedules the end of a boost: "endBooster" or "rivalEndBooster" after time seconds.
		public void endBoost(string boostEndMethod, float time) {
			// Cancelling first keeps at most one pending end per method, so calling again restarts
			// the countdown.
			CancelInvoke(boostEndMethod);
			Invoke(boostEndMethod, time);
		}

		// Seconds a boost of this ball lasts (ball's boost stat, ItemsData boostStats).
		public float getBoostDuration(string ballId) {
			// The side is chosen by comparing ids, so a rival ball id equal to the user's selected
			// ball reads the user's stat.
			PlayerType pType = ballId == getBallId(PlayerType.USER) ? PlayerType.USER : PlayerType.RIVAL;
			return Singleton<ItemsDataManager>.Instance.ballDataClass.ReturnBallData<float>(ballDataRetType.boostDuration, getBoostStatIndex(ballId, pType));
		}

		// Baskets that fill the flame meter of this ball (ball's boost stat, ItemsData boostStats).
		public int getTotalPointsToFlame(string ballId, PlayerType pType) {
			return Singleton<ItemsDataManager>.Instance.ballDataClass.ReturnBallData<int>(ballDataRetType.boostFeelPoint, getBoostStatIndex(ballId, pType));
		}

		/// <summary>
		/// The user's index comes from the ball's availableStreak, truncated to an int. The rival's
		/// comes from the tier at RivalData.BL - 1, clamped to the tiers that exist. The stat
		/// defaults to 1, and the result is stat - 1 floored at 0, so a streak of 3 reads
		/// boostStats entry 2.
		/// </summary>
		private int getBoostStatIndex(string ballId, PlayerType pType) {
			int boostStat = 1;
			if(pType == PlayerType.USER) {
				BallInfo userBall = Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.UserStats.UserBall;
				if(userBall != null) {
					boostStat = (int)userBall.availableStreak;
				}
			} else if(!string.IsNullOrEmpty(ballId)) {
				BallType ballType = Singleton<BallArchitectureManager>.Instance.getBallData(Singleton<BallArchitectureManager>.Instance.getBallId(ballId) - 1);
				if(ballType != null && ballType.ballTier.Length > 0) {
					int tier = Mathf.Clamp(Singleton<RivalData>.Instance.BL - 1, 0, ballType.ballTier.Length - 1);
					boostStat = ballType.ballTier[tier].ballPropertiesInfo.Streak;
				}
			}
			return Mathf.Max(boostStat - 1, 0);
		}

		#endregion

		#region Game

		// A new game: empty score boards, no boost, no bonus.
		public void clearScores() {
			// Registration happens at every game start, and this manager must be registered for
			// endGame to reach its OnGameEnd.
			Singleton<AllListeners>.Instance.Add<IGameStatus>(Singleton<AllListeners>.Instance.gameStatusListeners, this);
			Singleton<AllListeners>.Instance.Add<IGameResultCheat>(Singleton<AllListeners>.Instance.cheatResultListener, this);

			// Pending boost ends from the previous game are cancelled before the new boards exist.
			CancelInvoke("endBooster");
			CancelInvoke("rivalEndBooster");
			scoreInfoUser = new ScoreBoardInfo();
			scoreInfoRival = new ScoreBoardInfo();
			isBoostOn = false;
			isRivalBoostOn = false;
			hasUserLost = false;
			highScoreMade = false;
			isRivalScoreReceived = false;
			rivalScoreReceived = 0;
			// VFX are off only in tutorial mode; they stay on when there is no GameManager.
			showVfx = BManager<GameManager>.Instance == null || BManager<GameManager>.Instance.mode != GameMode.TUTORIAL;
			gameEnded = false;
			resultDecided = false;
			scoreRuleManager.reset();
		}

		// The game clock ran out (TimerController): a match is decided on the score; a draw gets extra time.
		public void onGamePlayTimeOver() {
			if(gameEnded) {
				return;
			}
			// Anything but an AROUND_THE_WORLD match ends with no result and no saved stats.
			if(!isMatch()) {
				endGame();
				return;
			}
			// The rival's last reported total becomes its final score.
			if(isRivalScoreReceived) {
				// the rival's own count (msg_score_sync) of a basket its shot, replayed here, did not make: the final rival score
				scoreInfoRival.score = rivalScoreReceived;
			}
			if(scoreInfoUser.score == scoreInfoRival.score) {
				foreach(ScoreChangeListener listener in getScoreChangeListeners()) {
					listener.showDrawVfx();
				}
				// If any result listener accepts the draw, endMatch is reached with equal scores,
				// which counts as not won.
				bool drawAccepted = false;
				foreach(IGameResultStatus listener in Singleton<AllListeners>.Instance.gameResultListeners.ToArray()) {
					drawAccepted |= listener.OnUserDraw();
				}
				if(!drawAccepted) {
					// Otherwise the bot is told to play the draw, the clock restarts with
					// EXTRA_DRAW_TIME, and the next time-out comes back here.
					if(BManager<GameManager>.Instance.getGameType() == GameType.BOT) {
						BManager<ChallengeManager>.Instance.teamManager.mZone.aiAvatar.GetComponent<PlayerBotController>().handleDrawMatchShots();
					}
					Singleton<TimerController>.Instance.setAndStartTimer(GameConstants.EXTRA_DRAW_TIME);
					return;
				}
			}
			endMatch(scoreInfoUser.score > scoreInfoRival.score);
		}

		private void endMatch(bool hasUserWon) {
			// resultDecided is set before endGame, so OnGameEnd keeps this result when it saves
			// the stats.
			resultDecided = true;
			userWon = hasUserWon;
			endGame();

			ScoreBoardInfo userScore = scoreInfoUser;
			ScoreBoardInfo rivalScore = scoreInfoRival;
			// Iterating a copy lets listeners remove themselves during the call.
			foreach(IGameResultStatus listener in Singleton<AllListeners>.Instance.gameResultListeners.ToArray()) {
				if(hasUserWon) {
					listener.OnUserWin(userScore, rivalScore);
				} else {
					listener.OnUserLoose(userScore, rivalScore);
				}
			}
		}

		private void endGame() {
			foreach(IGameStatus listener in Singleton<AllListeners>.Instance.gameStatusListeners.ToArray()) {
				listener.OnGameEnd();
			}
		}

		// The match's result into the player's stats and his court's stats, saved and synced.
		public void saveGameData() {
			ScoreBoardInfo userScore = scoreInfoUser;
			// Without a decided result, the user wins only if he has not conceded and leads.
			bool won = resultDecided ? userWon : (!hasUserLost && userScore.score > scoreInfoRival.score);

			ProfileData profile = Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData;
			ProfileData.userGamedata gameData = profile.UserGameData;
			gameData.ShotsTaken += userScore.shotsTaken;
			gameData.SuccessfulShots += userScore.successfulShots;
			gameData.Swishes += userScore.swishes;
			gameData.BankShots += userScore.bankshots;
			gameData.RimShots += userScore.rimShots;
			gameData.LongestStreak = Mathf.Max(gameData.LongestStreak, userScore.maxStreak);
			// Only bests are kept here; the counters above add up across games.
			gameData.MaxScoreHeadToHead = Mathf.Max(gameData.MaxScoreHeadToHead, userScore.score);
			if(won) {
				gameData.Wins++;
				gameData.CurrentWinStreak++;
				gameData.CurrentLooseStreak = 0;
				// WinsInARow keeps the longest win streak reached so far.
				gameData.WinsInARow = Mathf.Max(gameData.WinsInARow, gameData.CurrentWinStreak);
			} else {
				gameData.Losses++;
				gameData.CurrentLooseStreak++;
				gameData.CurrentWinStreak = 0;
			}

			int arenaId = profile.UserStats.LastPlayedArena;
			List<userCourtData.CourtData> courtsData = Singleton<DashboardManager>.Instance.dashboardInfo.UserCourtData.CourtsData;
			// The court list and this arena's entry are created on first use, keyed by
			// LastPlayedArena.
			if(courtsData == null) {
				courtsData = new List<userCourtData.CourtData>();
				Singleton<DashboardManager>.Instance.dashboardInfo.UserCourtData.CourtsData = courtsData;
			}
			userCourtData.CourtData courtData = courtsData.Find(x => x.ArenaID == arenaId);
			if(courtData == null) {
				courtData = new userCourtData.CourtData();
				courtData.ArenaID = arenaId;
				courtsData.Add(courtData);
			}
			// A strictly higher score is needed, so equalling the best score is not a new high
			// score.
			highScoreMade = userScore.score > courtData.BestScore;
			if(highScoreMade) {
				courtData.BestScore = userScore.score;
			}
			if(won) {
				courtData.TotalWins++;
				courtData.CumulavtiveWins++;
			} else {
				courtData.TotalLosses++;
			}

			// The profile is saved before the court is synced, and the sync's result is ignored.
			Singleton<DashboardManager>.Instance.dashboardInfo.save();
			Singleton<DashboardManager>.Instance.SyncArenaData(courtData, delegate(string result) {
			});
		}

		public void OnGameStart() {
		}

		/// <summary>
		/// Every ending path reaches this once through endGame or another caller. For a match it
		/// settles the result if still open and saves the stats.
		/// </summary>
		public void OnGameEnd() {
			if(gameEnded) {
				return;
			}
			gameEnded = true;
			endBooster();
			rivalEndBooster();
			scoreRuleManager.closeBankShotBonus(false, PlayerType.USER);

			if(isMatch()) {
				if(!resultDecided) {
					// ended before the clock: the rival left, or the user gave up
					resultDecided = true;
					// The rival leaving counts as a win even when the user is behind.
					userWon = BManager<GameManager>.Instance.isRivalOutOfGame || (!hasUserLost && scoreInfoUser.score > scoreInfoRival.score);
				}
				saveGameData();
			}
		}

		/// <summary>
		/// Quitting ends both boosts and closes the bonus, but decides nothing and saves nothing.
		/// </summary>
		public void OnGameQuit() {
			if(gameEnded) {
				return;
			}
			gameEnded = true;
			endBooster();
			rivalEndBooster();
			scoreRuleManager.closeBankShotBonus(false, PlayerType.USER);
		}

		public void winGameByCheat() {
			// Cheats act only in a running match.
			if(!gameEnded && isMatch()) {
				endMatch(true);
			}
		}

		public void loseGameByCheat() {
			if(!gameEnded && isMatch()) {
				// Setting hasUserLost keeps any later fallback result consistent with this loss.
				hasUserLost = true;
				endMatch(false);
			}
		}

		#endregion

		#region Helpers

		private bool isMatch() {
			// Only AROUND_THE_WORLD counts as a match for results and stats.
			return BManager<GameManager>.Instance != null && BManager<GameManager>.Instance.selectedChallenge == Challenge.AROUND_THE_WORLD;
		}

		private ScoreBoardInfo getScoreInfo(PlayerType pType) {
			return pType == PlayerType.RIVAL ? scoreInfoRival : scoreInfoUser;
		}

		private bool isBoostOnFor(PlayerType pType) {
			return pType == PlayerType.RIVAL ? isRivalBoostOn : isBoostOn;
		}

		private string getBallId(PlayerType pType) {
			// The rival's ball comes from RivalData, the user's from the selected ball id.
			return pType == PlayerType.RIVAL ? Singleton<RivalData>.Instance.sbID : Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.UserStats.SelectedBallId;
		}

		private ScoreChangeListener[] getScoreChangeListeners() {
			return Singleton<AllListeners>.Instance.scoreChangeListener.ToArray();
		}

		private HUDManager getHudManager() {
			// Returns null without a GameManager, and the boost methods then skip draining the
			// meter.
			return BManager<GameManager>.Instance != null ? BManager<GameManager>.Instance.hudManager : null;
		}

		private void setDribbleBallOnFire(PlayerType pType, bool onFire) {
			ChallengeManager challengeManager = BManager<ChallengeManager>.Instance;
			if(challengeManager == null || challengeManager.teamManager == null) {
				return;
			}
			GameObject avatar = pType == PlayerType.RIVAL ? challengeManager.teamManager.mZone.aiAvatar : challengeManager.teamManager.mZone.userAvatar;
			if(avatar != null) {
				avatar.GetComponent<PlayerAvatarZone>().ballDribble.setDribbleBallOnFire(onFire);
			}
		}

		#endregion
	}
}
