/*
 * Keeps one flag per player saying whether the game may end now. The user's flag goes false as
 * soon as a shot gesture starts, and either player's flag goes true when a score or a miss is
 * reported for them. Creation subscribes the instance to shot events, score-change events and
 * gesture input, and destruction removes the same three subscriptions. When a shot starts in a
 * multiplayer match with under 5 time units left, the other side is also sent a last-shot-start
 * message.
 */
using com.quavovel.bball.api;
using com.quavovel.bball.listener;
using com.quavovel.bball.manager;
using com.quavovel.bball.play.controller;
using com.quavovel.bball.play.manager;
using com.quavovel.bball.ui;
using com.quavovel.bball.util;
using com.quavovel.util;
using UnityEngine;

public class GameEndWaitTimeManager : Singleton<GameEndWaitTimeManager>, ShotListener, IInputController, ScoreChangeListener
{
    /// <summary>
    /// Starts true and stays true until the user begins a shot; incrementScore or shotMissed for
    /// USER set it true again.
    /// </summary>
    public bool shouldGameEndNowFromUser = true;
    /// <summary>
    /// Within this class the rival flag is only ever set true, by score or miss reports for RIVAL.
    /// </summary>
    public bool shouldGameEndNowFromRival = true;

    public override void onInstanceCreated()
    {
        AllListeners.Instance.Add<ShotListener>(AllListeners.Instance.shotListener, this);
        AllListeners.Instance.Add<ScoreChangeListener>(AllListeners.Instance.scoreChangeListener, this);
        // Registered in the gesture input list so onShootDetectionStart is called when the user
        // begins a shot.
        GestureController.Instance.inputListeners.Add((IInputController)this);
    }
    private void OnDestroy()
    {
        // Removes the same three registrations made in onInstanceCreated, so the lists stop
        // calling a destroyed object.
        AllListeners.Instance.Remove<ShotListener>(AllListeners.Instance.shotListener, this);
        AllListeners.Instance.Remove<ScoreChangeListener>(AllListeners.Instance.scoreChangeListener, this);
        GestureController.Instance.inputListeners.Remove((IInputController)this);
    }
    public void shotStarted(float force, float angle)
    {

    }

    public void shotEnded()
    {

    }

    public void expectedRotationalVelocityCalculated(float expectedRotationalVelocity)
    {

    }
    public void onShootDetectionStart()
    {
        // Clearing the flag comes before the message check, so it happens in every game type and
        // mode.
        setGameEndStatusForPlayer(PlayerType.USER, false);
        // The comparison is strict: 4.2 remaining sends the message, while exactly 5 does not.
        if (BManager<GameManager>.Instance.getGameType() == GameType.MULTIPLAYER && BManager<GameManager>.Instance.mode == GameMode.MATCH && TimerController.Instance.getRemainingTime() < 5)
        {
            BManager<GameManager>.Instance.sendOtherMessage(SocketConst.OTHER_MSG_LAST_SHOT_START);
        }
    }

    public void onShootDetection(float force)
    {

    }

    public void onShootDetectionFinish(float force, float angle)
    {
    }

    public void onShootDetectionFinish(ShootInfo shootInfo)
    {
    }

    public void onLeftDetection()
    {
    }

    public void onRightDetection()
    {
    }

    public void onUpDetection()
    {
    }

    public void onDownDetection()
    {
    }

    public void joystickPosition(float x, float y)
    {
    }

    public void setCurrentPlayer(bool value)
    {

    }

    public void performShootAction(float positionX, float positionY, float force, float angle, ShotOutcome shotOutcome)
    {

    }

    public void performShootAction(ShootInfo shootInfo)
    {
    }

    public void onSwipeDetection(UserInput.SwipeDirection direction)
    {
    }

    public void showVFX(ShotType shotType, int score, bool isBankShot)
    {
    }

    public void incrementScore(int score, PlayerType pType)
    {
        // A score ends the pending shot, so that player's flag is set true.
        setGameEndStatusForPlayer(pType, true);
    }
    public void boostStarted(ScoreBoardInfo scoreInfo, float totalIntervals, PlayerType pType, bool isBoostOn, BackBoardBonusType bonusType)
    {
    }

    public void shotMissed(PlayerType pType)
    {
        // A miss also ends the pending shot, so the flag returns to true whichever way the shot
        // turns out.
        setGameEndStatusForPlayer(pType, true);
    }
    public void boostEnded(PlayerType pType)
    {
    }

    public void showDrawVfx()
    {

    }

    public void bonusChange(BonusType bonusType, PlayerType playerType)
    {
    }
    
    /// <summary>
    /// A PlayerType other than USER or RIVAL leaves both flags unchanged.
    /// </summary>
    public void setGameEndStatusForPlayer(PlayerType pType, bool flag)
    {
        if (pType == PlayerType.USER)
        {
            shouldGameEndNowFromUser = flag;
        }
        else if(pType==PlayerType.RIVAL)
        {
            shouldGameEndNowFromRival = flag;
        }
    }
}
