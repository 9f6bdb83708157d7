/*
 * Base record for one bag reward, extended by GearRewardInfo and BallRewardInfo. Some values sit
 * behind plain get/set properties over private fields and others are public fields, and neither
 * kind has any logic. It is not marked Serializable, and RewardType reads UnDefined until a caller
 * sets it.
 */
using UnityEngine;
using com.quavovel.bball.util;

public class BagRewardsInfo
    {
        private GameObject gameObject = null;
        private Texture texture = null;
        private string name = string.Empty;
        private int count = 0;
        private RewardTypeForBag rewardType = RewardTypeForBag.UnDefined;
        public CardType cardType;
        public int totalNoOfSimilarCards = 0;
        public float ballPowerInThisCard = 0;
        public Sprite m_Sprite= null;
        /// <summary>
        /// Separate from BallRewardInfo.BallType; setting one does not change the other.
        /// </summary>
        public int BallType_No;

        public RewardTypeForBag RewardType
        {
            get { return rewardType; }
            set { rewardType = value; }
        }

        public GameObject GameObject
        {
            get { return gameObject; }
            set { gameObject = value; }
        }

        public Texture Texture
        {
            get { return texture; }
            set { texture = value; }
        }

        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        public int Count
        {
            get { return count; }
            set { count = value; }
        }
    }
