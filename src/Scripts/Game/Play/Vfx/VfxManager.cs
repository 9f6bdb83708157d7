/*
 * Scene component that adds itself to the score-change listener list in OnEnable and removes
 * itself in OnDisable, so it only receives events while enabled. showVFX passes only the score on
 * to showScoreVFX. bonusChange stores BACKBOARD_EARNED in bType and ignores the other bonus types.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using com.quavovel.bball.play.manager;
using com.quavovel.bball.ui;
using com.quavovel.util;
using com.quavovel.bball.manager;
using com.quavovel.common;
using com.quavovel.bball.api;
using com.quavovel.bball.util;
using com.quavovel.bball.listener;

namespace com.quavovel.bball.manager
{
    public class VfxManager : BManager, ScoreChangeListener, IGameStatus
	{
        private VfxZone _mZone = null;
        private Transform scoreVFX = null;
        private BonusType bType;

        /// <summary>
        /// Found on the same GameObject on first use, then cached.
        /// </summary>
        public VfxZone mZone {
            get {
                if(_mZone == null) {
                    _mZone = GetComponent<VfxZone>();
                }
                return _mZone;
            }
        }
        public void showVFX(ShotType shotType,int score,bool isBankShot)
        {
            showScoreVFX(score);
        }

        public void boostStarted(ScoreBoardInfo sInfo, float incrementStep, PlayerType pType, bool isBoostOn, BackBoardBonusType bonusType) {
        }

        private void showScoreVFX(int score)
        {
        }

        public void showDrawVfx()
        {
        }

        public void shotMissed(PlayerType pType)
        {
        }

        public void boostEnded(PlayerType type){
        }

        public void hideVfx() {
        }

        public void incrementScore(Int32 score, PlayerType ptype) {

        }

        public void updateTimer(string toDisplay) {
        }

        public void OnGameStart() {
        }

        public void OnGameQuit() {
        }

        public void OnGameEnd() {
        }

        public void OnEnable() {
            // Must stay paired with the Remove in OnDisable, or a disabled object would keep
            // getting score events.
            Singleton<AllListeners>.Instance.Add<ScoreChangeListener>(Singleton<AllListeners>.Instance.scoreChangeListener, this);
        }

        public void OnDisable() {
            Singleton<AllListeners>.Instance.Remove<ScoreChangeListener>(Singleton<AllListeners>.Instance.scoreChangeListener, this);
        }

        public void bonusChange(BonusType bonusType, PlayerType playerType) {
            switch(bonusType) {
                case BonusType.BACKBOARD_OFF:
                case BonusType.BACKBOARD_ON:
                    break;
                case BonusType.BACKBOARD_EARNED:
                    // Only this case writes bType, and nothing here resets it.
                    bType = BonusType.BACKBOARD_EARNED;
                    break;
                default:
                    break;
            }
        }
	}
}
