/*
 * Drives a level-up reward popup that can show a bag, a 500-cred grant, a new arena or a new
 * player title, and handles the claim-now and claim-later choices. One of showBagValues,
 * showArenaValues or showTitleValues fills the shared LevelPanelPrefabZone and wires the buttons.
 * The click handlers then pay out through the bag, currency and level-up managers and close the
 * popup with an Animator trigger. A claim-now registers this card with the shop-card listener
 * list, and OnCardClaimFinish removes it again. Blur and VFX state on the UI managers is toggled
 * along the way.
 */
using UnityEngine;
using com.quavovel.bball.play.manager;
using com.quavovel.bball.manager;
using com.quavovel.bball.util;
using System;
using com.quavovel.bball.VFX;
using com.quavovel.bball.api;
using com.quavovel.bball;
using com.quavovel.bball.playerProfile;
using UnityEngine.UI;
using com.quavovel.bball.CoachMsgs;
using com.quavovel.util;
using com.quavovel.bball.stash;
using UnityStandardAssets.ImageEffects;
using com.quavovel.bball.data;
using com.quavovel.bball.listener;
using com.quavovel.bball.message;

/// <summary>
/// Implements IShopCard so the shop listener list can call OnCardClaimFinish once a bag claimed
/// through ClaimNowClicked has been handled.
/// </summary>
public class LevelPanelPrefabManager : MonoBehaviour, IShopCard
{
	/// <summary>
	/// Holds the index passed to whichever show method ran last.
	/// </summary>
	public int myIndex;


	[SerializeField]
	private PopupType popup_type;
    
	/// <summary>
	/// Cache filled on first access through the lpZone property.
	/// </summary>
	private LevelPanelPrefabZone _lpZone;
	private GameObject arena_Panel;
	private GameObject reward_Panel;
	/// <summary>
	/// Remembered so OnCardClaimFinish knows which kind of bag was claimed.
	/// </summary>
	private BagType currentBagType;

	/// <summary>
	/// Runs after a claim-now. For a BagType.L bag it reports the bag with false, unless the
	/// FTUE_PACK_ACHVD pref is already 1. It then always sets that pref to 2, so later claims skip
	/// the report, and it unsubscribes this card.
	/// </summary>
	public void OnCardClaimFinish ()
	{
		if (currentBagType == BagType.L && PlayerPrefs.GetInt ("FTUE_PACK_ACHVD") != 1) {
			Singleton<UIManager>.Instance.levelUpManager.OnBagReceived (false);
		}
		PlayerPrefs.SetInt ("FTUE_PACK_ACHVD", 2);
		Singleton<AllListeners>.Instance.shopCardListener.Remove (this);
	}

	public LevelPanelPrefabZone lpZone {
		get {
			if (_lpZone == null) {
				_lpZone = GetComponent<LevelPanelPrefabZone> ();
			}
			return _lpZone;
		}			
	}

	/// <summary>
	/// Returns the bag image index from changeBagImage. For BagType.A it wires its own buttons and
	/// returns early, so the cred check and the later listeners run only for other bag types.
	/// </summary>
	public int showBagValues (int index, GameObject bagVFX, BagType bag = BagType.L, int starIndex = 0, int totalMatches = 0)
	{
		// In the basic tutorial the claim-later option is removed, so the reward must be claimed
		// now.
		if (BManager<com.quavovel.bball.manager.GameManager>.Instance.tutorialType == TutorialType.BASIC) {
			Destroy (lpZone.ClaimLaterButton.gameObject);
			Singleton<DashboardManager>.Instance.dashboardInfo.save ();
		}
		
		myIndex = index;
		lpZone.level.text = index.ToString ();
		
		currentBagType = bag;
		
		if (bag == BagType.A) {
			lpZone.level.SetActive (false);
			
			if (lpZone.levelUp) {
				lpZone.levelUp.SetActive (false);
			}
			
			lpZone.ClaimNowButton.onClick.AddListener (
			  () => {
					ClaimNowClicked (index, BagType.A, starIndex);
					disableBlurEffect ();
			  }
			);
			
				
			lpZone.ClaimLaterButton.onClick.AddListener (
			()=>{
					ClaimLaterClicked (BagType.A, index, starIndex);
					disableBlurEffect ();
			}
			);

			// Diamond bags of type BagType.A cannot be put off, so their claim-later button is
			// destroyed. The match ignores case because of ToUpper.
			if (Singleton<BagManager>.Instance.createBagSaveString (BagType.A, index, starIndex).ToUpper ().Contains ("DIAMONDBAG") && bag == BagType.A) {
				Destroy (lpZone.ClaimLaterButton.gameObject);
			}

			return changeBagImage (bagVFX, bag, index, starIndex);
		} else if (bag == BagType.L) {
			// Level-up bag data is zero-based, hence index - 1.
			string levelUp_BagName = Singleton<UIManager>.Instance.getInGameBagData<BagPack> (ingameBagDataRetType.LevelUpBagInfoData, index - 1).name.ToUpper ();

			// _lpZone is already filled by the lpZone access above. The Replace splits the word,
			// so a name like "XBAG" is shown as "X BAG".
			_lpZone.title.text = "YOU HAVE EARNED A " + levelUp_BagName.ToString ().ToUpper ().Replace ("BAG", " BAG");
						
			int levelUp_BagName_level = Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.UserStats.Level;
			// The image comes from the player's current level minus one, not from the index
			// argument.
			int bag_imageindex = Singleton<BagManager>.Instance.bagIndexFromString (Singleton<BagManager>.Instance.createBagSaveString (BagType.L, (levelUp_BagName_level - 1)));
			_lpZone.bag.SetActive (true);
			_lpZone.bag.sprite = Singleton<UIManager>.Instance.gameUIManager.shopManager.sZone.bagsImages.BaseImages [bag_imageindex];
		}

		// A totalMatches of 1 swaps the bag for a 500 cred grant, with no claim-later, a pulsing
		// claim-now button and an FTUE metric.
		if (totalMatches == 1) {
			_lpZone.bag.SetActive (false);
			_lpZone.credImg.SetActive (true);
			_lpZone.credImg.sprite = lpZone.cred;      
			lpZone.ClaimLaterButton.SetActive (false);
			_lpZone.title.text = "YOU HAVE EARNED 500 CRED";
			lpZone.ClaimNowButton.GetComponent<TweenScale> ().enabled = true;      
			Singleton<UIManager>.Instance.gameUIManager.showTopBar ();
			//FTUE
			Singleton<UIManager>.Instance.coachMsgsManager.sendFTURE_Metrics (GameConstants.FTUE_LEVEL_UP_POPUP);
		} else {
			lpZone.ClaimNowButton.GetComponent<TweenScale> ().enabled = false;        
		}
		
		lpZone.ClaimNowButton.onClick.AddListener (
		  () => {
				ClaimNowClicked (index, BagType.L, 0, totalMatches);
		  }    
		);
		
		lpZone.ClaimLaterButton.onClick.AddListener (
		  () => {
			disableBlurEffect ();
			ClaimLaterClicked (BagType.L, index, totalMatches);
		  }    
		);

		// For every type other than BagType.A the image is looked up as a BagType.L bag.
		return changeBagImage (bagVFX, BagType.L);
	}

	/// <summary>
	/// Builds the same bag save string that the claim handlers use, resolves it to an image index
	/// and puts that texture on the bag VFX material when a VFX object is given. The index is
	/// returned either way.
	/// </summary>
	private int changeBagImage (GameObject bagVFX, BagType bag = BagType.L, int index = 0, int starIndex = 0)
	{
		int _levelUp_BagName_level = Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.UserStats.Level;

		string itemName = string.Empty;
		if (bag == BagType.L) {
			itemName = Singleton<BagManager>.Instance.createBagSaveString (BagType.L, (_levelUp_BagName_level - 1));
		} else if (bag == BagType.A) {
			itemName = Singleton<BagManager>.Instance.createBagSaveString (BagType.A, index, starIndex);
		}		
		
		int bag_index = Singleton<BagManager>.Instance.bagIndexFromString (itemName);
		
		if (bagVFX != null) {
			bagVFX.GetComponent<LevelUpBagVFX_Zone> ().bagMaterial.mainTexture = Singleton<UIManager>.Instance.gameUIManager.shopManager.sZone.bagsImages.BaseImages [bag_index].texture;
		}
		return bag_index;
	}

	public void showArenaValues (int index, int arenaIndex)
	{
		myIndex = index;

		ArenaSelection _arenaData = Singleton<UIManager>.Instance.getArenaData<ArenaSelection> (arenaDataRetType.dataInfoContainer, arenaIndex);


		Debug.LogError ("Arena Index " + arenaIndex);

		// Arena preview sprites are numbered from one, so arenaIndex 0 loads "ArenaPrev_1".
		loadBundle (arenaIndex + 1);

		Singleton<UIManager>.Instance.levelUpManager.enableBlurEffect ();
		lpZone.title.text = _arenaData.title;
	}

	/// <summary>
	/// Loads the preview sprite from the arena background bundle, which must already be loaded by
	/// AssetBundleManager.
	/// </summary>
	private void loadBundle (int index)
	{
		AssetBundle arena_bundle = Singleton<AssetBundleManager>.Instance.getAssetBundle (Singleton<DashboardManager>.Instance.dashboardInfo.AssetBundleData.ArenaBgURL);
				
		lpZone.arena.sprite = arena_bundle.LoadAsset<Sprite> ("ArenaPrev_" + index);
	}


	public void showTitleValues (int index)
	{
		myIndex = index;
		
		lpZone.title.text = Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.UserStats.PlayerTitle.ToUpper();
		
	}
	
	public void titleClaim ()
	{
		Singleton<GameAudioManager>.Instance.playCredTransferSound (Resources.Load (GameConstants.M2G_MOVE_2_NEXT_LEVEL_NODE) as AudioClip);
		Singleton<UIManager>.Instance.levelUpManager.OnTitleUpClaim ();
		disableBlurEffect ();
		transform.GetComponent<Animator> ().SetTrigger ("DestroyPopupAnimation");
	}
	
	/// <summary>
	/// Blur is turned off and then on again if a promotional popup clone exists in the scene, so
	/// the blur stays behind that popup. This order has to be kept.
	/// </summary>
	public void arenaClaim ()
	{
		Singleton<GameAudioManager>.Instance.playCredTransferSound (Resources.Load (GameConstants.M2G_MOVE_2_NEXT_LEVEL_NODE) as AudioClip);

		disableBlurEffect ();

		GameObject _prom_Obj = GameObject.Find ("PromotionalPopUp(Clone)");

		if (_prom_Obj != null) {
			Singleton<UIManager>.Instance.levelUpManager.enableBlurEffect ();
		}

		Singleton<UIManager>.Instance.levelUpManager.OnArenaClaim ();
		
		transform.GetComponent<Animator> ().SetTrigger ("DestroyPopupAnimation");
	}
	
	
	/// <summary>
	/// The claim-now button is disabled and greyed first so it cannot be pressed twice. Registering
	/// this card makes OnCardClaimFinish run later.
	/// </summary>
	private void ClaimNowClicked (int index, BagType bag, int starIndex = 0, int totalMatches = 0)
	{		
		lpZone.ClaimNowButton.GetComponent<BButton>().enabled = false;
		lpZone.ClaimNowButton.GetComponent<BImage>().sprite = lpZone.buttonDisabled;
		
		Singleton<AllListeners>.Instance.shopCardListener.Add (this);
		string bag_name_string = string.Empty;
		Singleton<UIManager>.Instance.gameUIManager.showUserInfo (true);
		// Cred path: plays the fly-to-top-bar effect, grants 500 soft currency and defers cleanup
		// through Invoke.
		if (totalMatches == 1) {

			Singleton<GameAudioManager>.Instance.playCredTransferSound_New (Resources.Load (GameConstants.CRED_TRANSFER_COIN_SOUND) as AudioClip);

			GameObject credEffect = Instantiate (lpZone.credFly) as GameObject;
			EffectManager eff = credEffect.GetComponentInChildren<EffectManager> ();
			eff.transform.localPosition = lpZone.credImg.transform.position - new Vector3 (0, 180, 0);
			// The offsets scale from a 640x1136 reference in integer arithmetic. For example, a
			// height of 1920 gives 260*1920/1136 = 439, and a width of 1080 gives 50*1080/640 =
			// 84.
			float yDiff = 260 * Screen.height / 1136;
			float xdiff = 50 * Screen.width / 640;
			Vector3 target = Singleton<UIManager>.Instance.gameUIManager.mZone.topBar.credIcon.transform.position;
			eff.target.position = Camera.main.ScreenToWorldPoint (Camera.main.WorldToScreenPoint (target - new Vector3 (xdiff, yDiff, 0)));
			var newPos = eff.target.localPosition;
			// The target's local position is mirrored by negating it after the world-space
			// placement.
			newPos *= -1;
			eff.target.localPosition = newPos;
			
			eff.timeToReachTarget = 2.2f;
			
			eff.playEffect ();
			//FTUE
			Singleton<UIManager>.Instance.coachMsgsManager.sendFTURE_Metrics (GameConstants.FTUE_LEVEL_UP_CLAIM_CRED);
			
			PlayerPrefs.SetInt (PrefsConsts.FTUE_TUT_GAME_1_STARTED, 1);
			
			Singleton<CurrencyManager>.Instance.addCurrency (CurrencySourceType.FTUE_LEVELUPCREDS, CurrencyType.SOFT, 500, false, 50);
			// Invoke looks methods up by name, so renaming these methods breaks the calls. Cleanup
			// at 2.3 s comes after the 2.2 s fly time, and the sound stops earlier at 1.2 s.
			Invoke ("stopCredTransferSound", 1.2f);
			Invoke ("continueFTUEAfterCredClaim", 2.3f);
		} else {
			
			disableBlurEffect ();
			if (bag == BagType.L) {
				int _levelUp_BagName_level = Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.UserStats.Level;
				bag_name_string = Singleton<BagManager>.Instance.createBagSaveString (BagType.L, (_levelUp_BagName_level - 1));
			} else if (bag == BagType.A) {
				bag_name_string = Singleton<BagManager>.Instance.createBagSaveString (BagType.A, index, starIndex);
			}
			// Bag path: rebuilds the same save string that changeBagImage used and passes it to
			// the shop to claim.
			Singleton<UIManager>.Instance.gameUIManager.shopManager.claimBag (bag_name_string);
			
			Singleton<UIManager>.Instance.levelUpManager.DestroyBagVFX ();
			
			transform.GetComponent<Animator> ().SetTrigger ("DestroyPopupAnimation");
			
			// Stores a marker such as "5_BAG" for level 5.
			PlayerPrefs.SetString ("LCU", index + "_BAG");
		}
	}
	public void stopCredTransferSound ()
	{
		Singleton<GameAudioManager>.Instance.stopCredAndXpTransferSound_1 ();
	}

	/// <summary>
	/// Finishes the cred grant. It hides the top panel, reports all prizes received and removes the
	/// bag VFX. After exactly one total match it shows the FTUE coach messages and sends the
	/// level-up event to every coach listener.
	/// </summary>
	void continueFTUEAfterCredClaim ()
	{
		Singleton<UIManager> .Instance.gameUIManager.mZone.topPanel.mobj.SetActive (false);
		disableBlurEffect ();
		Singleton<UIManager> .Instance.levelUpManager.AllPrizeReceived ();
		Singleton<UIManager> .Instance.levelUpManager.DestroyBagVFX ();
		if (Singleton<DashboardManager> .Instance.dashboardInfo.TOTAL_MATCHES () == 1) {
			Singleton<UIManager> .Instance.gameUIManager.mZone.ftueCoachMessages.SetActive (true);
			Singleton<AllListeners> .Instance.coachMsgsListener.ForEach (
					x => {
						x.onMsgEvent (CoachMsgEvents.DISP_COACHMSG_LEVELUP);
					}
		 );
		}
		transform.GetComponent<Animator> ().SetTrigger ("DestroyPopupAnimation");
		// The top bar stays hidden until the result screen's home button is pressed.
		Singleton<UIManager> .Instance.gameUIManager.gameEndManager.mZone.resultScreen.homeButton.onClick.AddListener (
			() => {
				Singleton<UIManager> .Instance.gameUIManager.mZone.topBar.mObj.SetActive (true);
			}
				);
	}

	/// <summary>
	/// Same teardown as above, but the object is destroyed at once instead of through the animation
	/// trigger.
	/// </summary>
	void ClearAfter1stMatch ()
	{
		disableBlurEffect ();
		Singleton<UIManager> .Instance.levelUpManager.AllPrizeReceived ();
		Singleton<UIManager> .Instance.levelUpManager.DestroyBagVFX ();
		Destroy (this.gameObject);
	}

	public void ClaimLaterClicked (BagType bag, int index, int starIndex = 0, int totalMatches = 0)
	{
		Singleton<UIManager>.Instance.gameUIManager.showUserInfo (true);
		if (bag == BagType.A) {
			string itemName = Singleton<BagManager>.Instance.createBagSaveString (BagType.A, index, starIndex);
			//vintage and strics and crazy are removed from save bag in db before they are opened, so we need save them again so that they come up again.
			Singleton<BagManager>.Instance.saveBagInStash (itemName, false);
			Singleton<UIManager>.Instance.levelUpManager.DestroyBagVFX ();
			Singleton<UIManager>.Instance.MakeUICanvasOverlayMode (true, float.NegativeInfinity);
		} else if (bag == BagType.L) {
			// Reports the bag with true, where OnCardClaimFinish uses false.
			if (totalMatches == 1) {
				Singleton<CurrencyManager>.Instance.addCurrency (CurrencySourceType.NULL, CurrencyType.SOFT, 500, true, 50);
			} else {
				saveClaimedBagInDB ();
			}
			
			BottomZone _bZone = Singleton<UIManager>.Instance.gameUIManager.mZone.bZone;
			if (_bZone.particleObj != null) {
				_bZone.particleObj.SetActive (false);
			}
		}
		transform.GetComponent<Animator> ().SetTrigger ("DestroyPopupAnimation");
	}

	private string saveClaimedBagInDB ()
	{
		return Singleton<UIManager> .Instance.levelUpManager.OnBagReceived (true);
	}

	/// <summary>
	/// Undoes the popup's backdrop: hides the canvas effect, turns off the UI camera blur, and
	/// shows the cred boost VFX and bottom particles again when they exist.
	/// </summary>
	public void disableBlurEffect ()
	{
		Singleton<UIManager>.Instance.uiStashBallManager.mZone.canvasEffect.SetActive (false);
		Singleton<UIManager>.Instance.mZone.uiCamera.GetComponent<BlurOptimized> ().enabled = false;
		
		if (Singleton<UIManager>.Instance.gameUIManager.credboostManager.mZone.credBoostVfx != null) {
			Singleton<UIManager>.Instance.gameUIManager.credboostManager.mZone.credBoostVfx.SetActive (true);
		}
		BottomZone _bZone = Singleton<UIManager>.Instance.gameUIManager.mZone.bZone;
		if (_bZone.particleObj != null) {
			_bZone.particleObj.SetActive (true);
		}
	}

	void OnEnable ()
	{
        GoogleAnalyticsManager.Instance.LogScreen(popup_type.ToString ());

        // The cred boost VFX is hidden 1.5 s after the popup appears, and disableBlurEffect shows
        // it again.
        Invoke("disableCredEffect", 1.5f);
	}

	void disableCredEffect ()
	{
		if (Singleton<UIManager>.Instance.gameUIManager.credboostManager.mZone.credBoostVfx != null) {
			Singleton<UIManager>.Instance.gameUIManager.credboostManager.mZone.credBoostVfx.SetActive (false);
		}
	}
}
