/*
 * Score display callbacks: shot VFX, per-player score increments, boost start and end, misses,
 * draw VFX and bonus state changes, each keyed by PlayerType where a player applies.
 */
using UnityEngine;
using com.quavovel.bball.util;
using com.quavovel.util;
using com.quavovel.bball.ui;

namespace com.quavovel.bball.listener
{
	public interface ScoreChangeListener
	{
		void showVFX (ShotType shotType, int score, bool isBankShot);

		void incrementScore (int score, PlayerType pType);

		void boostStarted (ScoreBoardInfo scoreInfo, float totalIntervals, PlayerType pType, bool isBoostOn, BackBoardBonusType bonusType);

		void boostEnded (PlayerType pType);

		void shotMissed (PlayerType pType);

		void showDrawVfx ();

		void bonusChange (BonusType bonusType, PlayerType playerType);
	}
}
