/*
 * Drives a promotional offer popup: fillPromoRelatedValues picks one of two layouts from the
 * Promotions data, fills in its text and images, and wires up that layout's claim button. The
 * customized layout's button calls the FBLoginManager login request and then destroys the popup.
 * The standard layout's button asks every shop listener to buy the promo product and then plays
 * the closing animation. OnEnable logs the screen and hides the bottom-zone particles. OnDisable
 * shows those particles again, turns off the stash canvas effect and the UI camera blur, and
 * re-enables both claim buttons. OnDestroy unloads the background sprite that was loaded from
 * Resources.
 */
using UnityEngine;

using com.quavovel.bball.bagment.zone;
using com.quavovel.bball.zone;
using com.quavovel.util;
using UnityEngine.UI;
using com.quavovel.bball.util;
using com.quavovel.bball.data;
using UnityEngine.EventSystems;
using com.quavovel.bball.client.content;
using com.quavovel.bball.Proxy;
using com.quavovel.bball.api;
using com.quavovel.bball.api.vo;
using com.quavovel.service.net.loadbalance.netlibraryunity;
using com.quavovel.service.net.loadbalance;
using UnityStandardAssets.ImageEffects;
using com.quavovel.bball.ui;
using com.quavovel.bball.Shop;

namespace com.quavovel.bball.manager
{
    public class PromoPopUpManager : BagManager
    {
		private PromoPopUpZone _mZone;
		public PromoPopUpZone mZone
		{
			get
			{
				if (_mZone == null){
					_mZone = GetComponent<PromoPopUpZone>();
				}
				return _mZone;
			}
		}

        public void OnCancelClick()
        {
			UIManager.Instance.coachMsgsManager.sendFTURE_Metrics (GameConstants.FTUE_CLOSE_STARTER_PACK_POPUP, true);
			
            // Closing is left to the animator's DestroyPopupAnimation trigger instead of
            // destroying the object here.
            GetComponent<Animator>().SetTrigger("DestroyPopupAnimation");
        }
		private void OnDisable ()
		{
			UIManager.Instance.uiStashBallManager.mZone.canvasEffect.SetActive (false);
			UIManager.Instance.mZone.uiCamera.GetComponent<BlurOptimized>().enabled = false;
            // Undoes the disabling done inside the claim button listeners.
            mZone.promoPopUp.claimOfferBtn.GetComponent<BButton>().enabled = true;
            mZone.claimButton.GetComponent<BButton>().enabled = true;

			BottomZone zone = UIManager.Instance.gameUIManager.mZone.bZone;

			if (zone.particleObj != null) {
				zone.particleObj.SetActive (true);
			}
        }

        private void OnClaimButtonClick(string productId)
        {
            // Each registered shop listener receives the product id; with no listeners nothing is
            // bought, but the popup still closes.
            AllListeners.Instance.shopListner.ForEach(x => x.buyPromotionPack(productId));
			GetComponent<Animator>().SetTrigger("DestroyPopupAnimation");
        }

        public void fillPromoRelatedValues(Promotions promo)
        {
            if (promo.CustomizedPopUp)
            {
                mZone.promoPopUp2.SetActive(true);
                mZone.promoPopUp.Title.text = promo.PromoPopTitle;
                mZone.promoPopUp.promoReward.text = promo.PromoPopReward;
                // Any currency type other than HARD shows the cred icon; only HARD shows the
                // diamond.
                if(promo.PromoPopRewardCurrencyType != CurrencyType.HARD)
                    mZone.promoPopUp.rewardType.sprite = mZone.CredIcon;
                else
                    mZone.promoPopUp.rewardType.sprite = mZone.DiamondIcon;

                // AddListener adds rather than replaces, so each call to this method stacks
                // another listener on the button.
                mZone.promoPopUp.claimOfferBtn.onClick.AddListener(()=>
                {
                    // Disabling the BButton first blocks repeat clicks before the popup is
                    // destroyed.
                    mZone.promoPopUp.claimOfferBtn.GetComponent<BButton>().enabled = false;
                    com.quavovel.util.Singleton<FBLoginManager>.Instance.sendfacebookLoginRequest(null, false);
                    Destroy(gameObject);
                });
            }
            else
            {
                mZone.promoPopUp1.SetActive(true);
                ShowUniversityBanner(promo);

                // The sprite loaded here is the one OnDestroy unloads.
                mZone.Bg.sprite = Resources.Load<Sprite>(promo.PopupBgName);
                mZone.PromoDesc.text = promo.PromoPopDesc;
                mZone.PromoCost.text = promo.PromoPopCost;
                mZone.PromoActualCost.text = promo.PromoPopActualCost;

                mZone.claimButton.onClick.AddListener(() =>
                {
                    mZone.claimButton.GetComponent<BButton>().enabled = false;
                    OnClaimButtonClick(promo.PromoProductId);
                });
            }
        }
		private void OnEnable()
		{
			GoogleAnalyticsManager.Instance.LogScreen ( PopupType.PromotionalOfferPopup.ToString() );

			BottomZone zone = UIManager.Instance.gameUIManager.mZone.bZone;

			if (zone.particleObj != null) {
				zone.particleObj.SetActive (false);
			}
		}
        private void OnDestroy()
        {
            Resources.UnloadAsset(mZone.Bg.sprite);
        }
        private void ShowUniversityBanner(Promotions promo)
        {
            if(promo.IsUniversityDependent)
            {
                string id = DashboardManager.Instance.dashboardInfo.UserProfileData.UserStats.selectedUniversityId;
                // An id that is empty after trimming leaves the container and title unchanged.
                if(id.Trim().Length > 0)
                {
                    mZone.UniversityInfoContainer.SetActive(true);
                    UniversityData Univ = UIManager.Instance.getUnivData<UniversityData>(univDataRetType.univInfoContainer_ID, id);
                    mZone.PromoTitle.text = Univ.Title + " BUNDLE";
                    AssetBundle uniBundle = AssetBundleManager.Instance.getAssetBundle(DashboardManager.Instance.dashboardInfo.AssetBundleData.UniversityLogos);
                    // The logo is looked up in the university logos bundle by the same id used for
                    // the university data.
                    mZone.universityLogo.sprite = AssetBundleManager.Instance.loadAsset<Sprite>(id, uniBundle);
                }
            }
            else
            {
                mZone.UniversityInfoContainer.SetActive(false);
            }
        }
    }
}
