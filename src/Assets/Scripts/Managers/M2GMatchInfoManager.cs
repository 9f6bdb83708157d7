/*
 * Drives the match-info popup for one university node on the tournament map. The caller hands in
 * the node, its three court statuses and the node's map data through setMatchStatus. That call
 * picks the normal or the special-reward panel, fills in the entry fee and bonus texts, and paints
 * every court icon by its status. It also stores the chosen match's properties on the map manager,
 * where the play handler later reads the fee. The prize fields set during this setup are what the
 * claim handlers later grant. Closing, playing, buying or claiming ends by triggering the popup's
 * exit animation and destroying the popup.
 */
using com.quavovel.bball.undefined;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using System.Globalization;
using com.quavovel.util;
using com.quavovel.bball.api;
using com.quavovel.bball.util;
using com.quavovel.bball.data;
using com.quavovel.bball.manager;
using com.quavovel.bball.zone;
using com.quavovel.bball.VFX;
using com.quavovel.bball.external;
using com.quavovel.bball.play.manager;

namespace com.quavovel.bball.manager
{
	public class M2GMatchInfoManager : BManager
	{
		/// <summary>
		/// Per-court status for the node's three courts. It is indexed in step with data.nodeData
		/// and with the first three court icons, or the three after them for special nodes.
		/// </summary>
		public M2GNodeMatchStatus[] status = new M2GNodeMatchStatus[3];
		private M2GMatchInfoZone _mZone;

		bool isSpecialNode = false;
		/// <summary>
		/// Prize type, amount and bag name are filled only on the special-reward path. claimRewards
		/// and claimRewardsLater read them, so setMatchStatus must run before askUserToClaimReward.
		/// </summary>
		M2GNodeMatchStatus type;
		int nodeIndex;
		M2GUnivPrefabManager univNode;
		ShopItemType prizeItem;
		int prizeCount;
		string bagString;

		/// <summary>
		/// Looks up the zone component once, on first use, and caches it.
		/// </summary>
		public M2GMatchInfoZone mZone
		{
			get
			{
				if (_mZone == null)
				{
					_mZone = GetComponent<M2GMatchInfoZone>();
				}
				return _mZone;
			}
		}

		/// <summary>
		/// On creation, shows the game panel and plays the M2G slide-down animation.
		/// </summary>
		void Start()
		{
			Singleton<UIManager>.Instance.gameUIManager.mZone.gamePanel.SetActive(true);
			Singleton<UIManager>.Instance.gameUIManager.mZone.setGameUI(false, true, false);
			Singleton<M2GManager>.Instance.playSlideDownAnimation();
		}

		void OnEnable()
		{

		}

		void OnDisable()
		{

		}

		/// <summary>
		/// Keeps the shared popup counter on M2GManager in step: each destroyed popup takes one off
		/// it.
		/// </summary>
		void OnDestroy()
		{
			Singleton<M2GManager>.Instance.M2gUnivInfoPopUpCount--;
		}

		//pass data from caller script
		public void showUnivLogo(AssetBundle bundle, string id)
		{
			// The sprite inside the bundle is named by the university id.
			mZone.flag.sprite = bundle.LoadAsset<Sprite>(id);
		}

		//to initialize all details 
		public void setMatchStatus(M2GUnivPrefabManager node, M2GNodeMatchStatus[] _status, int index, ItemsData.M2GMapData nodeData, UniversityData userUnivData, bool _isSpecialNode)
		{
			// Initial step for the popup. It stores the statuses and node for the later court
			// painting and match selection. A non-empty specialRewards list picks the MVP-reward
			// layout, and an empty one picks the normal match layout. The defeated-university line
			// is set in both cases, but only the special panel shows it.
			status = _status;
			isSpecialNode = _isSpecialNode;
			nodeIndex = index;
			univNode = node;

			mZone.schoolName.text = userUnivData.name;			
			mZone.playSpecialRewardMatch.defeatedUniv.text = "YOU HAVE DEFEATED " + userUnivData.name;

			if (nodeData.specialRewards.Length > 0)
			{
				setDetailsForMVPRewardmatch(nodeData);
			}
			else
			{
				setDetailsForMatch(nodeData);
			}
		}

		//to set details for match court popup
		void setDetailsForMatch(ItemsData.M2GMapData data)
		{
			mZone.playMatchPanel.mObj.SetActive(true);
			mZone.playSpecialRewardMatch.mObj.SetActive(false);

			setBonusCourtValues(mZone.playMatchPanel, data);
		}

		//to set details for special court popup
		void setDetailsForMVPRewardmatch(ItemsData.M2GMapData data)
		{
			mZone.playMatchPanel.mObj.SetActive(false);
			mZone.playSpecialRewardMatch.mObj.SetActive(true);

			// A node with every court played skips the play layout and goes straight to the reward
			// view with the bonus court fixed.
			if (univNode.isNodeCompletelyPlayed())
			{
				setDetailsOnNodeCompletion(mZone.playSpecialRewardMatch, data);
			}
			else
			{
				setBonusCourtValues(mZone.playSpecialRewardMatch, data);
			}

			// Any reward type other than creds or diamonds is treated as a bag. Its bag name comes
			// from the first special reward entry. Only specialRewards[0] is read for both type
			// and count.
			M2GRewards rewardType = univNode.getSpecialRewardType();
			if (rewardType == M2GRewards.Cred)
			{
				prizeItem = ShopItemType.CREDS;
				mZone.matchInfoImg.reward_Cred.SetActive(true);
				mZone.matchRewardImg.reward_Cred.SetActive(true);
			}
			else if (rewardType == M2GRewards.Diamonds)
			{
				prizeItem = ShopItemType.DIAMONDS;
				mZone.matchInfoImg.reward_Diamond.SetActive(true);
				mZone.matchRewardImg.reward_Diamond.SetActive(true);
			}
			else
			{
				prizeItem = ShopItemType.BAGS;
				bagString = data.specialRewards[0].bagType.ToString();
				if (rewardType == M2GRewards.SilverBag)
				{
					mZone.matchInfoImg.reward_SilverBag.SetActive(true);
					mZone.matchRewardImg.reward_SilverBag.SetActive(true);
				}
				else if (rewardType == M2GRewards.GoldBag)
				{
					mZone.matchInfoImg.reward_GoldBag.SetActive(true);
					mZone.matchRewardImg.reward_GoldBag.SetActive(true);
				}
				else if (rewardType == M2GRewards.PlatinumBag)
				{
					mZone.matchInfoImg.reward_PlatinumBag.SetActive(true);
					mZone.matchRewardImg.reward_PlatinumBag.SetActive(true);
				}
				else if (rewardType == M2GRewards.MVPBag)
				{
					mZone.matchInfoImg.reward_MVPBag.SetActive(true);
					mZone.matchRewardImg.reward_MVPBag.SetActive(true);
				}
			}

			//Get Prize values
			prizeCount = data.specialRewards[0].rewardCount;
			// The same count appears in both the match-info view and the reward view.
			mZone.playSpecialRewardMatch.rewardCount_MatchInfo.text = data.specialRewards[0].rewardCount + "";
			mZone.playSpecialRewardMatch.rewardCount_MatchReward.text = data.specialRewards[0].rewardCount + "";
		}

		//to fill all the courts details and bonus prize according to station type(home/away) and play status (played/un-played) in all kind of pop-ups
		void setBonusCourtValues(M2GMatchInfoZone.MatchPanel panel, ItemsData.M2GMapData data)
		{
			// Set values for bonus court in all kind of popups (there is always a bonus court irrespective of the court order set for a node)
			int bonusIndex = getCurrentCourtIndex();
			// The courts before the current one get their label object turned on. For example,
			// statuses {PLAYED, UNLOCKED, LOCKED} give bonusIndex 1, so only court 0's label is
			// activated.
			for (int i = 0; i <= bonusIndex - 1; i++)
			{
				mZone.courtIcon[i].transform.parent.GetChild(1).SetActive(true);//activate BONUS text object
			}

			//Get Bonus values
			panel.bonusAmount.text = data.nodeData[bonusIndex].matchWinReward + "";
			
			// The fee and bonus shown are those of the current court, not necessarily the third
			// one.
			panel.entryFee.text = data.nodeData[bonusIndex].matchFees + "";	// Set Play entry fee

			//Reset certain values according to current match
			setCurrentMatchDetails(data);

			GoogleAnalyticsManager.Instance.LogScreen("M2G Match Info PopUp");
		}

		void highLightCurrentActiveCourt()
		{
		}

		//To get the current match court/entry fee/win amount and opponents details
		void setCurrentMatchDetails(ItemsData.M2GMapData data)
		{
			// The playable court index comes from the node itself, not from getCurrentCourtIndex.
			// Its fees and reward are what onPlayClicked compares against the user's soft
			// currency.
			int stadiumIndex = nodeIndex;
			int subIndex = univNode.getPlayableMatchIndex();
			var currentMapNode = data.nodeData[subIndex];
			Singleton<M2GManager>.Instance.m2gMapManager.m2gCurrentMatchProperties = new M2GMatchProperties(univNode.uData.id, currentMapNode.courtId, currentMapNode.matchFees, currentMapNode.matchWinReward);//save currently clicked match properties

			changeSpritesWithCurrentState(stadiumIndex, subIndex, data);
		}

		//to initialize popup with bonus court details and without play panel once the node is completely played
		void setDetailsOnNodeCompletion(M2GMatchInfoZone.MatchPanel panel, ItemsData.M2GMapData data)
		{
			// Once the node is complete, the third court (index 2) is always used as the shown
			// bonus court. The close button is hidden, so the user must pick one of the claim
			// buttons.
			int bonusIndex = 2;
			for (int i = 0; i <= bonusIndex - 1; i++)
			{
				mZone.courtIcon[i].transform.parent.GetChild(1).SetActive(true);//activate BONUS text object
			}

			//Get Bonus values
			panel.bonusAmount.text = data.nodeData[bonusIndex].matchWinReward + "";
			
			panel.entryFee.text = data.nodeData[bonusIndex].matchFees + ""; // Set Play entry fee

			int stadiumIndex = nodeIndex;
			int subIndex = 2;
			var currentMapNode = data.nodeData[subIndex];
			changeSpritesWithCurrentState(stadiumIndex, subIndex, data);
			mZone.closeBtn.SetActive(false);
			GoogleAnalyticsManager.Instance.LogScreen("M2G Match Reward PopUp");
		}

		//To change the color and sprits of all courts according to the played/unplayed/current active court
		void changeSpritesWithCurrentState(int index, int subIndex, ItemsData.M2GMapData data)
		{
			// Court labels alternate per stadium. An even adjusted index uses awayHomeStack, e.g.
			// index 2 shows HOME, AWAY, HOME, and an odd index shows AWAY, HOME, AWAY.
			string[] homeAwayStack = {"AWAY","HOME","AWAY"}; //sequence if HOME PLAYER WINS
			string[] awayHomeStack ={"HOME","AWAY","HOME"}; //sequence if AWAY PLAYER WINS 

			// To check if U won tournament once, change sequence of H/A or A/H
			int playCount = Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.UserStats.M2GMatchesWon;	//To get the tournament count
			// After the user has won at least three matches per university in the list, the index
			// is shifted by the list length. With 8 universities, 24 wins turns index 3 into 11,
			// which keeps its parity. An odd-length list flips it.
			if (playCount >= Singleton<M2GManager>.Instance.M2gUnivData.m2gUnivList.Length * 3)
			{
				index = (Singleton<M2GManager>.Instance.M2gUnivData.m2gUnivList.Length) + index;
			}

			//Pick opponent as per the bracket stadium index
			bool switchSequence = (index % 2 == 0);

			for (int i = 0; i < 3; i++)
			{
				int arrayIndex = i;
				var currentMapNode = data.nodeData[i];
				M2GMatchProperties matchProperty = new M2GMatchProperties(univNode.uData.id, currentMapNode.courtId, currentMapNode.matchFees, currentMapNode.matchWinReward);
				int courtID = matchProperty.CourtId;
				int specialRewardIndex = 0;
				if (data.specialRewards.Length > 0)
				{
					// Special-reward nodes paint the second set of icons (3 to 5), and normal
					// nodes paint the first set (0 to 2).
					specialRewardIndex = 3;
				}

				// Each arena's sprite array is read by state: [0] locked, [1] unlocked (current
				// court), [2] played. The played state also shows child 3 of the icon's parent,
				// and the current court gets a larger yellow label. A status outside these three
				// leaves the icon as it was, but its label text is still set below.
				if (status[i] == M2GNodeMatchStatus.PLAYED)
				{
					mZone.courtIcon[arrayIndex+specialRewardIndex].transform.parent.GetChild(3).SetActive(true);//"WON" panel
					mZone.courtIcon[arrayIndex + specialRewardIndex].transform.parent.GetChild(1).GetComponent<Text>().fontSize = 70; //default fontsize of test
					mZone.courtIcon[arrayIndex + specialRewardIndex].transform.parent.GetChild(1).GetComponent<Text>().color = Color.white; //change text color
					mZone.courtIcon[arrayIndex + specialRewardIndex].GetComponent<Image>().sprite = mZone.arena[courtID].sprite[2]; //Change sprite to complete state
					mZone.courtIcon[arrayIndex + specialRewardIndex].GetComponent<Image>().color = Color.white;
					mZone.courtIcon[arrayIndex + specialRewardIndex].GetComponent<Image>().SetNativeSize();
				}
				else if (status[i] == M2GNodeMatchStatus.UNLOCKED)
				{
					mZone.courtIcon[arrayIndex + specialRewardIndex].transform.parent.GetChild(3).SetActive(false);
					mZone.courtIcon[arrayIndex + specialRewardIndex].transform.parent.GetChild(1).GetComponent<Text>().fontSize = 80;//default fontsize of test
					mZone.courtIcon[arrayIndex + specialRewardIndex].transform.parent.GetChild(1).GetComponent<Text>().color = Color.yellow;
					mZone.courtIcon[arrayIndex + specialRewardIndex].GetComponent<Image>().sprite = mZone.arena[courtID].sprite[1];
					mZone.courtIcon[arrayIndex + specialRewardIndex].GetComponent<Image>().SetNativeSize();
					mZone.courtIcon[arrayIndex + specialRewardIndex].GetComponent<Image>().color = Color.white;
				}
				else if (status[i] == M2GNodeMatchStatus.LOCKED)
				{
					mZone.courtIcon[arrayIndex + specialRewardIndex].transform.parent.GetChild(3).SetActive(false);
					mZone.courtIcon[arrayIndex + specialRewardIndex].transform.parent.GetChild(1).GetComponent<Text>().fontSize = 70;//default fontsize of test
					mZone.courtIcon[arrayIndex + specialRewardIndex].transform.parent.GetChild(1).GetComponent<Text>().color = Color.white;
					mZone.courtIcon[arrayIndex + specialRewardIndex].GetComponent<Image>().sprite = mZone.arena[courtID].sprite[0];
					mZone.courtIcon[arrayIndex + specialRewardIndex].GetComponent<Image>().SetNativeSize();
				}

				//change name txt in court icon
				if (switchSequence)
				{
					mZone.courtIcon[arrayIndex + specialRewardIndex].transform.parent.GetChild(1).GetComponent<Text>().text = awayHomeStack[i];
				}
				else
				{
					mZone.courtIcon[arrayIndex + specialRewardIndex].transform.parent.GetChild(1).GetComponent<Text>().text = homeAwayStack[i];
				}
			}
		}

		//to get last played match number
		int getCurrentCourtIndex()
		{
			// Returns the first UNLOCKED court. If none is unlocked, as when all are played or
			// locked, it falls back to 0.
			for (int i = 0; i < status.Length; i++)
			{
				if (status[i] == M2GNodeMatchStatus.UNLOCKED)
				{
					return i;
				}
			}
			return 0;
		}

		void switchToWatchVideoScreen()
		{
		}


		#region Button Handlers

		public void onPlayClicked()//On clicking play btn 
		{
			// Disable buttons Leaderboard, backbutton and ticket button to prevent transaction in match intro screen
			Singleton<M2GManager>.Instance.m2gMapManager.mZone.backButton.interactable = false;
			Singleton<M2GManager>.Instance.m2gMapManager.mZone.LeaderBoardButton.GetComponent<BButton>().interactable = false;
			Singleton<M2GManager>.Instance.m2gTicketManager.mZone.ticketBtn.interactable = false;

			//when play button on normal match court clicked
			int amount = Singleton<DashboardManager>.Instance.dashboardInfo.UserProfileData.UserStats.SoftCurrency;
			int fee = Singleton<M2GManager>.Instance.m2gMapManager.m2gCurrentMatchProperties.MatchFees;
			// Compares soft currency with the fee stored by setCurrentMatchDetails, e.g. 400
			// against a fee of 500 shows the insufficient-fee panel. isSpecialNode picks which
			// panel pair is swapped.
			if (amount < fee)
			{
				if (isSpecialNode)
				{
					mZone.playSpecialRewardMatch.mObj.SetActive(false);
					mZone.insufficeFeePanelSpecial.mObj.SetActive(true);
					switchToWatchVideoScreen();
				}
				else { 
					mZone.playMatchPanel.mObj.SetActive(false);
					mZone.insufficeFeePanelNormal.mObj.SetActive(true);
					switchToWatchVideoScreen();
				}
			}
			else
			{
				Singleton<GameAudioManager>.Instance.stopBackgroundMusic();
				Singleton<M2GManager>.Instance.GetComponent<AudioSource>().mute = true;
				Singleton<M2GManager>.Instance.playSlideUPAnimation();

				// The match starts from the properties already saved on the map manager. The popup
				// is destroyed in the same frame as the exit animation trigger.
				Singleton<M2GManager>.Instance.m2gMapManager.startM2GMatch();

				mZone.Holder.transform.GetComponent<Animator>().SetTrigger("DisablePopupAnimation");
				Destroy(gameObject);
			}
		}

		/// <summary>
		/// Reverses the insufficient-fee swap made in onPlayClicked and makes the map and ticket
		/// buttons usable again.
		/// </summary>
		public void NotNowClicked()
		{
			if (isSpecialNode)
			{
				mZone.playSpecialRewardMatch.mObj.SetActive(true);
				mZone.insufficeFeePanelSpecial.mObj.SetActive(false);
			}
			else
			{
				mZone.playMatchPanel.mObj.SetActive(true);
				mZone.insufficeFeePanelNormal.mObj.SetActive(false);
			}
			
			// Enable buttons in node info popup
			Singleton<M2GManager>.Instance.m2gMapManager.mZone.backButton.interactable = true;
			Singleton<M2GManager>.Instance.m2gMapManager.mZone.LeaderBoardButton.GetComponent<BButton>().interactable = true;
			Singleton<M2GManager>.Instance.m2gTicketManager.mZone.ticketBtn.interactable = true;
		}

		/// <summary>
		/// Sets the challenge mode to NORMAL, opens the top-panel credit purchase, shows the top
		/// zone and removes this popup.
		/// </summary>
		public void onBuyMore()
		{
			ChallengeManager.Instance.aroundTheWorldRuleManager.mode = AroundTheWorldMode.NORMAL;
			Singleton<UIManager>.Instance.gameUIManager.OnCredClick_TopPanel(true);//to buy credits
			Singleton<UIManager>.Instance.gameUIManager.EnableTopZone(true);
			mZone.Holder.GetComponent<Animator>().SetTrigger("DisablePopupAnimation");
			Destroy(gameObject);
		}

		/// <summary>
		/// Resets the bracket stadium and re-enables only the back button. It then animates the
		/// popup out and destroys it 0.25 s later, giving the exit animation time to play.
		/// </summary>
		public void onCloseClicked()
		{
			Singleton<M2GManager>.Instance.m2gBracketManager.mZone.setStadium(true); //setting active stadium bracket to default if close button is clicked
			Singleton<M2GManager>.Instance.m2gMapManager.mZone.backButton.interactable = true; //re-activate the back button
			Singleton<M2GManager>.Instance.playSlideUPAnimation();
			mZone.Holder.GetComponent<Animator>().SetTrigger("DisablePopupAnimation");
			Invoke("destroyObjAfterSomeTime", 0.25f);
		}
		void destroyObjAfterSomeTime()
		{
			mZone.blackBg.SetActive(false);
			Destroy(gameObject);
		}

		/// <summary>
		/// Switches the special panel to its reward view and wires both claim choices to the same
		/// onComplete. The listeners are added on each call.
		/// </summary>
		public void askUserToClaimReward(UnityAction onComplete = null)
		{
			mZone.playSpecialRewardMatch.matchInfoObj.SetActive(false);
			mZone.playSpecialRewardMatch.rewardInfoObj.SetActive(true);
			mZone.playSpecialRewardMatch.claimBtn.onClick.AddListener(() =>
			{
				StartCoroutine(claimRewards(onComplete));
			});

			mZone.claimLaterBtn.onClick.AddListener(() =>
			{
				claimRewardsLater(onComplete);
			});

			
		}

		/// <summary>
		/// Grants the prize at once, with no effect: a bag goes to the stash, creds become soft
		/// currency and diamonds hard currency. It then clears the pending-reward flag and closes
		/// the popup. onComplete runs right after onCloseClicked, while the popup still exists
		/// during its 0.25 s delay.
		/// </summary>
		void claimRewardsLater(UnityAction onComplete)
		{
			if (prizeItem == ShopItemType.BAGS)
			{
				Singleton<BagManager>.Instance.saveBagInStash(bagString, false, 1);
			}
			else if (prizeItem == ShopItemType.CREDS)
			{
				Singleton<CurrencyManager>.Instance.addCurrency(CurrencySourceType.M2G_REWARD, CurrencyType.SOFT, prizeCount, true);
			}
			else if (prizeItem == ShopItemType.DIAMONDS)
			{
				Singleton<CurrencyManager>.Instance.addCurrency(CurrencySourceType.M2G_REWARD, CurrencyType.HARD, prizeCount, true);
			}
			PlayerPrefs.SetInt(PrefsConsts.M2G_REWARD_PENDING_NODE, 0);

			onCloseClicked();
			if (onComplete != null)
			{
				onComplete();
			}
		}

		IEnumerator claimRewards(UnityAction onComplete)
		{
			// Both claim buttons are disabled first, so further clicks do nothing while the effect
			// plays.
			mZone.playSpecialRewardMatch.claimBtn.enabled = false;
			mZone.claimLaterBtn.enabled = false;

			PlayerPrefs.SetInt(PrefsConsts.M2G_REWARD_PENDING_NODE, 0);

			if (prizeItem == ShopItemType.CREDS || prizeItem == ShopItemType.DIAMONDS)
			{
				var effect = Instantiate<GameObject>(prizeItem == ShopItemType.CREDS ? mZone.credAdditionVfx : mZone.diamondAdditionVfx);
				var em = effect.GetComponentInChildren<EffectManager>();				
				// The currency is added when the effect reports its first hit, not when the claim
				// is clicked. The lambda reads prizeItem at that moment.
				em.firstHitCallBack = () =>
				{
					if (prizeItem == ShopItemType.CREDS)
					{
						Singleton<CurrencyManager>.Instance.addCurrency(CurrencySourceType.M2G_REWARD, CurrencyType.SOFT, prizeCount, true);
					}
					else
					{
						Singleton<CurrencyManager>.Instance.addCurrency(CurrencySourceType.M2G_REWARD, CurrencyType.HARD, prizeCount, true);
					}
				};
				em.playEffect(claimCredSFX.ShopCred);
				// The displayed count is parsed back into a number after stripping thousands
				// commas, e.g. "1,500" becomes 1500. A failed parse leaves 0.
				string cost = removeCharacter(mZone.playSpecialRewardMatch.rewardCount_MatchReward.text, ',');
				int credAmount;
				int.TryParse(cost, out credAmount);
				// The countdown runs first, then a 2 s pause, before the popup closes and
				// onComplete is called.
				yield return StartCoroutine(showSpinningEffect(10,credAmount ,mZone.playSpecialRewardMatch.rewardCount_MatchReward));

				yield return new WaitForSeconds(2);
				onCloseClicked();
				if (onComplete != null)
				{
					onComplete();
				}
			}
			else if (prizeItem == ShopItemType.BAGS)
			{
				// For bags, onComplete is not called here. It is handed to the map manager's
				// onClaimingReward, and the popup is destroyed at once.
				Singleton<DashboardManager>.Instance.SAVE_Item(CurrencyType.NONE, 1, bagString, "BAG", (result) => {
				});
				//Onclaiming the reward
				Singleton<M2GManager>.Instance.m2gMapManager.onClaimingReward = onComplete;
				onCloseClicked();
				//Destroy after match intro
				Destroy(gameObject);
				// set top bar to its original point
				Singleton<M2GManager>.Instance.moveTopBarToUp();
				//open slot machine
				Singleton<UIManager>.Instance.gameUIManager.shopManager.claimBag(bagString, -1);
			}
		}

		/// <summary>
		/// Builds a copy of the string without any occurrence of the character, e.g. ("1,500", ',')
		/// gives "1500". An empty input gives an empty string.
		/// </summary>
		string removeCharacter(string stringToSearch, char charToFind)
		{
			char[] charArray = stringToSearch.ToCharArray();
			string tempString = string.Empty;
			for (int i = 0; i < charArray.Length; i++)
			{
				if (charArray[i] != charToFind)
				{
					tempString = tempString + charArray[i];
				}
			}
			return tempString;
		}

		#endregion

		/// <summary>
		/// Counts the text down from startingValue over FrameCount frames in whole steps of
		/// startingValue / FrameCount (integer division). For example, 1500 over 10 frames shows
		/// 1,500, 1,350 and so on down to 150, then "0". The "#,#" format prints zero as an empty
		/// string, which is why the final "0" is written directly. A FrameCount of 0 throws on the
		/// division.
		/// </summary>
		public IEnumerator showSpinningEffect(int FrameCount, int startingValue, Text TextField)
		{
			int totalFrame = FrameCount;
			int step = startingValue / FrameCount;
			while (FrameCount > 0)
			{
				TextField.text = (startingValue - step * (totalFrame - FrameCount)).ToString("#,#", CultureInfo.InvariantCulture);
				FrameCount--;
				yield return new WaitForEndOfFrame();
			}
			TextField.text = "0";
			yield return new WaitForSeconds(0.01f);

		}

	}

}

/// <summary>
/// Read-only record of the selected match: rival university id, court id, entry fee and win prize.
/// </summary>
public class M2GMatchProperties
{
	private string rivalUniv;
	private int courtId;
	private int matchFees;
	private int matchPrize;

	public M2GMatchProperties(string rivalUniv_, int courtID_, int matchFees_, int matchPrize_)
	{
		rivalUniv = rivalUniv_;
		courtId = courtID_;
		matchFees = matchFees_;
		matchPrize = matchPrize_;
		// Each construction also overwrites the rival name on the RivalData singleton. So painting
		// the courts, which builds one per court, resets it too.
		Singleton<RivalData>.Instance.UN = rivalUniv;
	}

	public string RivalUniv
	{
		get
		{
			return rivalUniv;
		}
	}

	public int CourtId
	{
		get
		{
			return courtId;
		}
	}

	public int MatchFees
	{
		get
		{
			return matchFees;
		}
	}

	public int MatchPrize
	{
		get
		{
			return matchPrize;
		}
	}		

}
