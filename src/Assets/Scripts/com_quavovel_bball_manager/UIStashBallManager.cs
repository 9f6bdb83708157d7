/*
 * Builds the stash screen's ball and gear cards and handles equipping them. The populate
 * coroutines create cards under their containers, sort each card into one of four per-category
 * lists, and wire its button to showOption. showOption moves one shared option panel onto the
 * tapped card and binds its buttons to equip, compare, info or upgrade actions, which write the
 * choice into the dashboard profile and notify stash listeners. The lists are null until
 * resetCardZonesData runs, so it must be called before cards are populated or refreshed. The class
 * also listens for downloads and refreshes gear images when assets finish loading.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;

using com.quavovel.bball.ui;
using com.quavovel.bball.play.manager;
using com.quavovel.bball.zone;
using com.quavovel.bball.listener;
using com.quavovel.bball.util;
using com.quavovel.bball.api;
using com.quavovel.util;

namespace com.quavovel.bball.manager
{
	/// <summary>
	/// Requiring the zone component means the mZone getter's GetComponent call can find it on the
	/// same GameObject.
	/// </summary>
	[RequireComponent(typeof(UIStashBallZone))]
	public class UIStashBallManager: BManager<UIStashBallManager>,IDownloadListener
	{
		UIStashBallZone _mZone;
		public UIStashBallZone mZone {
			get {
				// Unity's overloaded bool test is false for a destroyed component as well as null,
				// so a destroyed cached zone is fetched again.
				if (!_mZone)
					_mZone = GetComponent<UIStashBallZone> ();
				return _mZone;
			}
		}
		/// <summary>
		/// Resets the zone and replaces the card lists, so references to cards from an earlier
		/// visit are dropped before the screen is repopulated.
		/// </summary>
		public void onBack(){
			mZone.resetZoneState ();
			resetCardZonesData ();
		}
		/// <summary>
		/// Ball cards; sList holds shoes, jList jerseys and shortsList shorts. These lists are the
		/// only way the refresh methods and getCardData reach the cards.
		/// </summary>
		IList<BallCellZone> bList;
		IList<BallCellZone> sList;
		IList<BallCellZone> jList;
		IList<BallCellZone> shortsList;
		/// <summary>
		/// The shared option panel last shown by showOption, which EquipBall hides after equipping.
		/// </summary>
		GameObject option;
		public bool ballScreenAlreadyLaunched;

		void Awake(){
			// Registration here is paired with removal in OnDestroy, so the shared listener
			// collection does not keep calling a destroyed manager.
			Singleton<AllListeners>.Instance.Add<IDownloadListener> (Singleton<AllListeners>.Instance.univDownloadListener, this);
		}

		void OnDestroy ()
		{
			Singleton<AllListeners>.Instance.Remove<IDownloadListener> (Singleton<AllListeners>.Instance.univDownloadListener, this);
		}

		/// <summary>
		/// Replaces every list with a new empty one; the card GameObjects in the old lists are not
		/// destroyed here.
		/// </summary>
		public void resetCardZonesData(){
			bList = new List<BallCellZone> ();
			sList = new List<BallCellZone> ();
			jList = new List<BallCellZone> ();
			shortsList = new List<BallCellZone> ();

			sList.Clear ();
			jList.Clear ();
			shortsList.Clear ();
			bList.Clear ();
		}

		/// <summary>
		/// Clears the equipped mark on every ball card so that EquipBall can then mark just one.
		/// </summary>
		public void refreshCardZonesData(){
			foreach (BallCellZone bcZone in bList) {
				bcZone.equipped.SetActive(false);
				bcZone.bInfo.isEquiped = false;
			}
		}

		/// <summary>
		/// Called from the jersey branch of the use button before the tapped card is marked, so at
		/// most one jersey card shows as equipped.
		/// </summary>
		public void refreshJerseyCards(){
			foreach (BallCellZone bcZone in jList) {
				bcZone.equipped.SetActive(false);
				bcZone.gInfo.isEquipped = false;
			}
		}

		public void refreshShortsCards(){
			foreach (BallCellZone bcZone in shortsList) {
				bcZone.equipped.SetActive(false);
				bcZone.gInfo.isEquipped = false;
			}
		}

		public void refreshShoesCards(){
			Debug.LogError ("***** List Count " + sList.Count);
			foreach (BallCellZone bcZone in sList) {
				bcZone.equipped.SetActive(false);
				bcZone.gInfo.isEquipped = false;
			}
		}
		/// <summary>
		/// An empty array creates no header block. Cards are built in batches, waiting for the end
		/// of the frame after every sixth card, so 14 cards wait after the 6th and the 12th and
		/// build the last 2 in a third frame.
		/// </summary>
		public IEnumerator populateBallCards(BallInfo[] info, string header, string tagLine){
			if(info.Length != 0){
				mZone.scrollController.calculatePosition (1);
				GameObject cardType = (GameObject)Instantiate(mZone.ballTypePrefab);
				cardType.transform.SetParentReset(mZone.ballTypeContainer.transform);
				BallTypeZone btZone = cardType.GetComponent<BallTypeZone>();
				btZone.setData(header,tagLine);
				int c=0;
				foreach(BallInfo i in info){
					c++;
					BallCardBehaviour(btZone, i);
					if (c % 6 == 0)
						yield return new WaitForEndOfFrame ();
				}
			}
			yield return 0;
		}

		/// <summary>
		/// Same batching as the ball version, but it waits with null (the next frame), parents to
		/// the gear container and does not recalculate the scroll position.
		/// </summary>
		public IEnumerator populateGearCards(StashGearInfo[] info, string header, string tagLine)
		{
			if (info.Length != 0) {
				GameObject cardType = (GameObject)Instantiate (mZone.ballTypePrefab);
				cardType.transform.SetParentReset (mZone.gearTypeContainer.transform);
				BallTypeZone btZone = cardType.GetComponent<BallTypeZone> ();
				btZone.setData (header, tagLine);
				int c = 0;
				foreach (StashGearInfo i in info) {
					c++;
					GearCardBehaviour (btZone, i);
					if (c % 6 == 0)
						yield return null;
				}
			}
			yield return 0;
		}

		/// <summary>
		/// Cards whose gear type is not jersey, shorts or shoes are shown but go into no list, so
		/// the refresh methods and getCardData never reach them. The card's first child is hidden.
		/// </summary>
		private void GearCardBehaviour (BallTypeZone btZone, StashGearInfo i)
		{
			GameObject card = (GameObject)Instantiate (mZone.ballCardPrefab);
			card.transform.SetParentReset (btZone.ballCardContainer);
			BallCellZone bcZone = card.GetComponent<BallCellZone> ();	
			bcZone.SetGearCardData (i);

			if (i.gearItemtype == GearItemType.JERSEY) 
			{
				jList.Add (bcZone);
			}
			else if (i.gearItemtype == GearItemType.SHORTS) 
			{
				shortsList.Add (bcZone);
			}
			else if (i.gearItemtype == GearItemType.SHOES) 
			{
				sList.Add (bcZone);
			}

			bcZone.cardBtn.onClick.AddListener (delegate {
				showOption (card.transform, bcZone);  
			});
			card.transform.GetChild (0).SetActive (false);

		}


		/// <summary>
		/// While the tutorial is on, the card headed "Fast Break" also copies its data onto the
		/// stash tutorial ball object, which gets its own click handler leading to
		/// showOptionFtueBall.
		/// </summary>
		private void BallCardBehaviour(BallTypeZone btZone, BallInfo i){
			GameObject card = (GameObject)Instantiate(mZone.ballCardPrefab);
			card.transform.SetParentReset(btZone.ballCardContainer);
			BallCellZone bcZone = card.GetComponent<BallCellZone>();	
			bcZone.setData (i);
			bList.Add (bcZone);
			if(GameManager.Instance.tutorialType==Tutorial.ENABLED && bcZone.bInfo.heading=="Fast Break"){
				StashZone sZone 					= Singleton<UIManager>.Instance.stashManager.sZone;
				BallCellZone a 						= sZone.stashFtueBall.mObj.GetComponent<BallCellZone>();
				a.setData(i);
				a.cardBtn.onClick.AddListener(delegate{
					showOptionFtueBall(a);
				});
			}
				
			bcZone.cardBtn.onClick.AddListener (delegate {
				showOption(card.transform,bcZone);  
			});
		}

		/// <summary>
		/// Sends a tutorial metric and opens the tutorial ball's options. Upgrade listeners are
		/// cleared before binding, so repeated taps do not stack handlers; the upgrade opens the
		/// popup at a fixed position and tells coach listeners to show the upgrade message.
		/// </summary>
		public void showOptionFtueBall(BallCellZone bZone){
			StashZone sZone 											= Singleton<UIManager>.Instance.stashManager.sZone;
			Singleton<UIManager>.Instance.coachMsgsManager.sendFTURE_Metrics(GameConstants.FTUE_SELECT_FAST_BREAK, false);
			sZone.stashFtueBall.optionContainer.SetActive(true);
			sZone.stashFtueBall.upgradeButton.onClick.RemoveAllListeners();
			sZone.stashFtueBall.upgradeButton.onClick.AddListener(delegate{
				Singleton<UIManager>.Instance.coachMsgsManager.sendFTURE_Metrics(GameConstants.FTUE_TAP_ON_UPGRADE_IN_STASH, false);
				sZone.stashFtueBall.optionContainer.SetActive(false);
				BallInfoPopupZone bpZone 								= getBallInfoPopUp(bZone.ballInfoPopUp,mZone.ballInfoPopUpParent);
				bpZone.setDataForEquiped(bZone,BallDetailPopUpType.UPGRADE,true);
				bpZone.GetComponent<RectTransform>().anchoredPosition	= new Vector2(0,160);
				bpZone.blastCamera.transform.localPosition 				= new Vector3(31,-163,-770);
				Singleton<AllListeners>.Instance.coachMsgsListener.ForEach(x=>{x.onMsgEvent(CoachMsgEvents.DISP_COACH_UPGRADEBALL);});
			});
		}


		/// <summary>
		/// The order matters: the sprite is copied first, then refreshCardZonesData clears every
		/// ball's mark before this card is marked, and the architecture manager is told the new
		/// ball id.
		/// </summary>
		public void EquipBall(BallCellZone bcZone)
		{
            Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.UserStats.UserBall.ballSprite
                = bcZone.bInfo.ballSprite;

            refreshCardZonesData ();
			bcZone.bInfo.isEquiped = true;

			bcZone.equipped.SetActive(true);

			Singleton<BallArchitectureManager>.Instance.changeEquippedBall(bcZone.bInfo.id);

			if (option != null)
				option.SetActive (false);

			// The selected id is one-based with a "T" prefix: bInfo.id 2 gives "T3".
			// getBallId("T3") minus one is then passed to getBallLevel.
			string id = "T" + (bcZone.bInfo.id + 1);
			Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.UserStats.SelectedBallId = id;

			string level = "-1";
			level = Singleton<BallArchitectureManager>.Instance.getBallLevel(Singleton<BallArchitectureManager>.Instance.getBallId(id) - 1).ToString();
			Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.UserGameData.selectedBallLvl = level;
			// UserBall is replaced with the stash item manager's data for the new id after the
			// sprite was set on the previous object.
			Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.UserStats.UserBall = Singleton<EnvironmentManager>.Instance.mZone.stashItemManager.getBallData(id);

			Singleton<AllListeners>.Instance.stashListeners.ForEach(x=>{
				x.selectedItem(bcZone.bInfo.ballTexture,GearItemType.BALLS);
			});
		}

		/// <summary>
		/// The shared panel is parented under the tapped card at local zero so it appears over that
		/// card. A non-null bInfo means a ball card; otherwise the gear info decides the buttons.
		/// </summary>
		public void showOption(Transform parent,BallCellZone bcZone){
			
			option = mZone.ballCardOption;
			option.transform.SetParent (parent);
			option.transform.localPosition = Vector3.zero;
			BallCardOptionZone b = option.GetComponent<BallCardOptionZone> ();
			if (bcZone.bInfo != null) 
            {
                if (bcZone.bInfo.isLocked || bcZone.bInfo.isUnlockedButCardNotFound) 
                {
					// Locked balls, or unlocked balls whose card is missing, get only a COMPARE
					// action against whatever getSelectedBall returns, and the popup's equip
					// button is hidden.
					b.showBtnForLockedBall ();
					b.infoBtn.GetComponentInChildren<Text> ().text = "COMPARE";
					option.SetActive (true);
					b.infoBtn.onClick.AddListener (delegate {
						BallInfoPopupZone bpZone = getBallInfoPopUp(bcZone.ballInfoPopUp,mZone.ballInfoPopUpParent);
						BallCellZone b1 = getSelectedBall();
						bpZone.setDataForCompare (b1, bcZone, BallDetailPopUpType.COMPARE);
						option.SetActive (false);
						bpZone.equipButton.SetActive (false);
					});
				} 
                else 
                {
					b.showBtnForGear ();
					b.showBtn (bcZone.bInfo);
					// Opening an unlocked ball clears its newly-added entry and recomputes the
					// stash count badge.
					bcZone.removeBallFromNewlyAddedBallList ();
					Singleton<UIManager>.Instance.gameUIManager.mZone.bZone.setStashCount ();

					b.useBtn.onClick.AddListener (delegate {

						Singleton<GameAudioManager>.Instance.playCoachSFXSound (Resources.Load (GameConstants.POPUP_APPEAR_SOUND) as AudioClip);
						EquipBall (bcZone);
						option.SetActive (false);
					});

					// Info listeners are cleared before binding, so a tap runs only this card's
					// action. Equipped balls show their own details as INFO; others are compared
					// with the equipped ball.
					b.infoBtn.onClick.RemoveAllListeners ();
					b.infoBtn.GetComponentInChildren<Text> ().text = (bcZone.bInfo.isEquiped) ? "INFO" : "COMPARE";

					b.infoBtn.onClick.AddListener (delegate {

						BallInfoPopupZone bpZone = getBallInfoPopUp (bcZone.ballInfoPopUp, mZone.ballInfoPopUpParent);

						if (bcZone.bInfo.isEquiped)
						{
							bpZone.setDataForEquiped (bcZone, BallDetailPopUpType.EQUIPPED, true);
						}
						else
						{
							BallCellZone b1 = getSelectedBall ();
							bpZone.setDataForCompare (b1, bcZone, BallDetailPopUpType.COMPARE);
						}
						// The first scroll cell is hidden while the detail popup is open.
						mZone.scrollController.cells [0].SetActive (false);
						option.SetActive (false);
					});

					b.updateBtn.onClick.RemoveAllListeners ();
					b.updateBtn.onClick.AddListener (delegate {
						BallInfoPopupZone bpZone = getBallInfoPopUp (bcZone.ballInfoPopUp, mZone.ballInfoPopUpParent);
						bpZone.setDataForEquiped (bcZone, BallDetailPopUpType.UPGRADE, true);
						option.SetActive (false);
						mZone.scrollController.cells [0].SetActive (false);
					});
					option.SetActive (true);
				}
			}
            else
                if (bcZone.gInfo.isEquipped || bcZone.gInfo.cardState == CardState.EMBIGIOUS_CARD || bcZone.gInfo.cardState == CardState.UNLOCKED_CARD_NOTFOUND)
                {
					// Gear that is already equipped, or in one of these two card states, gets no
					// option panel; its glow and new badge are turned off instead.
					option.SetActive(false);
					bcZone.glow.gameObject.SetActive(false);
					bcZone.newBallBadge.SetActive(false);
				}
				else {
					b.showBtnForGear();
					option.SetActive(true);
					bcZone.removeItemFromNewlyAddedGearList();
					Singleton<UIManager>.Instance.gameUIManager.mZone.bZone.setStashCount();

					b.useBtn.onClick.AddListener(delegate {

						Singleton<GameAudioManager>.Instance.playCoachSFXSound(Resources.Load(GameConstants.POPUP_APPEAR_SOUND) as AudioClip);
						// Each case notifies stash listeners, stores the gear id in the matching
						// selected-id field and clears that category's marks. The tapped card is
						// marked after the switch, so only it stays marked in its category.
						switch( bcZone.gInfo.gearItemtype)
						{			
						case GearItemType.JERSEY:
							Singleton<AllListeners>.Instance.stashListeners.ForEach(x=>{
								x.selectedItem(bcZone.gInfo.gearTexture,GearItemType.JERSEY);
							});
							Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.UserStats.SelectedJerseyId = bcZone.gInfo.gearId;

							refreshJerseyCards ();
							break;

						case GearItemType.SHORTS:
							Singleton<AllListeners>.Instance.stashListeners.ForEach(x=>{
								x.selectedItem(bcZone.gInfo.gearTexture,GearItemType.SHORTS);
							});
							Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.UserStats.SelectedShortsId = bcZone.gInfo.gearId;

							refreshShortsCards ();
							break;

						case GearItemType.SHOES:
							Singleton<AllListeners>.Instance.stashListeners.ForEach(x=>{
								x.selectedItem(bcZone.gInfo.gearTexture,GearItemType.SHOES);
							});
							Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.UserStats.SelectedShoesId = bcZone.gInfo.gearId;

							refreshShoesCards ();
							break;
						}
						// Flags the stash item manager that worn gear changed.
						Singleton<EnvironmentManager>.Instance.mZone.stashItemManager.gearChanged_flag = true;
						bcZone.gInfo.isEquipped = true;
						bcZone.equipped.SetActive(true);

						option.SetActive(false);
					});

				}
			// Passing true keeps the panel's on-screen position while moving it out of the card's
			// hierarchy.
			option.transform.SetParent (mZone.ballCardOptionContainer,true);
		}

		public void disableCardOption()
		{
			mZone.ballCardOption.SetActive (false);
		}

		/// <summary>
		/// Rotates the first three entries in place: [A, B, C, D] becomes [B, C, A, D], and the
		/// same array is returned. Fewer than three entries throws IndexOutOfRangeException.
		/// </summary>
		BallInfo[] reArrangeBallPositionInUI(BallInfo[] info ){
			
			BallInfo a 								= info[0];
			info[0] 								= info[1];
			info[1] 								= info[2];
			info[2] 								= a;
			return info;

		}

		/***** ---- Tut Util ---- *******/

		void makeHomeInteractable(){
			Singleton<UIManager>.Instance.gameUIManager.mZone.bZone.home.interactable   = true;
		}

		/// <summary>
		/// Acts only while the tutorial is on: it sends the final tutorial metric, turns the
		/// tutorial off, stores the user id under the notification permission key, hides the
		/// tutorial overlays and shows the top panel.
		/// </summary>
		public void checkIfFirstTime(){
			if (GameManager.Instance.tutorialType == Tutorial.ENABLED) {
                Singleton<UIManager>.Instance.coachMsgsManager.sendFTURE_Metrics(GameConstants.FTUE_TAP_CONTINUE_AFTER_BALL_UPGRADE, false);
                GameManager.Instance.tutorialType   	 										= Tutorial.DISABLED;
                PlayerPrefs.SetString (PrefsConsts.NOTIFICATION_PERMISSION, Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.UserStats.userID); 
                Singleton<UIManager>.Instance.gameUIManager.mZone.bZone.ftueBlackBg.SetActive(false);
				Singleton<UIManager>.Instance.gameUIManager.mZone.bZone.animatingBottomBarText(false,true,false);
	            mZone.ftueChanges.TapTheSS.SetActive(false);
				mZone.ftueChanges.blackBg.SetActive(false);
				Singleton<UIManager>.Instance.gameUIManager.mZone.topPanel.mobj.SetActive(true);
			}
		}

		/// <summary>
		/// Broadcasts the stash tip event to every coach message listener; disableStashTip sends
		/// the matching removal event.
		/// </summary>
		void enableStashTip(){
			Singleton<AllListeners>.Instance.coachMsgsListener.ForEach(z=>{z.onMsgEvent(CoachMsgEvents.DISP_COACH_STASH_TIP);});
		}
		void disableStashTip(){
			Singleton<AllListeners>.Instance.coachMsgsListener.ForEach(z=>{z.onMsgEvent(CoachMsgEvents.REM_COACH_STASH_TIP);});
		}

		public void refreshDetailPopup(BallDetailPopupZone bpZone, BallInfo i){
			
			// Only the upgrade button's listeners are cleared, through the project's callback
			// helper.
			bpZone.upgradeBtn.onClick.RemoveAllListeners_Callback(bpZone.upgradeBtn);
		}
			
		/// <summary>
		/// Returns the first ball card marked equipped. When none is marked, it returns a newly
		/// constructed BallCellZone that is not in any list, so callers get a non-null value.
		/// </summary>
		BallCellZone getSelectedBall(){
			BallCellZone a  = new BallCellZone ();
			foreach (BallCellZone b in bList) {
				if (b.bInfo.isEquiped) {
					return b;
				}
			}
			return a;
		}

		/// <summary>
		/// Assigning transform.parent keeps the world position, so local position and scale are
		/// then reset to place the popup at the parent's origin.
		/// </summary>
		BallInfoPopupZone getBallInfoPopUp(GameObject obj, Transform parent){
			GameObject bp 				= (GameObject)Instantiate(obj);
			bp.transform.parent			= parent;
			bp.transform.localPosition	= Vector3.zero;
			bp.transform.localScale		= Vector3.one;
			BallInfoPopupZone bpZone	= bp.GetComponent<BallInfoPopupZone>();
			return bpZone;
		}

		/// <summary>
		/// Picks the list by type and matches only cards with a non-null bInfo whose id equals the
		/// given id. An unmatched id, or a type outside the four cases, returns a new unlisted
		/// BallCellZone.
		/// </summary>
		public BallCellZone getCardData(int id,GearItemType type){
			BallCellZone a = new BallCellZone();
			IList<BallCellZone> List = new List<BallCellZone> ();
			switch (type) {
			case GearItemType.BALLS:
				List = bList;
				break;
			case GearItemType.JERSEY:
				List = jList;
				break;
			case GearItemType.SHOES:
				List = sList;
				break;
			case GearItemType.SHORTS:
				List = shortsList;
				break;
			}
			foreach (BallCellZone bcZone in List) {
				if (bcZone.bInfo != null && bcZone.bInfo.id == id) {
					return bcZone;
				}
			}
			return a;
		}

		#region IDownloadListener implementation

		/// <summary>
		/// No work is done when a download starts.
		/// </summary>
		public void downloadingStarted () {}

		/// <summary>
		/// The asset bundle list download is ignored. For any other URL, gear assets are reloaded,
		/// then the gear lists are scanned and cards of gear type JERSEYS reset their images. The
		/// null checks allow a download to finish before resetCardZonesData has created the lists.
		/// </summary>
		public void downloadingComplete (string url) {
			if (url.Equals ("AssetBundle/aburl_list_and"))
				return;

			Singleton<GearManager>.Instance.loadAssetsForGear ();

			if (jList != null) {
				foreach (BallCellZone bcZone in jList) {
					if (bcZone.gInfo.gearType == GearType.JERSEYS) {
						bcZone.resetGearImage ();
					}
				}
			}

            if(sList != null)
            {
                foreach (BallCellZone bcZone in sList)
                {
                    if (bcZone.gInfo.gearType == GearType.JERSEYS)
                    {
                        bcZone.resetGearImage();
                    }
                }
            }

			if (shortsList != null) {
				foreach (BallCellZone bcZone in shortsList) {
					if (bcZone.gInfo.gearType == GearType.JERSEYS) {
						bcZone.resetGearImage ();
					}
				}
			}
		}

		/// <summary>
		/// Progress updates are ignored.
		/// </summary>
		public void downloadingGoingOn (float percentage) {}
		#endregion

	}

}
