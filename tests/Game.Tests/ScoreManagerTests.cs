using com.quavovel.bball.manager;
using com.quavovel.bball.ui;
using com.quavovel.bball.util;
using com.quavovel.util;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	// ScoreManager's scoring rules, called as the match's rule manager (AroundTheWorldRuleManager) calls them.
	public class ScoreManagerTests
	{
		[Fact]
		public void MadeRimMissedBankAndBoostedShotsScoreAsTheRulesSay()
		{
			using (var game = Game.Start())
			{
				Assert.True(game.ReachHome());
				var score = Singleton<ScoreManager>.Instance;
				ScoreBoardInfo board = null;
				System.Action<ScoreBoardInfo> updated = b => board = b;

				score.clearScores();
				// The shot rules, the backboard bonus schedule among them, count time from this
				// moment.
				score.scoreRuleManager.gamePlayStartTime = Time.time;

				score.onFlawlessShot(PlayerType.USER, 2, updated);
				score.onRimShot(PlayerType.USER, 3, updated);
				// 2 + 3 = 5. Both baskets extend the streak.
				Assert.Equal(5, board.score);
				Assert.Equal(2, board.currentStreak);
				Assert.Equal(1, board.swishes);
				Assert.Equal(1, board.rimShots);

				score.onMissShot(PlayerType.USER, updated);
				Assert.Equal(5, board.score);
				Assert.Equal(0, board.currentStreak);
				// The miss counts as a third shot taken and resets the streak.
				Assert.Equal(3, board.shotsTaken);

				// the court's backboard bonuses open one after another while the game runs; a new player's first is +3 points
				Singleton<BankShotsManager>.Instance.bankShotListGenerator(0);
				// The rules are checked each frame, so a bonus opens once its time comes; up to
				// 120 s are allowed.
				Assert.True(game.RunUntil(() => { score.scoreRuleManager.checkForAllShotRules(); return score.scoreRuleManager.isBankShotOpen; }, 120));
				Assert.Equal(BackBoardBonuses.P3, score.scoreRuleManager.activeBackBoardBonus.bankShotType);
				score.onBankShot(PlayerType.USER, 2, updated);
				// The basket's 2 plus the bonus's 3. Claiming the bonus closes it.
				Assert.Equal(5 + 2 + 3, board.score);
				Assert.False(score.scoreRuleManager.isBankShotOpen);
				Assert.Equal(1, board.bankshots);

				// boost on: baskets count double until the boost runs out
				int before = board.score;
				score.startBooster();
				Assert.True(score.isBoostOn);
				score.onFlawlessShot(PlayerType.USER, 2, updated);
				Assert.Equal(before + 4, board.score);
				Assert.True(game.RunUntil(() => !score.isBoostOn, 60));
				Assert.Equal(0, board.boostPoint);
				score.onFlawlessShot(PlayerType.USER, 2, updated);
				// Boost spent: before + 4 + 2.
				Assert.Equal(before + 6, board.score);
			}
		}
	}
}
