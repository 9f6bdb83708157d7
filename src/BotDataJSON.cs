using UnityEngine;
using System;

    /// <summary>
    /// Root of the bot settings. Every nested class is Serializable, which Unity needs to load it
    /// as part of this tree.
    /// </summary>
    [Serializable]
    public class BotData
    {
        public BotPerGameData[] botPerGameData;  //AI implemented as per game data
        public BotArenaEloData[] botArenaEloData;   //AI implemented by arena elo
        public UserResultThreshold userResultThreshold;     //Defines the result of the game
        public UserResultFactor userResultFactor;       //Defines the after game
        public UserTentativeMatchInfo userTentativeMatchInfo;
        public BallType ballType;
        public string[] displayBall;    // These are passed from server for AI to have labels on passes, steals, rebounds simulations

        public int[] expectedScoreFirstFewMatches; //If 3, the AI score sequence will be 0 1 2 3 0 1 2 3 ...
        public float realPicProbability;
        public int maxBotID;   //if maxBotID is 5, the AI will range from 1 - 5
        public float bankshotProbability;
        public float maxScoreFactor;
        public float shotDelayFactor;

        //AI algorith for bo the player is playing with. Overlaps with botPerGameData and botArenaEloData.
        //Comparing ball performance and ball power and randomly decides winning chance.
        public BallBasedAIAlgoData ballBasedAIAlgoData;

        //This class defines the probabilities of immature level behaviors.
        public MartianData martianData;
    }

    [Serializable]
    public class BotPerGameData
    {
        /// <summary>
        /// Fixed point ×1000, so 1500 stands for 1.5. Divide by 1000f, since integer division would
        /// turn 1500 into 1.
        /// </summary>
        public int sessionEloWin;  //* float value. Used 1000x to avoid float hard code
        public int sessionEloLose; //* float value. Used 1000x to avoid float hard code
    }

    [Serializable]
    public class BotArenaEloData
    {
        public int arenaEloOffset; //* float value. Used 1000x to avoid float hard code
    }

    /// <summary>
    /// Every int here uses the same ×1000 scale, so a stat product of 2.345 is stored as 2345.
    /// </summary>
    [Serializable]
    public class BallBasedAIAlgoData  //Min and Max values are Ball Power range, equivalent of Ball stat multiplications                
    {
        public int minBallStats;        //* float value. Used 1000x to avoid float hard code
        public int maxBallStats;        //* float value. Used 1000x to avoid float hard code
        public int virtualMinBallStats; //* float value. Used 1000x to avoid float hard code 
        public int virtualMaxBallStats; //* float value. Used 1000x to avoid float hard code
        public int rangeFactor;         //* float value. Used 1000x to avoid float hard code
        /// <summary>
        /// The three arrays are separate; nothing here keeps their lengths equal.
        /// </summary>
        public int[] targetWinPercMin;   //* float value. Used 1000x to avoid float hard code
        public int[] targetWinPercMax;   //* float value. Used 1000x to avoid float hard code
        public int[] ballFactor;          //* float value. Used 1000x to avoid float hard code
    }

    [Serializable]
    public class MartianData
    {
        public int trailMargin;   //Will not trail by more than this score if AI is to win the match
        /// <summary>
        /// Plain floats, not ×1000 ints like the classes above.
        /// </summary>
        public float quitProbability;
        public float quitNoReasonProbability;
        public float quickMatchProbability;
        public float rematchProbability;
        public float chatProbability;
    }
