/*
 * Carries the display and stat data for one ball and implements IInfo. It has no behaviour beyond
 * construction. The full constructor copies each argument into its matching field, and its stat,
 * cost and currency parameters are optional, so callers may pass only identity, state, text,
 * sprites, textures and card type. BallShopInfo holds one of these as its ballInfo.
 */
using com.quavovel.bball.util;
using com.quavovel.util;
using UnityEngine;

namespace com.quavovel.bball.ui
{
    public class BallInfo : IInfo
    {
        public int id;
        public Sprite ballSprite, goldenBallSprite;
        public string heading;
        public string arenaName;
        public bool isLocked;
        public bool isUnlockedButCardNotFound;
        public bool isNewBall;
        public bool isEquiped;
        public int totalCap;
        public int availableCap;
        public int level;
        public int maxLevel;

        //float between 0 - 1
        public float totalSpeed;
        public float totalAccuracy;
        public float totalStreak;
        public float availableSpeed;
        public float availableAccuracy;
        public float availableStreak;
        public float highestSpeed;
        public float highestAccuracy;
        public float highestStreak;
        public float lowestSpeed;
        public float lowestAccuracy;
        public float lowestStreak;

        public Texture ballTexture, goldenBalltexture;
        public int upgradeCost;
        public CurrencyType currencyType;
        public CardType type;

        /// <summary>
        /// Leaves every field at its language default: numbers 0, flags false, and sprites,
        /// textures and strings null. currencyType gets its zero value, which need not be the SOFT
        /// that the other constructor defaults to.
        /// </summary>
        public BallInfo()
        {
        }

        /// <summary>
        /// The optional stats come as four groups, available, total, highest and lowest, each in
        /// the order speed, accuracy, streak. Positional callers must follow that order. For
        /// example, passing only the required arguments gives available stats 0, every total,
        /// highest and lowest stat 1, upgradeCost 0 and currency SOFT.
        /// </summary>
        public BallInfo(int id, bool isEquiped, bool isLocked, bool isUnlockedButCardNotFound, bool isNewBall,
            int totalCap,
            int availableCap, int level, int maxLevel, string heading, string arenaName,
            Sprite ball, Texture ballTexture,
            Sprite goldenBallSprite, Texture goldenBalltexture,
            CardType type,
            float availableSpeed = 0f, float availableAccuracy = 0f, float availableStreak = 0f,
            float totalSpeed = 1f, float totalAccuracy = 1f, float totalStreak = 1f,
            float highestSpeed = 1f, float highestAccuracy = 1f, float highestStreak = 1f,
            float lowestSpeed = 1f, float lowestAccuracy = 1f, float lowestStreak = 1f,
            int upgradeCost = 0, CurrencyType currencyType = CurrencyType.SOFT
        )
        {
            this.id = id;
            this.isEquiped = isEquiped;
            this.isLocked = isLocked;
            this.isUnlockedButCardNotFound = isUnlockedButCardNotFound;
            this.isNewBall = isNewBall;
            this.totalCap = totalCap;
            this.availableCap = availableCap;
            this.level = level;
            this.maxLevel = maxLevel;
            this.heading = heading;
            this.arenaName = arenaName;
            // The sprite parameter is named ball rather than ballSprite, so this assignment needs
            // no this prefix.
            ballSprite = ball;
            this.type = type;

            this.ballTexture = ballTexture;

            this.goldenBallSprite = goldenBallSprite;
            this.goldenBalltexture = goldenBalltexture;

            this.totalAccuracy = totalAccuracy;
            this.totalStreak = totalStreak;
            this.totalSpeed = totalSpeed;
            this.availableAccuracy = availableAccuracy;
            this.availableStreak = availableStreak;
            this.availableSpeed = availableSpeed;

            this.highestAccuracy = highestAccuracy;
            this.highestStreak = highestStreak;
            this.highestSpeed = highestSpeed;

            this.lowestAccuracy = lowestAccuracy;
            this.lowestStreak = lowestStreak;
            this.lowestSpeed = lowestSpeed;

            this.upgradeCost = upgradeCost;
            this.currencyType = currencyType;
        }
    }
}
