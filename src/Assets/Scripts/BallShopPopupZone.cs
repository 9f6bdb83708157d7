/*
 * Fills a ball-shop purchase popup from a SpecialCardZone card and a BallShopInfo, then wires its
 * two buy buttons. SetData copies text and sprites from the card, picks the currency icons, and
 * sizes three groups of stat bars through fillProgressBar against the highest stat values across
 * balls. Each buy handler checks the player's currency, subtracts the cost and reports the number
 * of cards and the cost to the caller's action. Only single-card purchases add to cardsClaimed and
 * totalCost, which OnDestroy sends to the dashboard backend in one save. SetData must run before
 * the buttons are used; a null info destroys the popup instead.
 */
using UnityEngine;
using UnityEngine.UI;
using com.quavovel.api;
using com.quavovel.bball.util;
using com.quavovel.bball.manager;
using com.quavovel.util;
using com.quavovel.bball.zone;
using com.quavovel.bball.datatypes;
using com.quavovel.bball.api;

namespace com.quavovel.bball.ui
{
	public class BallShopPopupZone : BZone
	{
		public Transform arrow;
		public Transform progressBarContainer;
		public Text cardName;  //Ball name
		public Text ballLevel; 
		public Text progressResult;
		public Text singleCost;  
		public Text completeCost;  
		public Text cardLeft;      
		public Text singleUpgrade;    
		public Text multipleUpgrade; 
		public Text speed;  
		public Text accuracy;  
		public Text boost; 
		public Text cardLeftTextMiddle;
		public Image bg;
		public Image ball;
		public Image progress;
		
		[System.Serializable]
		public struct Progresses{				
			public Image NextUpgradable;
			public Image MaxUpgradable;
			public Image Current;
		}
		public Image singleDiamondIcon;
		public Image singleCredIcon;
		public Image multipleDiamondIcon;
		public Image multipleCredIcon;
		public Progresses speedProgress;
		public Progresses accuracyProgress;
		public Progresses boostProgress;
		public Button singleBuyButton;
		public Button multipleBuyButton;
		/// <summary>
		/// Number of cards bought with the single-buy button since SetData; the multiple-buy
		/// handler leaves it unchanged.
		/// </summary>
		private int cardsClaimed=0;
		/// <summary>
		/// Sum of singleCost over every single-buy purchase, sent with the save in OnDestroy.
		/// </summary>
		private int totalCost=0;
		CurrencyType  currencyType;
		string ballName;
		
		void OnDestroy ()
		{	
			// The save happens once, on destruction, so several single purchases become one item;
			// for example three buys save "<ballName>_Card_3" with three times the single cost.
			if (cardsClaimed>0)
			DashboardManager.Instance.SAVE_Item (currencyType,totalCost,ballName+"_Card_"+cardsClaimed,"BALL",(string result) => {
				Debug.LogError("item saved in backend for ballshopPurchase: "+result);
			});
		}
		/// <summary>
		/// action receives (cards, cost) after a successful purchase: (1, singleCost) from the
		/// single button or (cardLeft, completeCost) from the multiple button.
		/// </summary>
		public void SetData(SpecialCardZone spCard,BallShopInfo info,UnityEngine.Events.UnityAction<int,int> action)
		{
			// Returning before any field is set leaves cardsClaimed at zero, so OnDestroy saves
			// nothing.
			if (info == null) 
			{
				Destroy(gameObject);
				return;
			}

			currencyType = info.currencyType; 
			ballName=info.ballInfo.heading;
			cardName.text	 						= spCard.cardName.text;  
			progressResult.text 					= spCard.progressResult.text;
			singleCost.text							= spCard.singleCost.text;
			singleUpgrade.text						= "BUY 1 CARD FOR";
			completeCost.text 						= spCard.completeCost.ToString();
			multipleUpgrade.text					= "BUY "+spCard.cardLeft+" CARDS FOR";
			cardLeftTextMiddle.text					= "x"+spCard.cardLeft+" CARDS LEFT";
			// wrong 9-slice out put fix 
			bg.sprite 								= spCard.bg.sprite;
			// Sets bg width to the pixel width of the copied sprite's texture and keeps its
			// current height.
			RectTransform tt = bg.GetComponent<RectTransform>();
			int s = bg.GetComponent<Image>().sprite.texture.width;
			tt.sizeDelta = new Vector2(s, bg.GetComponent<RectTransform>().sizeDelta.y);
			ball.sprite 							= spCard.ball.sprite;
			progress.sprite 						= spCard.progress.sprite;
			ballLevel.text 							= spCard.level.text;
			arrow.SetActive(spCard.arrow.gameObject.activeSelf);
			

			// Main card bar with a maximum width of 420 and no offset; a fillAmount of 0.5 gives a
			// width of 210.
			fillProgressBar (spCard.progress.fillAmount, 420, progress, 0);
			



			// For a currency type other than HARD or SOFT, neither icon set is changed.
			if(info.currencyType == CurrencyType.HARD)
			{
				singleDiamondIcon.SetActive(true);
				singleCredIcon.SetActive(false);
				multipleDiamondIcon.SetActive(true);
				multipleCredIcon.SetActive(false);
			}
			else if(info.currencyType == CurrencyType.SOFT)
			{
				singleDiamondIcon.SetActive(false);
				singleCredIcon.SetActive(true);
				multipleDiamondIcon.SetActive(false);
				multipleCredIcon.SetActive(true);
			}

			// prop holds the highest stat values and is the denominator for every stat bar, so all
			// balls share one scale.
			BallProperties prop = BallArchitectureManager.Instance.getBallHighestValues();


			speed.text = info.ballInfo.availableSpeed.ToString();  
			accuracy.text = info.ballInfo.availableAccuracy.ToString();
			boost.text = info.ballInfo.availableStreak.ToString();
			
			
			// Example: highestSpeed 60 and prop.speed 80 give 0.75, so MaxUpgradable becomes 450 *
			// 0.75 + 4 = 341.5 wide.
			float speedRatio = (float)info.ballInfo.highestSpeed/(float)prop.speed;
			
			fillProgressBar(speedRatio,          450,speedProgress.MaxUpgradable,4);
			
			// The next-upgrade bar is shown only when the card's progress fill has reached 1.
			if(spCard.progress.fillAmount >=1)
			{
				// totalSpeed * speedRatio / highestSpeed reduces to totalSpeed / prop.speed;
				// totalSpeed 40 with prop.speed 80 gives 503 * 0.5 + 62 = 313.5.
				fillProgressBar((float)info.ballInfo.totalSpeed*speedRatio/(float)info.ballInfo.highestSpeed,	503,speedProgress.NextUpgradable, 62);
				speedProgress.NextUpgradable.gameObject.SetActive (true);
			}
			else
			{
				speedProgress.NextUpgradable.gameObject.SetActive (false);
			}
			
			// The current bar uses the same scale with availableSpeed, so it lines up against the
			// next and max bars.
			fillProgressBar((float)info.ballInfo.availableSpeed*speedRatio/(float)info.ballInfo.highestSpeed   ,503,     speedProgress.Current, 62);
			
			
			// Accuracy and then streak (boost) repeat the speed pattern with their own highest
			// values.
			float accuracyRatio  = (float)info.ballInfo.highestAccuracy/(float)prop.accuracy;
			fillProgressBar(accuracyRatio,       450,accuracyProgress.MaxUpgradable,  4);
			
			
			if(spCard.progress.fillAmount >=1)
			{
				fillProgressBar((float)info.ballInfo.totalAccuracy*accuracyRatio/(float)info.ballInfo.highestAccuracy ,503,     accuracyProgress.NextUpgradable, 62);
				
				accuracyProgress.NextUpgradable.gameObject.SetActive (true);
			}
			else
			{
				accuracyProgress.NextUpgradable.gameObject.SetActive (false);
			}
			
			fillProgressBar((float)info.ballInfo.availableAccuracy*accuracyRatio/(float)info.ballInfo.highestAccuracy ,503,     accuracyProgress.Current,  62);
			
			float streakRatio = (float)info.ballInfo.highestStreak/(float)prop.boost;
			fillProgressBar(streakRatio,       450,boostProgress.MaxUpgradable,  4);
			
			if(spCard.progress.fillAmount >=1)
			{
				fillProgressBar((float)info.ballInfo.totalStreak*streakRatio/(float)info.ballInfo.highestStreak ,503,				boostProgress.NextUpgradable , 62);
				boostProgress.NextUpgradable.gameObject.SetActive (true);
			}
			else
			{
				boostProgress.NextUpgradable.gameObject.SetActive (false);
			}
			
			fillProgressBar((float)info.ballInfo.availableStreak*streakRatio/(float)info.ballInfo.highestStreak ,503,      	 boostProgress.Current,  62);
			

			AudioClip defaultAudio = Resources.Load(GameConstants.POPUP_APPEAR_SOUND) as AudioClip;
		
			singleBuyButton.GetComponent<BButton> ().splAudioClip = defaultAudio;
			// Clearing listeners first stops repeated SetData calls from stacking handlers, so one
			// click makes one purchase.
			singleBuyButton.onClick.RemoveAllListeners();
			singleBuyButton.onClick.AddListener(() => {
				if(CurrencyManager.Instance.isCurrencySufficientForPurchase(info.currencyType,info.singleCost))
				{
					singleBuyButton.GetComponent<BButton> ().playSound ();
					CurrencyManager.Instance.subtractCurrency(info.currencyType,info.singleCost);
					cardsClaimed++;
					totalCost+=info.singleCost;
					action(1,info.singleCost);
				
				}
				else
				{
					handleNotEnoughCurrency(info.currencyType);
				}
			});

			singleBuyButton.GetComponent<BButton> ().splAudioClip = defaultAudio;
			multipleBuyButton.onClick.RemoveAllListeners();
			// This handler subtracts completeCost and reports cardLeft cards, but it does not add
			// to cardsClaimed or totalCost.
			multipleBuyButton.onClick.AddListener(() => {
				if(CurrencyManager.Instance.isCurrencySufficientForPurchase(info.currencyType,info.completeCost))
				{
					multipleBuyButton.GetComponent<BButton> ().playSound ();
					CurrencyManager.Instance.subtractCurrency(info.currencyType,info.completeCost);
					action(info.cardLeft,info.completeCost);

				}
				else
				{
					handleNotEnoughCurrency(info.currencyType);
				}
			});

			
			
		}
		
		/// <summary>
		/// Creates the generic popup under the UI canvas and sets it up as an insufficient-currency
		/// prompt for a shop card. The currency type is copied only for HARD or SOFT.
		/// </summary>
		private void handleNotEnoughCurrency(CurrencyType currencyType)
		{
			Transform newPopUp = Instantiate(UIManager.Instance.gameUIManager.mZone.genericPopUp) as Transform;
			newPopUp.SetParent(UIManager.Instance.mZone.UICanvas.transform);
			InsufficientPopUp insufficientCurrencyPopUp = newPopUp.GetComponent<InsufficientPopUp>();
			
			if(currencyType == CurrencyType.HARD)
				insufficientCurrencyPopUp.cType = CurrencyType.HARD;
			else if(currencyType == CurrencyType.SOFT)
				insufficientCurrencyPopUp.cType = CurrencyType.SOFT;
			
			insufficientCurrencyPopUp.setLabel("TO PURCHASE SHOP CARD",string.Empty);
			insufficientCurrencyPopUp.eventOrigin = InsufficientPopUp.EventOrigin.SHOPBALL;
			newPopUp.Reset();
		}
		
		
		/// <summary>
		/// The width comes out as maxWidth * ratio + offset; for example 0.5, 450 and 4 give 229. A
		/// ratio of exactly 0 hides the target, and the height stays as it was.
		/// </summary>
		void fillProgressBar(float ratio, float maxWidth , Image target, float offset)
		{
			float width;
			try{
				width = ratio>=1? 1:ratio;
				
				width =  (maxWidth)*(ratio)+offset;
			}
			catch(System.Exception){
				width = 0;
			}
			target.SetActive(ratio==0?false:true);
			target.rectTransform.sizeDelta = new Vector2(width, target.rectTransform.rect.height);
		}

		/// <summary>
		/// The popup keeps no zone state; its content comes only from SetData.
		/// </summary>
		public override void refreshZoneState(bool state)
		{
		
		}
		
		public override void resetZoneState()
		{
		}
	}
}
