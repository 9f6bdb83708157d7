/*
 * Keys for bot data lookups: per-game and arena Elo containers, user result thresholds, ball data,
 * and probabilities for bank shots, quitting, quick match, rematch and chat.
 */
using UnityEngine;

namespace com.quavovel.bball.util
{
    public enum botDataRetType
    {
        botEloPerGameInfoContainer,
        botEloArenaInfoContainer,
        userResultThreshold,
        userResultFactor,
        userTentativeMatchInfo,
        ballInfo,
        displayBall,
        scoreInitialMatches,
        realPicProbability,
        maxBotID,
        ballBasedData,
        bankshotProbability,
        maxScore,
        shotDelayFactor,
        trailMargin,
        quitProbability,
        quitNoReasonProbability,
        quickMatchProbability,
        rematchProbability,
        chatProbability,
        /// <summary>
        /// botPerGameData aliases botEloPerGameInfoContainer at 0.
        /// </summary>
        botPerGameData = botEloPerGameInfoContainer
    }
}
