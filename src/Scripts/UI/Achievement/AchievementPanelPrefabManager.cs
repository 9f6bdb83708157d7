/*
 * Fills one row of the achievement list and lets the player claim earned rewards. The data comes
 * from the achievement definitions held by UIManager and from the user's progress record in the
 * dashboard data. showValues stores the row index and draws the bar, stars, description and reward
 * preview; ShowReward arms isPrizeActive when earned stars exceed claimed rewards.
 * ClaimRewardFromAchievement depends on that earlier showValues call: it increments Claimed in the
 * shared record, grants the partition's reward and redraws the row.
 */
using UnityEngine;
using UnityEngine.UI;
using static com.quavovel.bball.api.achievementStatusData;
using com.quavovel.bball.data;
using com.quavovel.util;
using com.quavovel.bball.play.zone;
using com.quavovel.bball.play.manager;
using com.quavovel.bball.manager;
using com.quavovel.bball.util;
using com.quavovel.bball.VFX;
using System;
using com.quavovel.bball.api;

namespace com.quavovel.bball.ui.achievement
{
    [RequireComponent (typeof(AchievementPanelPrefabZone))]
	public class AchievementPanelPrefabManager: MonoBehaviour {

        private AchievementPanelPrefabZone _mZone;

        public AchievementPanelPrefabZone mZone {
            get {
                if (_mZone == null) {
                    _mZone = GetComponent <AchievementPanelPrefabZone> ();
                }
                return _mZone;
            }
        }

        /// <summary>
        /// Row index set by showValues and reused by the claim and reward code. isPrizeActive is
        /// true only while an earned reward waits to be claimed.
        /// </summary>
        int myIndex;
        bool isPrizeActive;

        public void showValues(int index) {
            myIndex = index;
            Achievements listAchievementData = Singleton<UIManager>.Instance.getAchievementData<Achievements> (achDataRetType.dataInfoContainer, index);
            achievementStatus achievement_Statue = Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.AchievementStatusData.AchievementStatus [index];

            //Progressive Points and bar
            int starsAchived = achievement_Statue.StarAchieved;
            int progressPoints = achievement_Statue.Progress;
            // Only the length of this array is used, as the total number of stars.
            string[] starsReq = Singleton<UIManager>.Instance.getAchievementData<string[]> (achDataRetType.requirementForStar, 0);
            int totalNumberOfStars = starsReq.Length;
            // The next star's target is clamped to the last partition: with 3 stars, 1 earned
            // reads partition 1 and 3 earned reads partition 2. The previous star's target uses
            // partition 0 when no star is earned.
            int pointReqForNextStar = (listAchievementData.achievementPartitions [Mathf.Min (starsAchived, totalNumberOfStars-1)].criteria);
            int pointReqForPrevStar = (listAchievementData.achievementPartitions[ Mathf.Max(0,starsAchived-1)].criteria);
            int claim = achievement_Statue.Claimed;
            // Progress as a fraction of the next target; for example, 30 of 50 gives 0.6.
            // Image.fillAmount clamps values above 1.
            float fillAmount = (float)progressPoints / (float)pointReqForNextStar;

           if(starsAchived < totalNumberOfStars) //until the highest star 
            {                
                // Every earned star has been claimed, so the bar shows live progress toward the
                // next star.
                if(starsAchived == claim)
                {
                    //CREATE AND SHOW PROGRESS BAR LOGIC
                    mZone.Requirement.text = progressPoints + "/" + pointReqForNextStar;
                    mZone.FillBar.fillAmount = fillAmount;
                    mZone.FillBar.sprite = mZone.EmptyBar_Sprt;
                    mZone.fillEffect.SetActive(true);
                }
                else
                {
                    // A star is earned but unclaimed. The bar is full and shows the next claimable
                    // partition's target against itself, for example 50/50.
                    mZone.Requirement.text = (listAchievementData.achievementPartitions[Mathf. Min(claim,totalNumberOfStars-1)].criteria)+ "/"+ (listAchievementData.achievementPartitions[Mathf.Min(claim, totalNumberOfStars - 1 )].criteria);
                    mZone.FillBar.fillAmount = 1;
                    mZone.FillBar.sprite = mZone.FillBar_Sprt;
                    mZone.fillEffect.SetActive(false);
                }

                toggleAchievementStatusButtons(false);
            }
            else
            {
                // All stars are earned. The completed badge shows only once every star is claimed,
                // and the progress bar is hidden either way.
                toggleAchievementStatusButtons(claim >= totalNumberOfStars);

                mZone.EmptyBar.SetActive(false);
                mZone.FillBar.SetActive(false);
                mZone.Requirement.SetActive(false);
                if(achievement_Statue.Claimed >= totalNumberOfStars)
                {
                    mZone.check.SetActive(true);
                    mZone.RewardBagImage.SetActive(false);
                    mZone.bagAvailableCounter.SetActive(false);
                    mZone.RewardBagName.SetActive(false);
                    mZone.ClaimButton.SetActive(false);
                    Image rewardBagBG = mZone.RewardBagBG.GetComponent<Image>();
                    rewardBagBG.sprite = mZone.rewardImg_Normal;
                    // Bounds extents are half the sprite's world size, so multiplying by 200 sizes
                    // the rect at 100 times the full size; extents of 0.8 by 0.5 give 160 by 100.
                    rewardBagBG.GetComponent<RectTransform>().sizeDelta = new Vector2(mZone.rewardImg_Normal.bounds.extents.x * 200, mZone.rewardImg_Normal.bounds.extents.y * 200);
                }
            }
            
            //NAME
            mZone.Name.text = listAchievementData.AchievementPanelIdentity.Name;

            //STARS
            int starAchievedParam = claim >= starsAchived ? pointReqForNextStar : pointReqForPrevStar;
            mZone.Description.text = makeDescription (starAchievedParam, listAchievementData);
            // Runs after the branches above, so for the row at index 1 it overrides what they set
            // for the bar and requirement text.
            handleProgressBarDisplayLogic();
            handleStarDisplayLogic(starsAchived);
            ShowReward(achievement_Statue); //REWARDS CHECK UP AND POPULATE THEM AS WELL
            
        }

        void handleProgressBarDisplayLogic()
        {
            if(myIndex ==1 )
            {
                mZone.FillBar.SetActive(false);
                mZone.Requirement.SetActive(false);
            }
        }

        void handleStarDisplayLogic(int starAcheived)
        {
            // The first starAcheived stars are filled, so 2 of 3 fills stars 0 and 1.
            for (int i = 0; i < mZone.Stars.Length; i++)
            {
                if (i < starAcheived)
                {
                    mZone.Stars[i].sprite = mZone.FillStar;
                }
                else
                {
                    mZone.Stars[i].sprite = mZone.EmptyStar;
                }
            }
        }

        void toggleAchievementStatusButtons(bool achievementCompleted)
        {
            mZone.Achievement_Completed.SetActive(achievementCompleted);
        }

        string makeDescription(int pointReqForNextStar, Achievements achievementData) {
            string desc = string.Empty;
            // The count replaces UIManager's placeholder token. Counts of 1 or less strip ^S, and
            // larger ones strip only the ^ and keep the S.
            if (pointReqForNextStar <= 1) {
                desc = achievementData.AchievementPanelIdentity.Description.Replace (Singleton<UIManager>.Instance.getAchievementData<string> (achDataRetType.asterik, 0), pointReqForNextStar.ToString ()).Replace ("^S", string.Empty);
            } else {
                desc = achievementData.AchievementPanelIdentity.Description.Replace (Singleton<UIManager>.Instance.getAchievementData<string> (achDataRetType.asterik, 0), pointReqForNextStar.ToString ()).Replace ("^", string.Empty);
            }
            return desc;
        }

        public void ClaimRewardFromAchievement()
        {
            // ShowReward sets this gate. It is cleared at once, so further taps do nothing until
            // showValues redraws the row.
            if (isPrizeActive)
            {
                isPrizeActive = false;
                achievementStatus achievement_Statue = Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.AchievementStatusData.AchievementStatus[myIndex];
                // Increments Claimed in the shared progress record itself. The new value minus one
                // indexes the partition just claimed, so Claimed 0 becomes 1 and rewards partition
                // 0.
                int claimed = ++achievement_Statue.Claimed;
                Achievements listAchievementData = Singleton<UIManager>.Instance.getAchievementData<Achievements>(achDataRetType.dataInfoContainer, myIndex);
                Achievements.AchievementPartitions achPart = listAchievementData.achievementPartitions[claimed - 1];

                //BAG PRIZE CASE
                if (achPart.itemType.Equals(ShopItemType.BAGS))
                {
                    Singleton<UIManager>.Instance.levelUpManager.showBagPrize_Achievement(myIndex, claimed - 1);
                }

                //OTHER PRIZES
                else {

                    Singleton<GameAudioManager>.Instance.playCredTransferSound(Resources.Load(GameConstants.CRED_TRANSFER_SOUND) as AudioClip);

                    if (achPart.itemType.Equals(ShopItemType.CREDS))
                    {
                        Singleton<CurrencyManager>.Instance.addCurrency(CurrencySourceType.ACHIEVEMENTS, CurrencyType.SOFT, achPart.amount, true, 50);

                    }
                    else if (achPart.itemType.Equals(ShopItemType.DIAMONDS))
                    {
                        GameObject obj = Instantiate(mZone.diamondFlyPrefab);
                        EffectManager effect = obj.GetComponentInChildren<EffectManager>();
                        effect.transform.position = mZone.RewardBagImage.transform.position;
                        effect.target.position = Camera.main.ScreenToWorldPoint(Camera.main.WorldToScreenPoint(Singleton<UIManager>.Instance.gameUIManager.mZone.topPanel.DiamondImage.transform.position));
                        // Two flying diamonds per unit of reward, capped at 20: 5 diamonds fly 10,
                        // and 10 or more fly 20.
                        effect.objCount = (Mathf.Min(achPart.amount * 2, 20));

                        // The hard currency is added when the first diamond reaches the top-panel
                        // icon, not when the claim is tapped. Only the last argument differs
                        // between amounts of up to 10 and larger ones.
                        System.Action firstHitCallBack = () => {
                            if (achPart.amount <= 10)
                            {
                                Singleton<CurrencyManager>.Instance.addCurrency(CurrencySourceType.ACHIEVEMENTS, CurrencyType.HARD, achPart.amount, true, 08);
                            }
                            else
                            {
                                Singleton<CurrencyManager>.Instance.addCurrency(CurrencySourceType.ACHIEVEMENTS, CurrencyType.HARD, achPart.amount, true, 50);
                            }
                        };

                        effect.firstHitCallBack = new UnityEngine.Events.UnityAction(firstHitCallBack);
                        effect.playEffect(claimCredSFX.Achievement);
                        // Invoke finds playCredTransferClip by name and plays the transfer sound a
                        // second time 0.9 seconds later.
                        Invoke("playCredTransferClip", 0.9f);
                    }
                }

                // Refreshes the ticker and redraws the row, so the new Claimed count updates the
                // bar, stars and next reward.
                Singleton<UIManager>.Instance.gameUIManager.updateAchievementTicker();
                showValues(myIndex);
            }
        }

        private void ShowReward(achievementStatus  achievementStatusData)
        {
            int claimed = achievementStatusData.Claimed;
            int stars = achievementStatusData.StarAchieved;

            // Also limits the partitions[claimed] lookup below to claimed values 0, 1 and 2. A
            // fully claimed row keeps the display that showValues set.
            if (claimed >= 3)
            {
                return; // Total 3 claims are possible per achievement
            }

            // More stars are earned than claimed, so the code shows the claim button and claim
            // background, hides the progress bar and arms the claim gate.
            if (stars > claimed)
            {
                mZone.ClaimButton.SetActive(true);
                Image rewardBagBG = mZone.RewardBagBG.GetComponent<Image>();
                rewardBagBG.sprite = mZone.rewardImg_Claim;
                rewardBagBG.GetComponent<RectTransform>().sizeDelta = new Vector2(mZone.rewardImg_Claim.bounds.extents.x * 200, mZone.rewardImg_Claim.bounds.extents.y * 200);
                mZone.EmptyBar.SetActive(false);
                mZone.FillBar.SetActive(false);
                mZone.Requirement.SetActive(false);
                isPrizeActive = true;
            } else
            {
                mZone.ClaimButton.SetActive(false);
                Image rewardBagBG = mZone.RewardBagBG.GetComponent<Image>();
                rewardBagBG.sprite = mZone.rewardImg_Normal;
                rewardBagBG.GetComponent<RectTransform>().sizeDelta = new Vector2(mZone.rewardImg_Normal.bounds.extents.x * 200, mZone.rewardImg_Normal.bounds.extents.y * 200);
                mZone.EmptyBar.SetActive(true);
                mZone.FillBar.SetActive(true);
                mZone.Requirement.SetActive(true);
                isPrizeActive = false;

            }

            Achievements Self_Achievements = Singleton<UIManager>.Instance.getAchievementData<Achievements> (achDataRetType.dataInfoContainer, myIndex);
			Achievements.AchievementPartitions self_AchPart = Self_Achievements.achievementPartitions [claimed];

            if (self_AchPart.itemType.Equals(ShopItemType.BAGS))
            {
                // The preview shows the next reward, the partition at index claimed. The bag name
                // and its index into the shop's base images both come from the same save string,
                // built from bag type A, the row and the claim count.
                mZone.RewardBagName.text = Singleton<BagManager>.Instance.createBagSaveString(BagType.A, myIndex, claimed).ToUpper();
                int index = Singleton<BagManager>.Instance.bagIndexFromString(Singleton<BagManager>.Instance.createBagSaveString(BagType.A, myIndex, claimed));
				mZone.RewardBagImage.sprite = Singleton<UIManager>.Instance.gameUIManager.shopManager.sZone.bagsImages.BaseImages [index];

                // The counter shows how many rewards wait: 3 stars with 1 claimed gives X2, and a
                // single pending reward shows nothing.
                if (stars - claimed > 1) {
                    mZone.bagAvailableCounter.text = "X" + (stars - claimed).ToString();
                } else {
                    mZone.bagAvailableCounter.text = string.Empty;
                }
            }
            else 
            {
                if (self_AchPart.itemType.Equals(ShopItemType.CREDS))
                {
                    mZone.RewardBagImage.sprite = mZone.CredIcon;
                    mZone.RewardBagImage.SetNativeSize();
                }

				if (self_AchPart.itemType.Equals (ShopItemType.DIAMONDS)) {
					mZone.RewardBagImage.sprite = mZone.DiamondIcon;
                    mZone.RewardBagImage.SetNativeSize();
                }

                mZone.bagAvailableCounter.text = string.Empty;
                // The Facebook login panel shows a fixed 10 instead of the partition amount.
                if (mZone.isFBLoginAchievementPanel)
                {
                    mZone.RewardBagName.text = 10 + string.Empty;
                }
                else
                {
                    mZone.RewardBagName.text = self_AchPart.amount.ToString();;
                }

            }

            RewardBoxVisibility (true);
        }

		void RewardBoxVisibility(bool visible){
		}

        void playCredTransferClip()
        {
            Singleton<GameAudioManager>.Instance.playCredTransferSound(Resources.Load(GameConstants.CRED_TRANSFER_SOUND) as AudioClip);
        }

        public void OnFbLoginClicked()
        {
            // Sends the Facebook login request, then closes the achievement screen through the
            // achievement UI manager's cancel handler.
            Singleton<FBLoginManager>.Instance.sendfacebookLoginRequest(null,false);
            Singleton<UIManager>.Instance.gameUIManager.achievementUIManager.CancelButtonClicked();
        }
}
}
