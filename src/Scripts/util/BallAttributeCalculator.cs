/*
 * Turns ball attribute values into gameplay timings. The player's speed and accuracy set
 * GameManager camera and shot timing and the HUD accuracy threshold. A bot's shot cooldown comes
 * either from a speed level adjusted by its win chance, or from the speed stored in its ball's
 * tier data. The in-game calculations use a fixed scale of 10.
 */
using com.quavovel.bball.data;
using com.quavovel.bball.ui;
using com.quavovel.util;
using UnityEngine;
using com.quavovel.bball.manager;
namespace com.quavovel.bball.util
{
    public class BallAttributeCalculator : Singleton<BallAttributeCalculator>
    {
        int totalBallsPerCategory;

        public void calculateInGameAttributes(BallInfo data)
        {
            float speedAvailible = data.availableSpeed;
            float accuracyAvailible = data.availableAccuracy;
            float streakAvailible = data.availableStreak;
            // Convert.ToInt32 rounds to the nearest integer with halves going to even, so 6.5
            // becomes 6 and 7.5 becomes 8.
            int availableSpeedInt = System.Convert.ToInt32(speedAvailible);
            int availableAccuracyInt = System.Convert.ToInt32(accuracyAvailible);
            int availableStreakInt = System.Convert.ToInt32(streakAvailible);

            calculateInGameSpeed(availableSpeedInt, 10);

            calculateInGameAccuracy(availableAccuracyInt, 10);
        }

        public void calculateInGameSpeed(float speed, int totalBalls)
        {
            // With totalBalls 10, speed 1 holds the camera for 1.0 and speed 10 for 0.325. Because
            // totalBalls becomes a float here, a value of 0 gives infinity rather than an
            // exception.
            float chaseCameraHoldTime = 1f - (0.75f / totalBalls * (speed - 1));
            GameManager.Instance.chaseCameraHoldTime = chaseCameraHoldTime;

            // The result does not depend on totalBalls; for example, speed 5 gives 1.1.
            float shotDownSpeed = 1.6f - (speed / 10) ; 
            GameManager.Instance.shotTimeMultiplier = shotDownSpeed; //From to 1.5f to 0.6f
        }

        public void calculateInGameAccuracy(int accuracy, int totalBalls)
        {
            // Accuracy 1 gives 0.75, and accuracy 10 with totalBalls 10 gives 0.30.
            float shotTrickyTimeThreshold = 0.75f - (0.50f / totalBalls * (accuracy - 1));

            float storyTrackInitialPoint = 0.75f - (0.50f / totalBalls * (accuracy - 1));
            Singleton<UIManager>.Instance.gameUIManager.hudManager.accuracyChanged(shotTrickyTimeThreshold);
        }

        public float getShotCoolDownForBot(float speed, int totalBalls)
        {
            // Speed 1 gives 3, and speed 10 with totalBalls 10 gives 2.1.
            float shotDelay = 3f - (1f / totalBalls *  (speed - 1));
            return shotDelay;
        }

        public float getShotCoolDownForBotBasedOnWinChance(BallInfo balldata)
        {
            // The speed is scaled by 10 before rounding, so an availableSpeed of 0.7 gives level
            // 7.
            float speed = balldata.availableSpeed * 10f;
            int speedInt = System.Convert.ToInt32(speed);

            int calculateSpeedLevel = speedInt;
            BotWinChance distance = ChallengeManager.Instance.teamManager.mZone.aiAvatar.GetComponent<PlayerBotController>().getBotWinChance();
            
            // A SURE_WIN bot gets two levels more and a SURE_LOSE bot two fewer; any other outcome
            // keeps the level.
            if (distance == BotWinChance.SURE_WIN)
                calculateSpeedLevel = speedInt + 2;
            else if (distance == BotWinChance.SURE_LOSE)
                calculateSpeedLevel = speedInt - 2;

            // After clamping to 1 to 10, level 1 gives a delay of 1.0 and level 10 gives 0.325, so
            // the returned value runs from 2.0 down to 1.325. For example, 0.7 with SURE_WIN gives
            // level 9 and returns 1.4.
            calculateSpeedLevel = Mathf.Clamp(calculateSpeedLevel, 1, 10);
            float shotDelay = 1f - (0.075f * (calculateSpeedLevel - 1));
            float shotRecoveryTime = shotDelay + 1;
            return shotRecoveryTime;
        }

#region BALL_SPECIAL
        /**********This method is to return shot cool down based on bot ball itemID and ball level */
        public float getShotCoolDownForBotBasedOnBotBall(string ballType, int ballLevel)
        {
            // Types are matched by position: index i matches the code T followed by i+1, so T3
            // selects index 2.
            for (int i = 0; i < Singleton<ItemsDataManager>.Instance.ballDataClass.ReturnBallData<BallType[]>(ballDataRetType.ballTypeInfoArray, 0).Length; i++)
            {
                if (("T" + (i + 1) + string.Empty).Equals(ballType))
                {
                    var balltype = Singleton<BallArchitectureManager>.Instance.getBallData(i);
                    for (int j = 0; j < balltype.ballTier.Length; j++)
                    {
                        // ballLevel is 1-based, so level 1 reads tier 0; a level outside the tier
                        // array matches nothing.
                        if (j == ballLevel - 1)
                        {
                            float speedFloat = balltype.ballTier[j].ballPropertiesInfo.Speed;
                            // Tier speed 1 gives 3 and tier speed 10 gives 2.1.
                            float shotDelay = 3f - (0.1f * (speedFloat - 1));
                            float shotRecoveryTime = shotDelay;
                            return shotRecoveryTime;
                        }
                    }
                }
            }

            // Returned when neither a type code nor a tier level matches.
            return 2f;
        }

#endregion
    }
}
