/*
 * Fills one card cell from either ball data (setData) or gear data (SetGearCardData), picking
 * background and footer sprites by rarity and lock state, setting badges, glow, labels and a
 * progress bar. Ball setup also writes to shared stash lists held by DashboardManager, dropping a
 * ball from the upgradable list when it cannot upgrade and asking the stash zone to recount. The
 * remove methods clear "new" flags in both the cell data and those stash lists. Update runs every
 * frame to switch the background off while the cell sits far outside the screen.
 */
using System.Collections.Generic;
using UnityEngine;
using com.quavovel.bball.util;
using com.quavovel.bball.manager;
using com.quavovel.util;
using com.quavovel.bball.api;

namespace com.quavovel.bball.ui
{
	/// <summary>
	/// Controller class showing ball card.
	/// </summary>
	[System.Serializable]
	public class BallCellZone : com.quavovel.util.BZone
	{
		//Show ball card info
		public BallInfo bInfo;
		public StashGearInfo gInfo;

		//UI components
		public Sprite rareLockedBG,rareUnlockedBG,commonLockedBG,commonUnlockedBG,epicLockedBG,epicUnlockedBG,greenProgress,blueProgress,footerLocked,footerUnlocked;
		public Sprite newCardGlowImg, upgradeCardGlowImg;
		public Sprite epicCardBg,commonCardBg,rareCardBg;
		public Material blurUI;
		public Transform equipped,locker, arrow,lockedBadge,newBallBadge,progressBarContainer,levelContainer;
		public UnityEngine.UI.Text cardName,footerStatus,progressResult,level,arenaName,newBadgeText;
		public UnityEngine.UI.Image bG,ball,progress,footer,glow,rarityBg;

		public UnityEngine.UI.Button cardBtn;

		//Prefab object for ball info popup
		public GameObject ballInfoPopUp;
		
		public float progressBarWidth=352f;
	
		public override void resetZoneState()
		{

		}
		
		/// <summary>
		/// Hide card background if it is off screen
		/// </summary>
		void Update(){
			// Cells more than 300 units above the screen top or below zero lose their background;
			// it is switched back on only when currently inactive, avoiding a call every frame.
			if ((this.transform.position.y > (Screen.height + 300)) || (this.transform.position.y<-300f)) {
				this.bG.transform.SetActive(false);
			}else if(!this.bG.transform.gameObject.activeSelf){
				this.bG.transform.SetActive(true);
			}
		}

		public void setData(BallInfo info){
			this.bInfo=info;

			this.glow.SetActive(false);
			switch(info.type)
			{
				case CardType.COMMON:
					// The unlocked background is used only when the ball is neither locked nor
					// unlocked-but-not-found; a card type outside these three cases keeps the
					// sprites from the previous data.
					this.bG.sprite= !info.isUnlockedButCardNotFound && !info.isLocked ? commonUnlockedBG :commonLockedBG;
					this.rarityBg.sprite=commonCardBg;
					break;
				case CardType.EPIC:
					this.bG.sprite= !info.isUnlockedButCardNotFound && !info.isLocked ? epicUnlockedBG :epicLockedBG;
					this.rarityBg.sprite=epicCardBg;
					break;
				case CardType.RARE:
					this.bG.sprite= !info.isUnlockedButCardNotFound && !info.isLocked ? rareUnlockedBG :rareLockedBG;
					this.rarityBg.sprite=rareCardBg;
					break;
			}
			this.footer.sprite= !info.isUnlockedButCardNotFound && !info.isLocked ? footerUnlocked :footerLocked;
			// Reset here because SetGearCardData may have set a gear label on the same badge text.
			this.newBadgeText.text="NEW BALL";
			if(info.isNewBall){
				this.newBallBadge.SetActive(info.isNewBall);
				this.glow.sprite=newCardGlowImg;
				this.glow.SetActive(true);
			}

			this.levelContainer.SetActive(!info.isNewBall);

			this.lockedBadge.SetActive (info.isUnlockedButCardNotFound);
			this.locker.SetActive(info.isLocked);

			this.cardName.text = info.heading.ToUpper();
			this.level.text = info.level.ToString ();
			// Negative amounts are clamped to 0 before they reach the label and the progress
			// ratio.
			if(info.availableCap<0){
				info.availableCap = 0;
			}

			// A total of 0 means there is no count to show, so the label is blanked and the footer
			// hidden.
			if (info.totalCap != 0) {
				this.progressResult.text = string.Empty+info.availableCap+"/"+info.totalCap;
			}else{
				this.progressResult.text = string.Empty;
				footer.SetActive(false);
			}

			//check if its max level
			if (info.level == info.maxLevel) {
				this.progressBarContainer.SetActive(false);
			}

			/* Set Card state
			 - CardState.LOCKED, 
			 - CardState.UNLOCKED_CARD_NOTFOUND, 
			 - CardState.UNLOCKED*/
			if (info.isLocked) {
				this.levelContainer.SetActive (false);
				this.progressBarContainer.SetActive(false);
				this.ball.material = blurUI;
				this.footerStatus.text = "LOCKED";
				this.lockedBadge.SetActive(true);
				this.arenaName.text=info.arenaName;
				this.rarityBg.SetActive(false);
			}else if(info.isUnlockedButCardNotFound){
				this.levelContainer.SetActive (false);
				this.progressBarContainer.SetActive(false);
				this.ball.material = blurUI;
				this.footerStatus.text = "NOT FOUND";
				this.lockedBadge.SetActive (true);
				this.arenaName.text=info.arenaName;
				this.rarityBg.SetActive(false);
			}else{
				this.levelContainer.SetActive (true);
				this.progressBarContainer.SetActive(info.level != info.maxLevel);
				this.ball.material = null;
				this.footerStatus.text = string.Empty;
				this.lockedBadge.SetActive(false);
				this.arenaName.text=string.Empty;
				this.rarityBg.SetActive(true);
			}

			/*
			 * Set progress bar
			 * if ball is upgradable then show progress bar color in green
			 * else show in blue
			 * */
			if (info.availableCap >= info.totalCap && !info.isLocked && !info.isUnlockedButCardNotFound) {
				if(info.totalCap==0){
					this.progress.SetActive(false);
					this.glow.SetActive(false);
					removeBallFromUpgradeBallList();
					// The stash count is refreshed after each removal so it follows the list.
					Singleton<UIManager>.Instance.gameUIManager.mZone.bZone.setStashCount();
				}else{
					this.progress.sprite = greenProgress;
					this.glow.sprite=upgradeCardGlowImg;
					this.glow.SetActive(true);
				}
			}else{
				removeBallFromUpgradeBallList();	
				Singleton<UIManager>.Instance.gameUIManager.mZone.bZone.setStashCount();
				this.progress.sprite = blueProgress;
			}
			
			// Width is the capped ratio times progressBarWidth plus the bar sprite texture width,
			// never below that texture width, e.g. 5 of 10 with a 352 bar and a 20-wide texture
			// gives 0.5*352+20 = 196; any exception, such as a missing sprite, leaves 0.
			float progressWidth = 0f;
			if (info.totalCap != 0) {
				try {
					progressWidth=(float)info.availableCap / (float)info.totalCap;
					progressWidth =(progressWidth >=1f)?1f-0f:progressWidth;
					progressWidth =(progressBarWidth*progressWidth)+this.progress.sprite.texture.width;
					if(progressWidth<this.progress.sprite.texture.width){
						progressWidth=this.progress.sprite.texture.width;
					}
				} catch (System.Exception) {
					progressWidth=0;
				}
			}		
			this.arrow.SetActive (progressWidth == 1f);
			// The bar is hidden whenever the available amount is 0, whatever width was computed;
			// its height is kept from the current rect.
			this.progress.SetActive(info.availableCap!=0);
			this.progress.rectTransform.sizeDelta = new Vector2 (progressWidth, this.progress.rectTransform.rect.height);
			this.equipped.SetActive (info.isEquiped);
			this.ball.sprite = info.ballSprite;
		}

		/// <summary>
		/// Gear cards never show the rarity background, progress bar, arrow or level; lock state
		/// comes from cardState rather than the ball flags.
		/// </summary>
		public void SetGearCardData(StashGearInfo d){
			this.gInfo=d;

			this.glow.SetActive(false);
			this.rarityBg.SetActive(false);
			switch(this.gInfo.cardType)
			{
				case CardType.COMMON:
					this.bG.sprite= d.cardState != CardState.UNLOCKED_CARD_NOTFOUND && d.cardState != CardState.LOCKED ? commonUnlockedBG :commonLockedBG;
					break;
				case CardType.EPIC:
					this.bG.sprite= d.cardState != CardState.UNLOCKED_CARD_NOTFOUND && d.cardState != CardState.LOCKED ? epicUnlockedBG :epicLockedBG;
					break;
				case CardType.RARE:
					this.bG.sprite= d.cardState != CardState.UNLOCKED_CARD_NOTFOUND && d.cardState != CardState.LOCKED ? rareUnlockedBG :rareLockedBG;
					break;
			}
			this.equipped.SetActive(d.isEquipped);

			this.footer.sprite= d.cardState != CardState.UNLOCKED_CARD_NOTFOUND && d.cardState != CardState.LOCKED  ? footerUnlocked :footerLocked;
			this.newBallBadge.SetActive(d.isNew);
			this.glow.sprite=newCardGlowImg;
			this.glow.SetActive(d.isNew);
			this.newBadgeText.text=string.Empty;
			this.lockedBadge.SetActive (d.cardState == CardState.LOCKED || d.cardState == CardState.UNLOCKED_CARD_NOTFOUND);

			this.locker.SetActive(d.cardState == CardState.LOCKED);
			
			this.footerStatus.text=d.cardState == CardState.LOCKED ? "LOCKED" : d.cardState == CardState.UNLOCKED_CARD_NOTFOUND ? "NOT FOUND" : string.Empty;
			// An empty status means the gear is unlocked and found, so the status shows the gear
			// type instead; any type other than jersey or shorts is labelled as shoes.
			if(this.footerStatus.text.CompareTo(string.Empty)==0){
				this.footerStatus.text=d.gearItemtype==GearItemType.JERSEY ? "JERSEY" : d.gearItemtype==GearItemType.SHORTS ? "SHORTS" : "SHOES";
				this.newBadgeText.text=d.gearItemtype==GearItemType.JERSEY ? "NEW JERSEY" : d.gearItemtype==GearItemType.SHORTS ? "NEW SHORTS" : "NEW SHOES";
			}
			this.arenaName.text=d.arenaName;
			this.cardName.text = d.gearName.ToUpper();
			this.ball.sprite = d.gearImage;

			this.progressBarContainer.SetActive(false);
			this.arrow.SetActive(false);
			this.levelContainer.SetActive(false);
		}

		public void resetGearImage(){
			// Reloads the sprite and texture from GearManager into the stored gear data through
			// out parameters, then shows the new sprite.
			Singleton<GearManager>.Instance.getGearSprite (this.gInfo.gearType, this.gInfo.gearId, this.gInfo.gearItemtype, out this.gInfo.gearImage,out this.gInfo.gearTexture);
			this.ball.sprite = this.gInfo.gearImage;
		}

		/// <summary>
		/// Acts only on gear still flagged new: clears the flag, badge and glow, then removes the
		/// gear id from the stash list matching its item type if the id is present.
		/// </summary>
		public void removeItemFromNewlyAddedGearList(){ 
			if (this.gInfo.isNew) {
				this.gInfo.isNew = false;
				this.newBallBadge.SetActive(false);
				this.glow.SetActive (false);
				if(this.gInfo.gearItemtype==GearItemType.JERSEY){
					if(Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.MyStash.NewlyAddedJersies.Contains(this.gInfo.gearId)){
						Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.MyStash.NewlyAddedJersies.Remove(this.gInfo.gearId);
					}
				}else if(this.gInfo.gearItemtype==GearItemType.SHORTS){
					if(Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.MyStash.NewlyAddedShorts.Contains(this.gInfo.gearId)){
						Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.MyStash.NewlyAddedShorts.Remove(this.gInfo.gearId);
					}
				}else if(this.gInfo.gearItemtype==GearItemType.SHOES){
					if(Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.MyStash.NewlyAddedShoes.Contains(this.gInfo.gearId)){
						Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.MyStash.NewlyAddedShoes.Remove(this.gInfo.gearId);
					}
				}
			}
		}

		/// <summary>
		/// Same as the gear version for balls, removing the ball id from the stash list of newly
		/// added balls.
		/// </summary>
		public void removeBallFromNewlyAddedBallList(){
			if (this.bInfo.isNewBall) {
				this.bInfo.isNewBall = false;
				this.newBallBadge.SetActive(false);
				this.glow.SetActive (false);
				if (Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.MyStash.NewlyAddedBalls.Contains (this.bInfo.id)) {
						Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.MyStash.NewlyAddedBalls.Remove (this.bInfo.id);
				}
			}
		}

		/// <summary>
		/// Called from setData whenever the ball is not upgradable; the Contains check makes
		/// repeated calls harmless.
		/// </summary>
		public void removeBallFromUpgradeBallList(){
			if (Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.MyStash.UpgradableBalls.Contains (this.bInfo.id)) {
				Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.MyStash.UpgradableBalls.Remove (this.bInfo.id);
			}
		}
	}
}
