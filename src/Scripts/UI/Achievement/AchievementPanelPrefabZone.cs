/*
 * Holds the references of one achievements-list row; other code fills them in. Resetting only
 * hides the claim button and the check mark, and leaves the texts, bar, stars and reward as they
 * were.
 */
using UnityEngine;
using UnityEngine.UI;
using com.quavovel.util;

namespace com.quavovel.bball.ui.achievement
{
    // One row of the achievements list: progress, stars and the reward to claim.
    public class AchievementPanelPrefabZone : BZone
    {
        public Text Name;
        public Text Description;
        public Text Requirement;

        public GameObject EmptyBar;
        public Image FillBar;
        public Sprite EmptyBar_Sprt;
        public Sprite FillBar_Sprt;
        public GameObject fillEffect;

        public Image[] Stars;
        public Sprite FillStar;
        public Sprite EmptyStar;

        public GameObject Achievement_Completed;
        public GameObject check;

        public GameObject ClaimButton;
        public GameObject RewardBagBG;
        public Image RewardBagImage;
        public Text RewardBagName;
        public Text bagAvailableCounter;
        public Sprite rewardImg_Normal;
        public Sprite rewardImg_Claim;
        public Sprite CredIcon;
        public Sprite DiamondIcon;
        public GameObject diamondFlyPrefab;

        [HideInInspector]
        public bool isFBLoginAchievementPanel = false;

        public override void resetZoneState()
        {
            ClaimButton.SetActive(false);
            check.SetActive(false);
        }
    }
}
