/*
 * Runs the reward-bag opening sequence. ChangeBagTexture dresses the bag and arms tap handling.
 * Each startGeneratingCard call spawns one prize card and its info canvas, then starts showValues,
 * which counts values up and adds a small copy to the haul grid that modifyCardLeft lays out. Taps
 * arrive through one listener on the touch zone's Receive3DTouch. Each accepted tap clears the
 * listeners, waits for the card's entry animation, destroys the card, reports through
 * OnBagAnimOver and registers the listener again. DestroySelf lifts the bag, shows the haul and
 * sets exitBag, so the next tap runs ExitBag, which restores the UI hidden in Start. Shared flags
 * such as touchEnabled, cardAnimationSpeedClicked and exitBag carry state between these coroutines
 * and decide which taps are accepted.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using com.quavovel.bball.util;
using com.quavovel.util;
using com.quavovel.bball.data;
using com.quavovel.bball.manager;
using com.quavovel.bball.api;
using System.Globalization;
using UnityEngine.UI;
using com.quavovel.bball.listener;
using com.quavovel.bball.ui;

namespace com.quavovel.bball.vfx

{
	/// <summary>
	/// Singleton scene component. Every SZone access resolves the required ShopCardZone, which
	/// holds the prefabs, materials, effects and UI references used here.
	/// </summary>
	[RequireComponent(typeof(ShopCardZone))]
	public class ShopCardManager : Singleton<ShopCardManager>
	{

		/// <summary>
		/// Gate for the tap listener. It is cleared for three seconds after ChangeBagTexture, so
		/// taps in that window return early.
		/// </summary>
		bool touchEnabled = true;

		/// <summary>
		/// Rarity of the current card. checkCardRarity sets it; GetColor, activateBGEffect and the
		/// sound choice in startGeneratingCard read it.
		/// </summary>
		CardType type;
		GameObject item;
		GameObject canvasCard;
		GameObject splEffect;
		GearItemType currentGearItem;
		internal bool ballAnimateComplete = false;
		Color exitEffectColor;
		bool runOnce = true;
		/// <summary>
		/// Ball type of the current ball card, set by checkCardFamily or ballUpgradeHandler.
		/// checkAndActivateWildBalleffect compares it with 9.
		/// </summary>
		int ballTypeId = 0;
		Sprite ballImg;
		GameObject g;
		ShopCardZone _sZone;
		GearItemType _gearItem;

		/// <summary>
		/// Guards activateFTUE so the coach slide-in runs at most once per instance.
		/// </summary>
		bool oneTimeSlide = true;

		public ShopCardZone SZone
		{
			get
			{
				// GetComponent runs on every access; RequireComponent guarantees the component
				// exists on this object.
				return GetComponent<ShopCardZone>();
			}
		}

		void myOnEnable()
		{
			SZone.bagAnimator.SetActive(true);			//turn this on if you disable the gameobject in start and don't know how to disable the bagAnimator.. or youy'll get animation not found error...TOO lazy to do so.!
			// Bag audio is either fully on or fully muted, depending only on whether the game's
			// sound volume is zero.
			if(Singleton<GameAudioManager>.Instance.getSoundVolume()!=0)
			{
				SZone.Bag.GetComponent<AudioSource>().volume=1;
			}else{
				SZone.Bag.GetComponent<AudioSource>().volume=0;
			}
		}

		void Start()
		{
			UIManager.Instance.gameObject.SetActive(false);        /*This is added because on the Furtune bag machine prize and upgrade stuff screen were comming back a bit forward just towards beggining */
			SZone.BU_CardClaimZone.InitializeBallValues();
		}

		public void ChangeBagTexture(int index, BagPackType bagPackType)
		{
			myOnEnable();		//This is duo to the fact bag gameobject is disables by default,,so to override the changes...WE can also change the default on drag bar..

			SZone.OtherStaffs.SetActive(true);

			// Starts the looping ambient bag sound; DestroySelf later destroys its object.
			playSoundAfterSomeDelay();
			// index selects from BagTextures or PackTextures, and the same texture is also written
			// to the emission map.
			if (bagPackType == BagPackType.Bag)
			{
				SZone.BagTexMaterial.mainTexture = SZone.BagTextures[index];
				SZone.BagTexMaterial.SetTexture("_EmissionMap",SZone.BagTextures[index]);
				
			}	
			else
			{
				SZone.BagTexMaterial.mainTexture = SZone.PackTextures[index];
				SZone.BagTexMaterial.SetTexture("_EmissionMap",SZone.PackTextures[index]);
			}

			// Touch stays off for three seconds. Until EnableInitialTouch runs, the listener
			// registered next returns early.
			Invoke("EnableInitialTouch", 3);
			touchEnabled = false;
			setOnClickListener();
		}

		void EnableInitialTouch()
		{
			touchEnabled = true;
		}

		/// <summary>
		/// Largest remaining-card count seen so far. The haul grid is rebuilt only when a larger
		/// count arrives.
		/// </summary>
		int maxCardForHaul;

		public void modifyCardLeft(int number)
		{
			SZone.cardLeft.text = number.ToString();
			// Two or more digits switch the counter to font size 72, and it is not set back for a
			// single digit.
			if(SZone.cardLeft.text.Length > 1)
			{
				SZone.cardLeft.fontSize = 72;
			}
			// A growing count rebuilds the grid, for example 10 gives three rows. A lower later
			// count keeps the existing layout.
			if(number > maxCardForHaul)
			{
				maxCardForHaul = number;
				AdjustCardHaulPosition();
			}
		}

		/// <summary>
		/// Counts startGeneratingCard calls. A value of 1 makes the second call remove the first
		/// card's objects.
		/// </summary>
		int noOfCardsGenerated;
		/// <summary>
		/// Holds only the first generated card, because later cards are destroyed by the tap
		/// handler instead.
		/// </summary>
		GameObject credItem = null;
		int itemCount;
		GameObject bagObjectToDestroy;
		string _bagID = string.Empty;
		int speedController = 2; // 1 - Fast / 2 - Normal / 3- Slow
		int ballCardSpeed = 1;
		Vector2 initialPos = Vector2.zero;
		float xOffset;
		/// <summary>
		/// Starting x of a row depends on how many cards it holds: 4, 3 or 2 use these values, and
		/// a single card starts at 0. Each row is then roughly centred around x 0.
		/// </summary>
		const float column4StartingX = 0.0645f;
		const float column3StartingX = 0.044f;
		const float column2StartingX = 0.022f;

		const float column4OffsetX = 0.43f;
		const float column3OffsetX = 0.044f;
		const float column2OffsetX = 0.044f;

		float yOffset = 0.06f;

		/// <summary>
		/// Local positions for haul cards, indexed by spawn order in generateForCardHaul.
		/// </summary>
		List<Vector2> cardHaulPositions = new List<Vector2>();
		/// <summary>
		/// Set by DestroySelf once the haul is shown. The next accepted tap then runs ExitBag
		/// instead of advancing a card.
		/// </summary>
		bool exitBag = false;
		/// <summary>
		/// True while a card dismissal is in progress, and taps are ignored meanwhile.
		/// changeCardAnimationClickStatus clears it after 1.05 s, or a count-up coroutine clears it
		/// when it finishes.
		/// </summary>
		bool cardAnimationSpeedClicked = false;

		/// <summary>
		/// Shows one prize card. It clears the first card when needed, updates the remaining
		/// counter, picks the prefab and rarity texture, spawns the card with a hidden canvas and
		/// hands timing to showValues. A prizeLeft of 0 hides the counter. A BALLS gearItem
		/// requires bagInfo to be a BallRewardInfo.
		/// </summary>
		public void startGeneratingCard(GearItemType gearItem, CardType cardType, string ValueToShow, BagRewardsInfo bagInfo, string bagID, int prizeLeft,Texture itemTexture = null)
		{
			// Destroying old cards.
			if(noOfCardsGenerated == 1)
			{
				// On the second call the first card, the current canvas and any special effect are
				// removed here. Later cards are destroyed through waitTillAnimationComplete.
				Destroy(credItem);
				Destroy(canvasCard);
				if(splEffect)
				{
					Destroy(splEffect);
				}
			}

			if(prizeLeft != 0)
			{
				SZone.cardLeft.text = prizeLeft.ToString();
				if(!SZone.cardLeftObj.activeSelf)
				{
					// The counter object is turned on 0.25 s later through EnableCardLeft.
					StartCoroutine(EnableCardLeft(SZone.cardLeftObj));
				}
				if(SZone.cardLeft.text.Length > 1)
				{
					SZone.cardLeft.fontSize = 72;
				}
			}
			else
			{
				SZone.cardLeftObj.SetActive(false);
			}

			_bagID = bagID ;
			_gearItem = gearItem;

			// Coach messages appear only for the FTUE pack when the prize is a ball.
			if(bagID == RewardBagType.FTUEPack.ToString() && (gearItem == GearItemType.BALLS))
			{
				activateFTUE();
			}

			// Card_1 starts true, so the first card skips the bag's Card_Out trigger and every
			// later card fires it.
			if(!Card_1)
			{
				SZone.bagAnimator.SetTrigger("Card_Out");
			}
			Card_1 = false;

			// currentGearItem still holds the previous card's type here, since it is reassigned
			// below. A ball card just shown starts the claim zone's AnimatePos before the next
			// card.
			if(currentGearItem == GearItemType.BALLS)
			{
				StartCoroutine(SZone.BU_CardClaimZone.AnimatePos());

			}

			// Restores animation speed and hides the rarity backgrounds before the new card is
			// built.
			Reset();

			GameObject itemToGenerate = null;
			GameObject canvasCardToGenerate = null;
			Texture textureForCardRarity = null;
			string Typetext = string.Empty;

			currentGearItem = gearItem;
			// Supplies the prefab, canvas and label, and reports whether this is the player's
			// first card of that ball.
			bool isNewBall = checkCardFamily(gearItem, itemTexture, bagInfo, out itemToGenerate, out Typetext, out canvasCardToGenerate, cardType);

			checkCardRarity(cardType, out textureForCardRarity);

			generateExactCard(itemToGenerate, textureForCardRarity, cardType, canvasCardToGenerate);

			// type was set by checkCardRarity just above, so the sound matches this card's rarity.
			if(Singleton<GameAudioManager>.Instance.getSoundVolume()!=0)
			{
				StartCoroutine(PlayCardAudio(type));
			}
			// Do the thingy.
			StartCoroutine(showValues(item, cardType, ValueToShow, Typetext, bagInfo, canvasCard, textureForCardRarity, isNewBall));

			// showValues waits at least 0.45 s before copying the sprite into the haul card, so
			// the ball sprite set here is the one it reads.
			if(gearItem == GearItemType.BALLS)
			{
				SpriteRenderer ballImage = item.GetComponent<ShopCardPrefabZone>().ballImage;
				if(ballImage)
				{
					ballImage.sprite = BallArchitectureManager.Instance.getBallSprite((bagInfo as BallRewardInfo).BallType);
				}
			}

			if(noOfCardsGenerated == 0)
			{
				credItem = item;
			}

			noOfCardsGenerated++;
		}

		IEnumerator EnableCardLeft(GameObject Obj)
		{
			yield return new WaitForSeconds(0.25f);
			Obj.SetActive(true);
		}

		/// <summary>
		/// Called after each card is dismissed. itemCount only grows, and stash3D is told that
		/// another bag item finished.
		/// </summary>
		public void OnBagAnimOver()
		{
			itemCount++;

			EnvironmentManager.Instance.mZone.stash3D.bagAnimationOver();
		}

		/// <summary>
		/// Ends the card phase. It removes tap handling, stops the ambient sound, hides the counter
		/// and particles, lifts the bag and shows the haul. After one second it registers the
		/// listener again with exitBag set. Obj is stored for ExitBag to destroy.
		/// </summary>
		public IEnumerator DestroySelf(GameObject Obj)
		{
			// Listeners are cleared again after each wait, because a waitTillAnimationComplete
			// still running can call setOnClickListener in the meantime.
			SZone.touchZone.GetComponent<Receive3DTouch>().touchEvent.RemoveAllListeners();
			Debug.LogError("removing all listener at 1st");

			if (this.audio != null)
			{
				// Unity defers Destroy until the end of the frame, so the source is still usable
				// in the unload call on the next line.
				Destroy(this.audio.gameObject);
				Singleton<GameAudioManager>.Instance.coroutineCalledToUnLoadMusic(this.audio,this.audio.clip);
			}
			SZone.cardLeftObj.SetActive(false);
			for (int i = 0; i < SZone.bagParticleEffects.Length; i++)
			{
				SZone.bagParticleEffects[i].gameObject.SetActive(false);
			}
			yield return new WaitForSeconds(0.15f);
			SZone.touchZone.GetComponent<Receive3DTouch>().touchEvent.RemoveAllListeners();
			// The animator is turned off first so it no longer drives the transform moved below.
			SZone.bagAnimator.enabled = false;

			Transform bagAnimTransform = SZone.bagAnimator.transform;
			float perFrame = 0.0012f;
			// Rises 0.0012 per frame until local y passes 0.018. Starting from 0 that takes about
			// 16 frames, so the duration depends on frame rate.
			while (bagAnimTransform.localPosition.y <= 18f/1000f)
			{
				bagAnimTransform.localPosition += new Vector3(0f, perFrame, 0f);
				yield return null;
			}

			ShowCardHaul();

			SZone.touchZone.GetComponent<Receive3DTouch>().touchEvent.RemoveAllListeners();
			// exitBag is set before the listener is added again, so the listener added below goes
			// straight to ExitBag.
			exitBag = true;

			yield return new WaitForSeconds(1.0f);
			Debug.LogError("removing all listener");
			SZone.touchZone.GetComponent<Receive3DTouch>().touchEvent.RemoveAllListeners();
			bagObjectToDestroy = Obj;
			setOnClickListener();
		}

		/// <summary>
		/// Closing step, reached from the tap listener when exitBag is set. It hides the particles,
		/// then HouseCleaning restores the main UI and destroys the bag object. Background music is
		/// set through slowDownBgMusic(0.45f), and the FTUE pack also opens the gear-set popup.
		/// </summary>
		void ExitBag()
		{
			for (int i = 0; i < SZone.bagParticleEffects.Length; i++)
			{
				SZone.bagParticleEffects[i].gameObject.SetActive(false);
			}
			HouseCleaning(bagObjectToDestroy);

			//reset the pitch of cubism video music
			Singleton<GameAudioManager>.Instance.slowDownBgMusic(0.45f);

			GameUIManager FromTest = UIManager.Instance.gameUIManager;
			userStatsData fromTest1 = DashboardManager.Instance.dashboardInfo.UserProfileData.UserStats;

			if (_bagID == RewardBagType.FTUEPack.ToString())
			{
				activateGearSetPopUp();
			}
		}

		void ShowCardHaul()
		{
			SZone.CardEndHolder.SetActive(true);
			SZone.NiceHaulText.SetActive(true);
		}

		/// <summary>
		/// Builds cardHaulPositions for maxCardForHaul cards in rows of four, top to bottom.
		/// Example with 10: ceil(10/4) = 3 rows and the holder's y becomes 0.0725. The rows hold 4,
		/// 4 and 2 cards. The first row's x values are 0.0645, 0.0205, -0.0235 and -0.0675 at y 0,
		/// and the last row's are 0.022 and -0.022 at y -0.11.
		/// </summary>
		void AdjustCardHaulPosition()
		{
			cardHaulPositions.Clear();

			// We need to " maxCardForHaul " no of cards it should have maximum of 20 but most likely it will have 8-13
			int noOfRows = 0;
			int noOfCardsInRow = 0;
			int tempCards = maxCardForHaul;
			float tempColumnStartingPos = 0f;

			// Get Column first as we need to adjust the starting Y position based on it.
			noOfRows = Mathf.CeilToInt((float)maxCardForHaul / 4f);

			// Only two or three rows move the holder; one row, or four and more, keep its current
			// y.
			if(noOfRows == 2)
			{
				SZone.CardEndHolder.transform.localPosition = new Vector3(SZone.CardEndHolder.transform.localPosition.x, 0.065f, SZone.CardEndHolder.transform.localPosition.z);
			}
			else if(noOfRows == 3)
			{
				SZone.CardEndHolder.transform.localPosition = new Vector3(SZone.CardEndHolder.transform.localPosition.x, 0.0725f, SZone.CardEndHolder.transform.localPosition.z);
			}

			for(int i = 0; i < noOfRows; i++)
			{
				// This will put the no of cards in a row. Max is 4
				noOfCardsInRow = Mathf.Min(tempCards, 4);

				// This can be used to adjust the starting X position.
				tempColumnStartingPos = noOfCardsInRow == 4 ? column4StartingX : (noOfCardsInRow == 3 ? column3StartingX : (noOfCardsInRow == 2 ? column2StartingX : 0.0f));
				// Every row steps left by column3OffsetX and down 0.055 per row, whatever its card
				// count.
				for(int j = 0; j < noOfCardsInRow; j++)
				{
					cardHaulPositions.Add(new Vector2(tempColumnStartingPos - ( j * column3OffsetX ) , i * -0.055f));
					tempCards--;
				}
				Debug.Log("one row completed");
			}
		}

		/// <summary>
		/// Adds a small copy of the current card to the haul grid. Its slot is the holder's child
		/// count minus one, so the nth copy takes the nth position. cardHaulPositions must already
		/// hold that many entries through modifyCardLeft.
		/// </summary>
		void generateForCardHaul(GameObject item, CardType cardType, string valueToShow, string typeText, BagRewardsInfo bagInfo, GameObject canvasCardToGenerate, Texture textureForCardRarity)
		{
			// This will spawn the card.
			EndCardZone g =  Instantiate(SZone.CardEndPrefab).GetComponent<EndCardZone>();
			g.transform.SetParent(SZone.CardEndHolder.transform);
			g.transform.Reset();

			g.transform.localPosition = cardHaulPositions[SZone.CardEndHolder.transform.childCount-1];
			g.gameObject.GetComponent<MeshRenderer>().materials[0] = Instantiate(SZone.rarityCardMaterial) as Material;
			g.gameObject.GetComponent<MeshRenderer>().materials[0].mainTexture = textureForCardRarity;

			Sprite s = null;

			// The sprite comes from the card prefab's ballImage. For gear sets showValues filled
			// it from bagInfo.m_Sprite, and for balls startGeneratingCard filled it.
			s = item.GetComponent<ShopCardPrefabZone>().ballImage.sprite;
			g.setData(s, bagInfo.Count, bagInfo.RewardType);

		}

		/// <summary>
		/// Timed reveal of one card, with every wait multiplied by speedController. At the default
		/// 2 it waits 0.45 s, then fills the value text and the haul copy, waits 0.415 s and shows
		/// rarity effects. After another 0.01 s it turns on the canvas and starts the matching
		/// count-up or gear-set star sequence.
		/// </summary>
		IEnumerator showValues(GameObject item, CardType cardType, string valueToShow, string typeText, BagRewardsInfo bagInfo, GameObject canvasCardToGenerate, Texture textureForCardRarity, bool isNewBall)
		{
			ShopCardPrefabZone shopCardPrefabZone = item.GetComponent<ShopCardPrefabZone>();

			if(bagInfo.RewardType == RewardTypeForBag.GearSet)
			{
				shopCardPrefabZone.ballImage.sprite = bagInfo.m_Sprite;
			}
			yield return new WaitForSeconds(0.225f * speedController);

			// Entry blasts are skipped for a new ball, which has the initiateSplEffect effect.
			// They are switched off again at the end.
			if(cardType == CardType.RARE && !isNewBall)
			{
				SZone.rareEntryBlastEffect.SetActive(true);
			}
			else if(cardType == CardType.EPIC && !isNewBall)
			{
				SZone.epicEntryBlastEffect.SetActive(true);
			}
				if(item)
				{
					if(shopCardPrefabZone.ValueText)
					{
						// Currencies get a plus sign and other rewards a multiplier sign. The
						// invariant "#,#" format writes 1500 as "1,500" and a count of 0 as an
						// empty string.
						if(bagInfo.RewardType == RewardTypeForBag.HardCurrency || bagInfo.RewardType == RewardTypeForBag.Default)
						{
							shopCardPrefabZone.ValueText.text = "+" + bagInfo.Count.ToString("#,#", CultureInfo.InvariantCulture);
						}
						else
						{
							shopCardPrefabZone.ValueText.text = "x" + bagInfo.Count.ToString("#,#", CultureInfo.InvariantCulture);
						}
					}
				}
				generateForCardHaul(item, cardType, valueToShow, typeText, bagInfo, canvasCardToGenerate, textureForCardRarity);
				yield return new WaitForSeconds(0.2075f * speedController);
				// The rarity background appears only when no new-ball special effect exists.
				if(cardType == CardType.RARE && splEffect == null)
				{
					SZone.RareEffect.SetActive(true);
				}
				else if(cardType == CardType.EPIC && splEffect == null)
				{
					SZone.EpicEffect.SetActive(true);
				}
				yield return new WaitForSeconds(0.005f * speedController);
				if(item)
				{
					if(canvasCard)
					{
						canvasCard.SetActive(true);
					}
					shopCardPrefabZone.BG.SetActive(true);
					BagItemInfoCanvas bagItemInfoCanvas = canvasCardToGenerate.GetComponent<BagItemInfoCanvas>();
					if (bagItemInfoCanvas.InfoCanvas != null)
					{
						bagItemInfoCanvas.InfoCanvas.SetActive(true);
					}
					// We need to activate the BG which holds all info at the starting.
					if(bagItemInfoCanvas.CardName)
						bagItemInfoCanvas.CardName.text = bagInfo.Name.ToUpper();
					if(bagItemInfoCanvas.LevelNo)
						bagItemInfoCanvas.LevelNo.text = bagInfo.BallType_No.ToString();
					if(bagItemInfoCanvas.Rarity)
					{
						string s = string.Empty;
						// Rarity text is the card type followed by " BALL" or " GEAR"; other
						// reward types show the card type alone.
						if(bagInfo.RewardType == RewardTypeForBag.BallPower)
						{
							s = " BALL";
						}
						else if(bagInfo.RewardType == RewardTypeForBag.GearSet)
						{
							s = " GEAR";
						}
						bagItemInfoCanvas.Rarity.text = bagInfo.cardType + s;
					}
					// Currency targets are the totals already held in user stats, so the count
					// runs from total minus reward up to total.
					if(bagInfo.RewardType == RewardTypeForBag.Default)
					{
						StartCoroutine(IncreaseCurrency(bagItemInfoCanvas.ProgressText, bagInfo.Count, DashboardManager.Instance.dashboardInfo.UserProfileData.UserStats.SoftCurrency));
					}
					else if(bagInfo.RewardType == RewardTypeForBag.HardCurrency)
					{
						StartCoroutine(IncreaseCurrency(bagItemInfoCanvas.ProgressText, bagInfo.Count, DashboardManager.Instance.dashboardInfo.UserProfileData.UserStats.HardCurrency));
					}
					else if(bagInfo.RewardType == RewardTypeForBag.BallPower)
					{
						StartCoroutine(IncreaseBallValue(bagInfo, bagItemInfoCanvas));
					}
					else if(bagInfo.RewardType == RewardTypeForBag.GearSet)
					{
						int itemsCollectedInThisSet = (bagInfo as GearRewardInfo).itemsCollectedInThisSet;

						// Lights a star for every set piece already owned except this reward's own
						// piece: SHOES uses star 0, SHORTS star 1 and SOFTCURRENCY star 2. One
						// equip sound is scheduled per collected entry, all about 0.5 s later.
						for(int i = 0; i < (bagInfo as GearRewardInfo).collectedGearItemType.Count; i++)
						{
							Invoke("playSoundItemEquipAfterDelay", 0.5f);
							if((bagInfo as GearRewardInfo).Type != (bagInfo as GearRewardInfo).collectedGearItemType[i])
							{
								if((bagInfo as GearRewardInfo).collectedGearItemType[i] == GearItemType.SOFTCURRENCY)
								{
									bagItemInfoCanvas.Stars[2].gameObject.SetActive(true);
								}
								else if((bagInfo as GearRewardInfo).collectedGearItemType[i] == GearItemType.SHOES)
								{
									bagItemInfoCanvas.Stars[0].gameObject.SetActive(true);
								}
								else if((bagInfo as GearRewardInfo).collectedGearItemType[i] == GearItemType.SHORTS)
								{
									bagItemInfoCanvas.Stars[1].gameObject.SetActive(true);
								}
							}
						}
						// The new piece's star lights 0.5 s after the owned ones.
						yield return new WaitForSeconds(0.5f);
						if((bagInfo as GearRewardInfo).Type == GearItemType.SOFTCURRENCY)
						{
							bagItemInfoCanvas.Stars[2].gameObject.SetActive(true);
						}
						else if((bagInfo as GearRewardInfo).Type == GearItemType.SHOES)
						{
							bagItemInfoCanvas.Stars[0].gameObject.SetActive(true);
						}
						else if((bagInfo as GearRewardInfo).Type == GearItemType.SHORTS)
						{
							bagItemInfoCanvas.Stars[1].gameObject.SetActive(true);
						}
						// A set counts as complete at three items. Another 0.5 s later the
						// completion banner, the glows, the fireworks sound and a VFX that is
						// destroyed after 2 s appear.
						if(itemsCollectedInThisSet == 3)
						{
							yield return new WaitForSeconds(0.5f);
							bagItemInfoCanvas.setCompleted.SetActive(true);
							foreach(Image i in bagItemInfoCanvas.glows)
							{
								i.SetActive(true);
							}
							Singleton<GameAudioManager>.Instance.playCredTransferSound((AudioClip)Resources.Load(GameConstants.M2G_NODE_OVER_FIREWORKS));

							GameObject gO = Instantiate(bagItemInfoCanvas.setCompleteVFXPrefab);
							Destroy(gO, 2.0f);
						}
					}
				}

				if(cardType == CardType.RARE)
				{
					SZone.rareEntryBlastEffect.SetActive(false);
				}
				else if(cardType == CardType.EPIC)
				{
					SZone.epicEntryBlastEffect.SetActive(false);
				}
		}

		void playSoundItemEquipAfterDelay()
		{
			Singleton<GameAudioManager>.Instance.playCredTransferSound((AudioClip)Resources.Load(GameConstants.SHOP_INSPECT_ELEMENT));
		}

		/// <summary>
		/// Counts a text up from targetCurrency minus currency to targetCurrency over about 36 ×
		/// speedController frames, using an integer step of at least 1. Example: currency 500,
		/// target 2000, speed 2 gives a step of 500/72 = 6. Starting at 1500 the loop ends after 84
		/// frames at 2004, and the last line writes 2000.
		/// </summary>
		IEnumerator IncreaseCurrency(Text progressText, int currency, int targetCurrency)
		{
			Debug.Log("inside increasecurrency shopcard: " + currency + " : "+targetCurrency);
			int prevCurrency = targetCurrency - currency;
			int frame = 36 * speedController;
			int increasePerFrame = Mathf.Max((currency / frame),1);
			int increasedCurrency = prevCurrency;

			while(increasedCurrency <= targetCurrency)
			{
				increasedCurrency += increasePerFrame;
				if(progressText)
				{
					progressText.text = increasedCurrency.ToString("#,#", CultureInfo.InvariantCulture);
				}
				yield return new WaitForEndOfFrame();
			}

			progressText.text = targetCurrency.ToString("#,#", CultureInfo.InvariantCulture);


			// Ending the count-up frees taps at once instead of waiting for the 1.05 s timer. This
			// works because that timer was started by name.
			StopCoroutine("changeCardAnimationClickStatus");
			cardAnimationSpeedClicked = false;
		}

		/// <summary>
		/// Animates a ball's progress bar from the card count before this reward to the current
		/// count. Example: 10 needed, 12 held, 4 new. The bar starts at 0.8 and the text climbs
		/// from 8 by 4/48 per frame until it passes 12. The fill eases 10% per frame toward min(1,
		/// 12/10) = 1. Because 12 reaches 10, the level-up sprite, arrow and glow appear, and the
		/// text ends at "12/10".
		/// </summary>
		IEnumerator IncreaseBallValue(BagRewardsInfo bagInfo, BagItemInfoCanvas shopCardPrefabZone)
		{
			int ballIndex = (bagInfo as BallRewardInfo).BallType;
			int ballLevel = bagInfo.BallType_No;
			int cardReqForNextLevel = BallArchitectureManager.Instance.getNumOfCardsReqForUpg(bagInfo.cardType, ballLevel);
			int currentCard = BallArchitectureManager.Instance.getBallLevelCardsCount(ballIndex);

			int prevValue = currentCard - bagInfo.totalNoOfSimilarCards;
			int targetCard = currentCard;

			int frame = 24 * speedController;
			// The step is at least 0.01, so a reward of zero new cards still lets the loop end
			// after one frame.
			float increasePerFrame = Mathf.Max((float)bagInfo.totalNoOfSimilarCards / (float)frame, 0.01f);
			float increasedValue = prevValue;
			float targetRatio = (float)Mathf.Min(1, (float)targetCard / (float)cardReqForNextLevel);
			
			shopCardPrefabZone.ProgressFG.fillAmount = (float)prevValue/ (float)cardReqForNextLevel;

			// Covers a bar that was already full before this reward.
			if(increasedValue >= cardReqForNextLevel)
			{
				shopCardPrefabZone.ProgressFG.sprite = shopCardPrefabZone.ballLevelUpBGImage;
				shopCardPrefabZone.ballArrow.SetActive(true);
				shopCardPrefabZone.ballGlow.SetActive(true);
			}
			while(increasedValue <= targetCard)
			{
				increasedValue += increasePerFrame;
				shopCardPrefabZone.ProgressText.text = (int)increasedValue + "/" + cardReqForNextLevel;
				shopCardPrefabZone.ProgressFG.fillAmount = Mathf.Lerp(shopCardPrefabZone.ProgressFG.fillAmount, targetRatio, 0.1f);
				yield return new WaitForEndOfFrame();
			}
			if(increasedValue >= cardReqForNextLevel)
			{
				shopCardPrefabZone.ProgressFG.sprite = shopCardPrefabZone.ballLevelUpBGImage;
				shopCardPrefabZone.ballArrow.SetActive(true);
				shopCardPrefabZone.ballGlow.SetActive(true);
			}
			shopCardPrefabZone.ProgressText.text = targetCard + "/" + cardReqForNextLevel;
			shopCardPrefabZone.ProgressFG.fillAmount = targetRatio;

			StopCoroutine("changeCardAnimationClickStatus");
			cardAnimationSpeedClicked = false;
		}

		/// <summary>
		/// Registers the single tap handler. An accepted tap clears all listeners, so further taps
		/// are dropped until waitTillAnimationComplete adds the handler back.
		/// </summary>
		void setOnClickListener()
		{
			Receive3DTouch _touchZone = SZone.touchZone.GetComponent<Receive3DTouch>();
			_touchZone.touchCamera = SZone.RenderingCamera;
			_touchZone.touchEvent.AddListener(() =>
			{
				if (touchEnabled == false)
				{
					return;
				}
				if (exitBag == true)
				{
					ExitBag();
					return;
				}
				// Each FTUE-pack tap schedules deActivateFTUE; runOnce makes every call after the
				// first do nothing.
				if(_bagID == RewardBagType.FTUEPack.ToString())
				{
					Invoke("deActivateFTUE",3.2f);
				}

				if(cardAnimationSpeedClicked)
				{
					return;
				}


				SZone.RareEffect.SetActive(false);
				SZone.EpicEffect.SetActive(false);

                 _touchZone.touchEvent.RemoveAllListeners();
				StartCoroutine(EnableTouch());
			});
		}

		/// <summary>
		/// The wild-ball effect is shown only for a ball card whose ballTypeId is 9; every other
		/// case hides it.
		/// </summary>
		void checkAndActivateWildBalleffect()
		{
			if (currentGearItem == GearItemType.BALLS)
			{
				if (ballTypeId == 9)
				{
					SZone.wildBallEffect.SetActive(true);
				}
				else
				{
					SZone.wildBallEffect.SetActive(false);
				}
			}
			else
			{
				SZone.wildBallEffect.SetActive(false);
			}
		}

		/// <summary>
		/// Both branches end in waitTillAnimationComplete; balls go through animateCardEffect
		/// first.
		/// </summary>
		IEnumerator EnableTouch()
		{
			if (currentGearItem == GearItemType.BALLS)
			{
				StartCoroutine(animateCardEffect());
			}
			else
			{
				StartCoroutine(waitTillAnimationComplete());
				yield return new WaitForSeconds(0.05f);
			}
		}

		/// <summary>
		/// Waits while the card animator is in the Card Entry state and has not yet finished one
		/// full play, that is normalizedTime above 1. Any other state ends the wait at once. Then
		/// the card, its canvas and its special effect are destroyed, the stash is notified, taps
		/// are blocked for 1.05 s and the handler is registered again.
		/// </summary>
		IEnumerator waitTillAnimationComplete()
		{
			if(item)
			{
				Animator itemAnimator = item.GetComponent<Animator>();
				while (true)
				{
					AnimatorStateInfo currentAnimState = itemAnimator.GetCurrentAnimatorStateInfo(0);
					if (currentAnimState.IsName("Card Entry"))
					{
						if (itemAnimator.GetCurrentAnimatorStateInfo(0).normalizedTime > 1.0f)
						{
							break;
						}
					}
					else
					{
						break;
					}

					yield return new WaitForEndOfFrame();
				}
				if(item)
				{
					Destroy(item);
					Destroy(canvasCard);
					if(splEffect)
					{
						Destroy(splEffect);
					}
				}
			}
			OnBagAnimOver();
			if(!cardAnimationSpeedClicked)
			{
				// Started by name so IncreaseCurrency and IncreaseBallValue can stop it with
				// StopCoroutine(string).
				StartCoroutine("changeCardAnimationClickStatus");
				cardAnimationSpeedClicked = true;
			}

			setOnClickListener();
			yield return 0;
		}

		IEnumerator changeCardAnimationClickStatus()
		{
			// 0.20 + 0.05 + 0.80 = 1.05 s before taps are accepted again.
			yield return new WaitForSeconds(0.20f + 0.05f + 0.80f);
			cardAnimationSpeedClicked = false;
		}

		/// <summary>
		/// Reads the ball index from the second character of the sprite name as a 1-based digit, so
		/// a '3' there gives index 2. int.Parse throws when that character is not a digit. The
		/// upgraded tier from stash data replaces data.level before the claim zone shows it.
		/// </summary>
		void ballUpgradeHandler(BallInfo data)
		{
			int index = int.Parse(data.ballSprite.name.Substring(1, 1));
			index--;
			BallArchitectureManager.Instance.upgardeWildBallPower(index);
			data.level = DashboardManager.Instance.dashboardInfo.UserProfileData.MyStash.BallData[index].upgradedTier;
			ballTypeId = index;
			StartCoroutine(SZone.BU_CardClaimZone.setData(data, index));
			StartCoroutine(animateCardEffect());
		}

		AudioSource audio;
		/// <summary>
		/// Starts playing at once. A new object carries a looping clip at volume 0.15, or 0 when
		/// game sound is off, and background music is slowed to 0.25. DestroySelf destroys the
		/// object held in audio.
		/// </summary>
		public void playSoundAfterSomeDelay()
		{
				this.audio = new GameObject("One_Shot_Epic_Audio", typeof(AudioSource)).GetComponent<AudioSource>();
				this.audio.clip = (Resources.Load(GameConstants.BALL_UPGRADE_DUST_COMMON) as AudioClip);
				Singleton<GameAudioManager>.Instance.slowDownBgMusic(0.25f);
				if(Singleton<GameAudioManager>.Instance.getSoundVolume()!=0)
				{
					this.audio.volume = 0.15f;
				}else{
					this.audio.volume = 0.0f;
				}
				this.audio.loop = true;
				this.audio.Play();
				
		}

		IEnumerator animateCardEffect()
		{
			StartCoroutine(waitTillAnimationComplete());
			yield return new WaitForSeconds(0.05f);
		}

		/// <summary>
		/// Adds a listener that runs the current card, both exit VFX animators and the claim zone
		/// at triple speed.
		/// </summary>
		void getTouchOnBallCardForFaster()
		{

			SZone.touchZone.GetComponent<Receive3DTouch>().touchEvent.AddListener(() =>
			{
				ballCardSpeed = 3;

				item.GetComponent<Animator>().speed = ballCardSpeed;

				SZone.BallCardExitVFX.GetComponentInChildren<Animator>().speed = ballCardSpeed;
				SZone.BallCardExitVFX1.GetComponentInChildren<Animator>().speed = ballCardSpeed;

				SZone.BU_CardClaimZone.IncreaseAnimateSpeed(ballCardSpeed);
			});
		}

		/// <summary>
		/// Maps the stored rarity to a zone colour; an unmatched type falls back to CommonColor.
		/// </summary>
		Color GetColor()
		{
			switch (type)
			{

				case CardType.COMMON:
					return SZone.CommonColor;
				case CardType.RARE:
					return SZone.RareColor;
				case CardType.EPIC:
					return SZone.EpicColor;
			}

			return SZone.CommonColor;
		}

		/// <summary>
		/// Undoes Start's hiding of the main UI, clears taps and asks the free-bag manager about
		/// notifications. The FTUE metric is sent only when the dashboard reports exactly three
		/// matches.
		/// </summary>
		void HouseCleaning(GameObject Obj = null)
		{
			if(DashboardManager.Instance.dashboardInfo.TOTAL_MATCHES() == 3)
			{
				UIManager.Instance.coachMsgsManager.sendFTURE_Metrics(GameConstants.FTUE_BAG_RECEIVED,true);
			}

			SZone.touchZone.GetComponent<Receive3DTouch>().touchEvent.RemoveAllListeners();
			UIManager.Instance.gameObject.SetActive(true);
			UIManager.Instance.gameUIManager.freeBagManager.askForNotification();

			if(Obj)
			{
				Destroy(Obj);
			}
		}

		/// <summary>
		/// Plays the rarity sound 0.1 s after the card appears, on its own object that is destroyed
		/// 2.5 s later. An unmatched rarity plays a source with no clip.
		/// </summary>
		IEnumerator PlayCardAudio(CardType card)
		{
			yield return new WaitForSeconds(0.1f);
			AudioSource audio = new GameObject("One_Shot_Epic_Audio", typeof(AudioSource)).GetComponent<AudioSource>();
			if (card == CardType.COMMON)
			{
				audio.clip = (Resources.Load(GameConstants.COMMON_CARD_SOUND) as AudioClip);
			}
			else if (card == CardType.RARE)
			{
				audio.clip = (Resources.Load(GameConstants.RARE_CARD_SOUND) as AudioClip);
			}
			else if (card == CardType.EPIC)
			{
				audio.clip = SZone.commonCardSound;
				audio.clip = (Resources.Load(GameConstants.EPIC_CARD_SOUND) as AudioClip);
			}
			audio.Play();
			Singleton<GameAudioManager>.Instance.coroutineCalledToUnLoadMusic(audio,audio.clip);
			SZone.Bag.GetComponent<AudioSource>().clip = null;
			Destroy(audio.gameObject,2.5f);
		}

		void Reset()
		{
			ballCardSpeed = 1;
			ballAnimateComplete = false;
			SZone.RareEffect.SetActive(false);
			SZone.EpicEffect.SetActive(false);
		}

		/// <summary>
		/// Chooses the card prefab, canvas and label for a gear type and applies any given texture.
		/// A ball is new when the stored count minus this reward's similar cards is zero, for
		/// example 3 stored and 3 received. That picks the new-ball prefab and spawns the special
		/// effect. Types without a case leave every output null.
		/// </summary>
		bool checkCardFamily(GearItemType gearItem, Texture itemTexture, BagRewardsInfo bagInfo, out GameObject itemToGenerate, out string Typetext, out GameObject canvasCardToGenerate, CardType cardType)
		{
			itemToGenerate = null;
			Typetext = null;
			canvasCardToGenerate = null;
			bool isNewBall = false;
			switch (gearItem)
			{
				case GearItemType.BALLS:
					int currentCardBallType = (bagInfo as BallRewardInfo).BallType;
					int targetCardTypeNo = BallArchitectureManager.Instance.getBallLevelCardsCount(currentCardBallType);
					int currentBallOwnedCardNo = targetCardTypeNo - bagInfo.totalNoOfSimilarCards;
					if(currentBallOwnedCardNo == 0)
					{
						itemToGenerate = SZone.newBallCard;
						canvasCardToGenerate = SZone.newBallCardCanvas;
						initiateSplEffect(cardType);
						isNewBall = true;
					}
					else
					{
						itemToGenerate = SZone.BallCard;
						canvasCardToGenerate = SZone.BallCardCanvas;

						isNewBall = false;
					}
					Typetext = "BALL UPGRADE";
					if(itemTexture)
					{
						SZone.BallCardMat.mainTexture = itemTexture;
					}

					SZone.BU_CardClaimZone.gameObject.SetActive(true);
					ballTypeId = currentCardBallType;
					break;
				case GearItemType.JERSEY:
					itemToGenerate = SZone.JerseyCard;
					canvasCardToGenerate = SZone.GearCardCanvas;
					Typetext = "JERSEY";
					if(itemTexture)
					{
						// Jersey, shoes and shorts all put their texture on ShoesCardMat.
						SZone.ShoesCardMat.mainTexture = itemTexture;
					}
					break;
				case GearItemType.SHOES:
					itemToGenerate = SZone.ShoeCard;
					canvasCardToGenerate = SZone.GearCardCanvas;
					Typetext = "SHOES";
					if(itemTexture)
					{
						SZone.ShoesCardMat.mainTexture = itemTexture;
					}
					break;
				case GearItemType.SHORTS:
					itemToGenerate = SZone.ShortCard;
					canvasCardToGenerate = SZone.GearCardCanvas;
					Typetext = "SHORTS";
					if(itemTexture)
					{
						SZone.ShoesCardMat.mainTexture = itemTexture;
					}
					break;
				case GearItemType.SOFTCURRENCY:
					itemToGenerate = SZone.SoftCurrencyCard;
					canvasCardToGenerate = SZone.SoftCurrencyCardCanvas;
					Typetext = "CRED";
					if(itemTexture)
					{
						SZone.SoftCurrencyCardMat.mainTexture = itemTexture;
					}
					break;
				case GearItemType.HARDCURRENCY:
					itemToGenerate = SZone.HardCurrencyCard;
					canvasCardToGenerate = SZone.HardCurrencyCanvas;
					Typetext = "DIAMOND";
					if(itemTexture)
					{
						SZone.HardCurrencyCardMat.mainTexture = itemTexture;
					}
					break;
			}

			return isNewBall;
		}

		void initiateSplEffect(CardType cType)
		{

			GameObject effectToGenerate = null;
			switch (cType)
			{
				case CardType.COMMON:
					effectToGenerate = SZone.splEventCommonVfx;
					break;
				case CardType.RARE:
					effectToGenerate = SZone.splEventRareVfx;
					break;
				case CardType.EPIC:
					effectToGenerate = SZone.splEventEpicVfx;
					break;
			}


			if(effectToGenerate)
			{
				// splEffect is destroyed together with the card it belongs to.
				splEffect = Instantiate(effectToGenerate);
			}
		}

		/// <summary>
		/// Besides returning the texture, sets the shared type field and writes the texture to the
		/// shared rarity material. Later readers therefore see the newest card's rarity.
		/// </summary>
		void checkCardRarity(CardType cardType, out Texture textureForCardRarity)
		{
			textureForCardRarity = null;
			switch(cardType)
			{
				case CardType.COMMON:
					textureForCardRarity = SZone.CommonCard;
					type = CardType.COMMON;
					break;
				case CardType.RARE:
					textureForCardRarity = SZone.RareCard;
					type = CardType.RARE;
					break;
				case CardType.EPIC:
					textureForCardRarity = SZone.EpicCard;
					type = CardType.EPIC;
					break;
			}

			SZone.rarityCardMaterial.mainTexture = textureForCardRarity;
		}

		void activateBGEffect()
		{
			switch (type)
			{
				case CardType.RARE:
					SZone.RareEffect.SetActive(true);
					break;
				case CardType.EPIC:
					SZone.EpicEffect.SetActive(true);
					break;
			}
		}

		void generateExactCard(GameObject itemToGenerate, Texture textureForCardRarity, CardType cardType, GameObject canvasCardToGenerate)
		{
			// Spawning Background
			item = Instantiate(itemToGenerate);

			ShopCardPrefabZone shopCardPrefabZone = item.GetComponent<ShopCardPrefabZone>();
			shopCardPrefabZone.trailSelector(cardType);
			item.GetComponent<Animator>().speed = 1;

			// The canvas starts hidden and showValues turns it on after its delays.
			canvasCard = Instantiate(canvasCardToGenerate);
			canvasCard.SetActive(false);
		}

		public void ballPopingOutMusic()
		{
			Singleton<GameAudioManager>.Instance.playBoostMusic((AudioClip)Resources.Load( GameConstants.BB_UPGRADE_XP_EARNED), false);
			
		}

		/// <summary>
		/// True until the first card; startGeneratingCard clears it.
		/// </summary>
		bool Card_1 = true;

		/// <summary>
		/// Runs once per instance. It slides in the coach and message box, shows the first message,
		/// swaps it after 1.5 s and schedules the slide-out after 4.5 s.
		/// </summary>
		void activateFTUE()
		{
			
			if(oneTimeSlide)
			{
				oneTimeSlide = false;
				SZone.ftuePopUp.SetActive(true);
				
				StartCoroutine(SZone.msgBox.startSliding(null, false));

                   showDescription("THESE CARDS UPGRADE YOUR BASKETBALLS.");

					StartCoroutine(showBallUpgradeMessage());
                
				Singleton<GameAudioManager>.Instance.playCoachSFXSound((AudioClip)Resources.Load( GameConstants.COACH_ENTRY_SFX));
				
                   StartCoroutine(SZone.coach.startSliding(null, false));

				Invoke("deActivateFTUE", 4.5f);

			}

		}

		/// <summary>
		/// runOnce lets only the first of the timed or tap-scheduled calls slide the coach and
		/// message out. The popup is hidden when the coach slide finishes.
		/// </summary>
		void deActivateFTUE()
		{
			
			if(runOnce)
			{
				runOnce = false;
				
                StartCoroutine(SZone.msgBox.startSliding(null, true));
				Singleton<GameAudioManager>.Instance.playSFXSound((AudioClip)Resources.Load( GameConstants.COACH_EXIT_SFX), 1f);

                StartCoroutine(SZone.coach.startSliding(() =>
					{
                        SZone.ftuePopUp.SetActive(false);
                    }, true));
			}
		}

		/// <summary>
		/// Replaces the message text, fading out first only when text is already shown. Without a
		/// FadeInOutText the text changes at once.
		/// </summary>
		public void showDescription(string msg)
		{
			FadeInOutText fadingObj = SZone.msg.GetComponent<FadeInOutText>();
			if (fadingObj != null)
			{
				if (SZone.msg.text.Trim().Length > 0)
				{
					StartCoroutine(fadingObj.startFadeOut(() =>
					{
						changeFTUEmsg(msg);
						StartCoroutine(fadingObj.startFadeIn(() => { }));
					}));
				}
				else
				{
					changeFTUEmsg(msg);
					StartCoroutine(fadingObj.startFadeIn(() => { }));
				}
			}
			else
			{
				changeFTUEmsg(msg);
			}
		}

		void changeFTUEmsg(string msg)
		{
			SZone.msg.text = msg;
		}

		/// <summary>
		/// Builds the gear-set popup for the selected university, loading three textures from the
		/// gear bundle under the university id plus a fixed suffix. Confirming renames the textures
		/// and hands them to every stash listener. It then returns home, destroys the popup and
		/// flags the stash gear as changed.
		/// </summary>
		public void activateGearSetPopUp()
		{
			GameObject GCPopUp = GameObject.Instantiate(Resources.Load("UniGearSetPopUp") as GameObject);
			GCPopUp.transform.SetParent(UIManager.Instance.mZone.UICanvas.transform,false);

			UniGearSetPopUpController uniController = GCPopUp.GetComponent<UniGearSetPopUpController>();

			UniversityData univContainerData = null;
			univContainerData = UIManager.Instance.getUnivData<UniversityData>(univDataRetType.univInfoContainer_ID, DashboardManager.Instance.dashboardInfo.UserProfileData.UserStats.selectedUniversityId);
			string uId = univContainerData.id;
			string title = univContainerData.name; 

			AssetBundle IconsAssetBundle = EnvironmentManager.Instance.mZone.stashItemManager.loadUnivGearBundle();
			string titleText = title + " SET!";
			Texture shoe = IconsAssetBundle.LoadAsset(uId + "_" + "S1001C", typeof(Texture)) as Texture;
			Texture shorts = IconsAssetBundle.LoadAsset(uId + "_" + "P1001C", typeof(Texture)) as Texture;
			Texture jersey = IconsAssetBundle.LoadAsset(uId + "_" + "J1001C", typeof(Texture)) as Texture;
			uniController.setData("1001C", titleText, () =>
			{
				Singleton<GameAudioManager>.Instance.playCredTransferSound((AudioClip)Resources.Load(GameConstants.M2G_MOVE_2_NEXT_LEVEL_NODE));
				UIManager.Instance.coachMsgsManager.sendFTURE_Metrics(GameConstants.FTUE_TAP_PUT_IT_ON_NEW_GEAR,false);
				shoe.name = "1001C";
				jersey.name = "1001C";
				shorts.name = "1001C";

				AllListeners.Instance.stashListeners.ForEach(x => x.selectedItem(jersey,GearItemType.JERSEY));
				AllListeners.Instance.stashListeners.ForEach(x => x.selectedItem(shoe,GearItemType.SHOES));
				AllListeners.Instance.stashListeners.ForEach(x => x.selectedItem(shorts,GearItemType.SHORTS));


				UIManager.Instance.coachMsgsManager.SwitchToHomeScreen();

				uniController.destroyMe();

				EnvironmentManager.Instance.mZone.stashItemManager.gearChanged_flag = true;

			});
		}

		/// <summary>
		/// Shows the second coach message 1.5 s after the first.
		/// </summary>
		IEnumerator showBallUpgradeMessage()
		{
			yield return new WaitForSeconds(1.5f);
			showDescription("AWESOME, THIS BALL IS READY TO UPGRADE");
			yield return new WaitForSeconds(1.5f);
		}
	}
}
