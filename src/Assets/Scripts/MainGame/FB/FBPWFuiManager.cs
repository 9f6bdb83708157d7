/*
 * Drives a four-tab friends screen (friends, inbox, gifts, invite) on top of the FBPWFuiZone
 * component it requires and the friend lists held by the FBFriendManager singleton. Each tab click
 * resets the shared header, OK button and panels in EnableDisableButton, then fills that tab's
 * content once with row prefabs. On later visits the existing rows are reused. Selection counters
 * per tab keep the select-all toggle in step as rows are picked, and the OK button's single
 * listener is swapped to the action of whichever tab is showing. The friends tab polls online
 * status every three seconds and re-sorts rows between online and offline. The invite tab recycles
 * a fixed pool of rows while scrolling and uses a separate container for search results.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using com.quavovel.bball.util;
using com.quavovel.util;
using com.quavovel.bball.api;
using com.quavovel.bball.manager;
using com.quavovel.bball.vo;
using UnityEngine.UI;

[RequireComponent(typeof(FBPWFuiZone))]
public class FBPWFuiManager : MonoBehaviour {

	/// <summary>
	/// Keyed by userId, filled once in Start from the app-using friend list.
	/// </summary>
	Dictionary<string, FBFriendManager.FriendList> frndListUsingApp = new Dictionary<string, FBFriendManager.FriendList>();
	/// <summary>
	/// Snapshot of online IDs taken at the last build or re-sort of the friends tab;
	/// RefreshOnlineOfflineList diffs the live list against it.
	/// </summary>
	List<string> oldOnlineUserIDs = new List<string>();
	/// <summary>
	/// Notifier position used on the inbox tab; every other tab uses the small position set at the
	/// start of EnableDisableButton.
	/// </summary>
	Vector2 notifierObjBigPosition = new Vector2(20.3f, -6.5f);
	Vector2 notifierObjSmallPosition = new Vector2(-10.5f, -35.2f);
	/// <summary>
	/// Vertical pitch between invite rows in local units; negative because each later row sits
	/// lower. Its absolute value (223) turns a scroll offset into a row count.
	/// </summary>
	int distBtwnTwoPrefab = -223;
	int initialValue = 30;
	/// <summary>
	/// Row index reached by the last recycle step in OnScrollValueChangedInvite; it starts equal to
	/// minStartIndex so no recycling happens until the user scrolls past that row.
	/// </summary>
	int lastPrefab = 15;
	/// <summary>
	/// Local Y of the first invite row; row n is placed at -95 + n * -223, so row 2 sits at -541.
	/// </summary>
	int invite1stPrefabPosY = -95;

	private int offlinePointer;
	private GameObject offlinePointerObj;
	private GridLayoutGroup inviteGridLayoutGroup;
	/// <summary>
	/// Number of leading invite rows that scroll without any recycling.
	/// </summary>
	private const int minStartIndex = 15;
	/// <summary>
	/// Running total of users sent gifts from the gifts tab; once it reaches the number of gift
	/// rows, the OK button turns into "SEND INVITES".
	/// </summary>
	private int totalGiftSend;
	/// <summary>
	/// Cap on how many rows the invite tab and invite search ever create; rows beyond it are
	/// reached by recycling the same 40 objects.
	/// </summary>
	private const int inviteInitialLoopNo = 40;
	private Transform currentScrollContent;
	/// <summary>
	/// Content Y at the previous sound poll; CheckOccasionalStatus compares against it to detect
	/// whether scrolling has stopped.
	/// </summary>
	private float currentScrollContentLastY;

	private FBPWFuiZone _mZone;
	/// <summary>
	/// Lazily caches the required FBPWFuiZone so callers can use it before Awake order is settled.
	/// </summary>
	public FBPWFuiZone mZone {
		get {
			if (_mZone == null) {
				_mZone = GetComponent<FBPWFuiZone>();
			}
			return _mZone;
		}
	}


	/// <summary>
	/// Per-tab count of unselected rows; zero means every row is selected and the select-all image
	/// shows the "yes" sprite.
	/// </summary>
	public int noOfUnSelectedTab_Inbox;
	public int noOfUnSelectedTab_Gifts;
	public int noOfUnSelectedTab_Invites;

	private FBtabType currentTab;

	/// <summary>
	/// The friends tab is shown whenever the screen is enabled, which also starts online polling;
	/// the invite grid component is fetched so GenerateAllInPrefab can turn it off later.
	/// </summary>
	private void OnEnable(){
		FriendsClicked ();
		inviteGridLayoutGroup = mZone.invitePanel.content.GetComponent<GridLayoutGroup> ();
	}

	private void OnDisable(){
		// Passing -1 resets the gift button state. Cancelling the poll stops the three-second
		// online check that EnableDisableButton started.
		Singleton<UIManager>.Instance.gameUIManager.CheckGiftButtonStatus(-1);
		CancelInvoke ("checkOnlineFriend");
	}

	private void Start(){
		// The Dictionary Add throws if two app friends share a userId.
		SetFrndListUsingApp ();
	}

	/// <summary>
	/// Builds the friends list only on first visit; GenerateOnlineOffline returns early when rows
	/// exist. The gift-sender fetch is started with an empty callback.
	/// </summary>
	public void FriendsClicked(){//Tab Click Event
		GoogleAnalyticsManager.Instance.LogScreen ("Friends Screen");
		currentTab = FBtabType.FRIENDS;
		EnableDisableButton (FBtabType.FRIENDS);
		mZone.headerText.text = "PLAY AND CHALLENGE YOUR FRIENDS!";	
		mZone.headerCurrencyIcon.SetActive (false);
		GenerateOnlineOffline (mZone.friendsPanel.content, mZone.panelPrefab);
		ModifySelectAllStatus (currentTab, 0);
		Singleton<FBFriendManager>.Instance.getNsetGiftSenderData(delegate(string result) {
		});
	}

	/// <summary>
	/// When nothing is left to claim, the OK button is rebound to open the invite tab, and the
	/// empty-inbox text shows if the panel has no rows.
	/// </summary>
	public void InboxClicked(){//Tab Click Event
		GoogleAnalyticsManager.Instance.LogScreen ("Inbox Screen");
		gameObject.SetActive (true);
		currentTab = FBtabType.INBOX;
		EnableDisableButton (FBtabType.INBOX);
		mZone.headerText.text = "ACCEPT AND SEND FREE CREDS!";
		mZone.headerCurrencyIcon.SetActive (false);
		StartCoroutine(GenerateAllInPrefab(mZone.inboxPanel, mZone.panelPrefab, Singleton<FBFriendManager>.Instance.giftSenderList, Singleton<FBFriendManager>.Instance.giftSenderNames, FBtabType.INBOX));
		ModifySelectAllStatus (currentTab, 0);
		mZone.inboxPanel.negativeText.SetActive (false);
		// ReturnGiftUnclaimedCount returns the sender list size until the first accept, then
		// counts inbox rows without the coins-added badge.
		if (ReturnGiftUnclaimedCount() == 0) {
			mZone.selectImage.SetActive (false);
			mZone.okButtonText.text = "SEND INVITES";
			mZone.okButton.onClick.RemoveAllListeners_Callback (mZone.okButton);
			mZone.okButton.onClick.AddListener (InviteClicked);
			if (mZone.inboxPanel.content.childCount == 0) {
				mZone.inboxPanel.negativeText.SetActive (true);
			}
		}

		Singleton<UIManager>.Instance.gameUIManager.mZone.bZone.reset ();
	}

	/// <summary>
	/// If the gifts sent so far cover every gift row, the OK button set by EnableDisableButton is
	/// replaced with an invite shortcut.
	/// </summary>
	public void GiftsClicked(){//Tab Click Event
		GoogleAnalyticsManager.Instance.LogScreen ("Gift Screen");
		currentTab = FBtabType.GIFTS;
		EnableDisableButton (FBtabType.GIFTS);
		mZone.headerText.text = "SHARE GIFTS WITH YOUR FRIENDS!";
		mZone.headerCurrencyIcon.SetActive (false);
		StartCoroutine(GenerateAllInPrefab(mZone.giftsPanel, mZone.panelPrefab,Singleton<FBFriendManager>.Instance.friendList_UsingApp,Singleton<FBFriendManager>.Instance.appFriendNames, FBtabType.GIFTS));
		ModifySelectAllStatus (currentTab, 0);
		// Re-enables rows that an earlier search on this tab may have hidden.
		ExtensionMethods.EnableChilds (mZone.giftsPanel.content);
		if (totalGiftSend >= mZone.giftsPanel.content.childCount) {
			mZone.okButton.onClick.RemoveAllListeners_Callback (mZone.okButton);
			mZone.okButton.onClick.AddListener (InviteClicked);
			mZone.okButtonText.text = "SEND INVITES";
		}
	}

	/// <summary>
	/// The header text leaves a gap where the currency icon is switched on.
	/// </summary>
	public void InviteClicked(){//Tab Click Event
		GoogleAnalyticsManager.Instance.LogScreen ("Invite Screen");
		currentTab = FBtabType.INVITE;
		EnableDisableButton (FBtabType.INVITE);
		mZone.headerText.text = "YOU WILL RECEIVE 500     FOR EVERY FRIEND THAT INSTALLS THIS GAME!";
		mZone.headerCurrencyIcon.SetActive (true);
		StartCoroutine(GenerateAllInPrefab (mZone.invitePanel, mZone.panelPrefabInvite, Singleton<FBFriendManager>.Instance.friendList_Inviteable, Singleton<FBFriendManager>.Instance.nonAppFriendNames, FBtabType.INVITE));
		// Content height is sized for the whole inviteable list plus one row, not just the pooled
		// rows, so the scrollbar covers all friends. For example, 100 friends gives |101 * -223| =
		// 22523.
		mZone.invitePanel.content.GetComponent<RectTransform>().sizeDelta = new Vector2(mZone.invitePanel.content.GetComponent<RectTransform>().sizeDelta.x, Mathf.Abs((Singleton<FBFriendManager>.Instance.friendList_Inviteable.Count + 1) * distBtwnTwoPrefab));
		ModifySelectAllStatus (currentTab, 0);
		ExtensionMethods.EnableChilds (mZone.invitePanel.content);
	}

	/// <summary>
	/// Turns the backdrop camera back on before hiding this screen.
	/// </summary>
	public void OnCancel(){
		Singleton<UIManager>.Instance.mZone.backDropSliderCanvas.GetComponent<BackDropSlider> ().mZone.backDropCamera.SetActive (true);
		gameObject.SetActive (false);
	}

	/// <summary>
	/// Recycles the invite row pool as the content scrolls. The row index is content Y divided by
	/// 223, so Y = 3600 gives 16. Scrolling down moves the top row below the bottom row. With
	/// lastPrefab 15 it gets data index 15 + 40 - 15 = 40, the 41st friend. Scrolling up moves the
	/// bottom row above the top row and gives it index i - 16. Both directions step one row per
	/// index passed, and lastPrefab records the new index.
	/// </summary>
	public void OnScrollValueChangedInvite(Vector2 normalizedPosition){//V2 used so no meaning and can't use in params
		int currentPrefab ;
		Vector3 vec = mZone.invitePanel.content.localPosition;
		currentPrefab = ((int)vec.y )/ Mathf.Abs(distBtwnTwoPrefab);
		// Nothing to do when the row index is unchanged, or while both old and new indices stay
		// within the first 15 rows that are never recycled.
		if (currentPrefab == lastPrefab || (currentPrefab <= minStartIndex && lastPrefab <= minStartIndex)) {
			return;
		}
		Debug.LogError ("currentPrefab: " + currentPrefab + " : " + lastPrefab + " : " + minStartIndex);
		Transform cont = mZone.invitePanel.content;
		if (currentPrefab > lastPrefab) {
			for (int i = lastPrefab; i < currentPrefab; i++) {
				Transform prefab = cont.GetChild (0).transform;
				prefab.localPosition = cont.GetChild(cont.childCount-1).transform.localPosition + new Vector3 (0, distBtwnTwoPrefab, 0);
				prefab.SetAsLastSibling ();
				int index = i + inviteInitialLoopNo - minStartIndex;
				// Past the end of the list the row is still moved but keeps its old data.
				if (index < Singleton<FBFriendManager>.Instance.friendList_Inviteable.Count)
					prefab.GetComponent<FBPWFprefabManager> ().SetData(FBtabType.INVITE, Singleton<FBFriendManager>.Instance.friendList_Inviteable [index], Singleton<FBFriendManager>.Instance.nonAppFriendNames[index], false);//Bool value for not checking real time data because values change while scrolling
				Debug.Log ("<color=green>index generated: " + index + "</color>");
			}
		} else if (currentPrefab < lastPrefab) {
			// Taken once because moving a child does not change the count, and the last child is
			// refreshed by SetAsFirstSibling on each pass.
			int childCount = cont.childCount;
			for (int i = lastPrefab; i > currentPrefab; i--) {
				Transform prefab = cont.GetChild (childCount - 1).transform;
				prefab.localPosition = cont.GetChild (0).transform.localPosition - new Vector3 (0, distBtwnTwoPrefab, 0);
				prefab.SetAsFirstSibling ();
				int index = i - minStartIndex - 1;
				// A negative index means the row moved above the first friend; it keeps its old
				// data.
				if (index >= 0)
					prefab.GetComponent<FBPWFprefabManager> ().SetData(FBtabType.INVITE, Singleton<FBFriendManager>.Instance.friendList_Inviteable[index], Singleton<FBFriendManager>.Instance.nonAppFriendNames[index], false);
				Debug.Log ("<color=green>index generated: " + index + "</color>");
			}
		}
		lastPrefab = currentPrefab;
	}

	/// <summary>
	/// Toggles the current tab's select-all flag and sets its unselected counter to either 0 or the
	/// tab's row count, matching ModifySelectAllStatus's rule that zero means all selected.
	/// </summary>
	public void SelectAllButtonClicked(){
		if (currentTab == FBtabType.INBOX) {
			mZone.inboxPanel.isAllSelected = !mZone.inboxPanel.isAllSelected;
			if (mZone.inboxPanel.isAllSelected) {
				SelectAll (mZone.inboxPanel.fBPWFprefabManagers);
				noOfUnSelectedTab_Inbox = 0;
			} else {
				DeselectAll (mZone.inboxPanel.fBPWFprefabManagers);
				noOfUnSelectedTab_Inbox = mZone.inboxPanel.content.childCount;
			}
		} else if (currentTab == FBtabType.GIFTS) {
			mZone.giftsPanel.isAllSelected = !mZone.giftsPanel.isAllSelected;
			if (mZone.giftsPanel.isAllSelected) {
				SelectAll (mZone.giftsPanel.fBPWFprefabManagers);
				noOfUnSelectedTab_Gifts = 0;
			} else {
				DeselectAll (mZone.giftsPanel.fBPWFprefabManagers);
				noOfUnSelectedTab_Gifts = mZone.giftsPanel.content.childCount;
			}
		} else if (currentTab == FBtabType.INVITE) {
			mZone.invitePanel.isAllSelected = !mZone.invitePanel.isAllSelected;
			if (mZone.invitePanel.isAllSelected) {
				SelectAll (mZone.invitePanel.fBPWFprefabManagers);
				noOfUnSelectedTab_Invites = 0;
			} else {
				DeselectAll (mZone.invitePanel.fBPWFprefabManagers);
				noOfUnSelectedTab_Invites = mZone.invitePanel.content.childCount;
			}
		}
	}

	/// <summary>
	/// Selects every pooled row. On the invite tab, search-result rows are selected too, so the two
	/// containers agree.
	/// </summary>
	void SelectAll(List<FBPWFprefabManager> fbPwfPrefabManager){
		mZone.selectImage.sprite = mZone.selectAllYes;
		for (int i = 0; i < fbPwfPrefabManager.Count; i++) {
			fbPwfPrefabManager [i].OnSelect ();
		}
		if (currentTab == FBtabType.INVITE) {
			Transform parent = mZone.inviteSearchContent;
			int childCount = parent.childCount;
			for (int i = 0; i < childCount; i++) {
				FBPWFprefabManager prefababmng = parent.GetChild (i).GetComponent<FBPWFprefabManager> ();
				if (null != prefababmng) {//to avoid exception
					prefababmng.OnSelect ();//for avoiding checking data real time so using ob select instead of select all
				}
			}
		}
	}

	/// <summary>
	/// Mirror of SelectAll: clears every pooled row and, on the invite tab, the search-result rows
	/// as well.
	/// </summary>
	void DeselectAll(List<FBPWFprefabManager> fbPwfPrefabManager){
		mZone.selectImage.sprite = mZone.selectAllNo;
		for (int i = 0; i < fbPwfPrefabManager.Count; i++) {
			fbPwfPrefabManager [i].OnDeselect ();
		}
		if (currentTab == FBtabType.INVITE) {
			Transform parent = mZone.inviteSearchContent;
			int childCount = parent.childCount;
			for (int i = 0; i < childCount; i++) {
				FBPWFprefabManager prefababmng = parent.GetChild (i).GetComponent<FBPWFprefabManager> ();
				if (null != prefababmng) {//to avoid exception
					prefababmng.OnDeselect ();//for avoiding checking data real time so using ob select instead of select all
				}
			}
		}
	}
		
	/// <summary>
	/// Keeps a user's selection the same in the invite search results and in the main invite pool.
	/// Each container stops at its first row with a matching userID. It does nothing outside the
	/// invite tab.
	/// </summary>
	public void SelectStatusSyncInInvite(string userID, bool selected){
		if (currentTab == FBtabType.INVITE) {
			Transform parent = mZone.inviteSearchContent;
			int childCount = parent.childCount;
			for (int i = 0; i < childCount; i++) {
				FBPWFprefabManager prefababmng = parent.GetChild (i).GetComponent<FBPWFprefabManager> ();
				if (null != prefababmng) {//to avoid exception
					if (userID == prefababmng.myUserID) {
						if (selected) {
							prefababmng.OnSelect ();//for avoiding checking data real time so using ob select instead of select all
						} else {
							prefababmng.OnDeselect ();//for avoiding checking data real time so using ob select instead of select all
						}
						break;
					}
				}
			}

			parent = mZone.invitePanel.content;
			childCount = parent.childCount;
			for (int i = 0; i < childCount; i++) {
				FBPWFprefabManager prefababmng = parent.GetChild (i).GetComponent<FBPWFprefabManager> ();
				if (null != prefababmng) {//to avoid exception
					if (userID == prefababmng.myUserID) {
						if (selected) {
							prefababmng.OnSelect ();//for avoiding checking data real time so using ob select instead of select all
						} else {
							prefababmng.OnDeselect ();//for avoiding checking data real time so using ob select instead of select all
						}
						break;
					}
				}
			}
		}
	}

	/// <summary>
	/// Adds the delta to the tab's unselected counter and then updates the shared select-all sprite
	/// and the tab's isAllSelected flag from whether the counter is zero. Tab clicks pass 0 just to
	/// refresh the sprite. Only the invite counter is clamped at zero.
	/// </summary>
	public void ModifySelectAllStatus(FBtabType tabType, int unSelected){//unSelected must be -1, 1, 0 ho aktar mane increase korbo nahoy decrease korbo nahoy kichu korbo na
		if (tabType == FBtabType.INBOX) {
			noOfUnSelectedTab_Inbox += unSelected;
			if (noOfUnSelectedTab_Inbox == 0) {
				mZone.selectImage.sprite = mZone.selectAllYes;
				mZone.inboxPanel.isAllSelected = true;
			} else {
				mZone.selectImage.sprite = mZone.selectAllNo;
				mZone.inboxPanel.isAllSelected = false;
			}
		} else if (tabType == FBtabType.GIFTS) {
			noOfUnSelectedTab_Gifts += unSelected;
			if (noOfUnSelectedTab_Gifts == 0) {
				mZone.selectImage.sprite = mZone.selectAllYes;
				mZone.giftsPanel.isAllSelected = true;
			} else {
				mZone.selectImage.sprite = mZone.selectAllNo;
				mZone.giftsPanel.isAllSelected = false;
			}
		} else if (tabType == FBtabType.INVITE) {
			noOfUnSelectedTab_Invites += unSelected;
			noOfUnSelectedTab_Invites = Mathf.Max (noOfUnSelectedTab_Invites, 0);//to increase user friendly in log
			if (noOfUnSelectedTab_Invites == 0) {
				mZone.selectImage.sprite = mZone.selectAllYes;
				mZone.invitePanel.isAllSelected = true;
			} else {
				mZone.selectImage.sprite = mZone.selectAllNo;
				mZone.invitePanel.isAllSelected = false;
			}
		}
	}

	/// <summary>
	/// Set by the first accept that has a selection, after which ReturnGiftUnclaimedCount counts
	/// badges instead of the sender list.
	/// </summary>
	bool acceptAndSendButtonClickedOnce;
	/// <summary>
	/// Claims and returns gifts for selected inbox rows. It does nothing when none are selected.
	/// </summary>
	public void AcceptAndSendButtonClicked(){//Button Press Event
		List<string> sentUserID = GetSelectAllUserID ();
		if (sentUserID.Count < 1) {
			return;
		}
		acceptAndSendButtonClickedOnce = true;
		Singleton<DashboardManager>.Instance.removeGift (sentUserID,delegate(string result1) {
			// In the removeGift callback, selected rows get the coins-added badge and lose their
			// other tab controls before the inbox is rebuilt.
			for (int i = 0; i < mZone.inboxPanel.content.childCount; i++) {//For showing Coins ADDED to which was not send because in removegift was available 1 friend not getting gift
				FBPWFprefabManager prefbMng = mZone.inboxPanel.content.GetChild (i).GetComponent<FBPWFprefabManager> ();
				if (null!=prefbMng && sentUserID.Contains(prefbMng.myUserID)) {
					prefbMng.mZone.CoinsAddedUI.SetActive(true);//ber kore niyechi because atagula giftta pacche but je kono karone pai nai taderke ami hide kore diyechi fb theke distro hoye setao to jani na
					prefbMng.mZone.otherTabs.mObj.SetActive(false);//ber kore niyechi because atagula giftta pacche but je kono karone pai nai taderke ami hide kore diyechi fb theke distro hoye setao to jani na
				}
			}
			// The inbox refresh is delayed by two frames' worth of time so the badges above render
			// first.
			Invoke ("InboxClicked", Time.deltaTime * 2);//Don't remove this because it show Coins added notification first
			giftControllerInAllScreen(FBtabType.INBOX, sentUserID);
		});//Give Gift from Recent API
		// saveGift is called without a callback, independent of removeGift above.
		FbGiftData fbGiftDataObj = Singleton<UIManager>.Instance.getFbFrndData<FbGiftData> (fbFriendDataRetType.fbGift);
		Singleton<DashboardManager>.Instance.saveGift (sentUserID, fbGiftDataObj.quantity, fbGiftDataObj.currencyType.ToString (), null);
		// Soft currency granted is gift quantity times the number of selected users, e.g. quantity
		// 10 with 3 users adds 30.
		Singleton<CurrencyManager>.Instance.addCurrency (CurrencySourceType.FB_GIFT, CurrencyType.SOFT, fbGiftDataObj.quantity * sentUserID.Count, true, 50);//here count means only selected user
		GoogleAnalyticsManager.Instance.LogScreen ("Tap on accept and send gift button");
	}	

	/// <summary>
	/// Locks the friends tab while a challenge is pending: marks the user busy, shows the blocking
	/// overlay, greys the header, hides cancel and disables every row's play button.
	/// MakeResponsiveUI undoes each of these steps.
	/// </summary>
	public void PlayButtonPressed_NonResponsiveUI(){//Button Press Event
		Singleton<FBFriendManager>.Instance.setUserBusy (true);
		Transform parent = mZone.friendsPanel.content;
		int childCount = parent.childCount;
		mZone.nonTappabeBlock.SetActive (true);
		mZone.header.sprite = mZone.headerBGGrey;
		mZone.cancelButton.SetActive (false);
		mZone.friendsPanel.highlight.SetActive(false);
		for (int i = 0; i < childCount; i++) {
			FBPWFprefabManager prefababmng = parent.GetChild (i).GetComponent<FBPWFprefabManager> ();
			if (null != prefababmng) {//to avoid exception
				prefababmng.MakePlayButtonPlayable (false);
			}
		}
	}

	/// <summary>
	/// Shows a decline message prefixed by the challenged friend's first word in upper case, then
	/// destroys it after five seconds.
	/// </summary>
	public void PlayDeclineMsg(string msg){
		GameObject declinePanel = Instantiate(mZone.declineRequestMsg);
		declinePanel.transform.SetParent (this.gameObject.transform, false);
		int ind = currentChallengedFriend.IndexOf(" ");
		// A space at index 0 fails the check, so the whole name is kept in that case.
		if (ind > 0)
			currentChallengedFriend = currentChallengedFriend.Substring(0,ind);
		declinePanel.GetComponentInChildren<Text>().text =  currentChallengedFriend.ToUpper() + msg ;
		Destroy (declinePanel, 5.0f);
	}

	public string currentChallengedFriend;

	/// <summary>
	/// Undoes PlayButtonPressed_NonResponsiveUI step for step and also cancels the friend manager's
	/// timeout.
	/// </summary>
	public void MakeResponsiveUI(){
		Singleton<FBFriendManager>.Instance.setUserBusy (false);
		Singleton<FBFriendManager>.Instance.cancelTimeoutInvoke ();
		Transform parent = mZone.friendsPanel.content;
		int childCount = parent.childCount;
		mZone.nonTappabeBlock.SetActive (false);
		mZone.header.sprite = mZone.headerBGblue;
		mZone.cancelButton.SetActive (true);
		mZone.friendsPanel.highlight.SetActive(true);
		for (int i = 0; i < childCount; i++) {
			FBPWFprefabManager prefababmng = parent.GetChild (i).GetComponent<FBPWFprefabManager> ();
			if (null != prefababmng) {//to avoid exception
				prefababmng.MakePlayButtonPlayable (true);
			}
		}
	}

	/// <summary>
	/// Sends gifts to the selected gift rows. The selected IDs are captured before the call, so the
	/// callback marks exactly those rows. For example, with 8 rows, sending 5 and then 3 brings
	/// totalGiftSend to 8 and switches the OK button to invites.
	/// </summary>
	public void SendAndRequestButtonClicked(){//Button Press Event
		FbGiftData fbGiftDataObj = Singleton<UIManager>.Instance.getFbFrndData<FbGiftData> (fbFriendDataRetType.fbGift);
		List<string> userIds = GetSelectAllUserID ();
		Singleton<DashboardManager>.Instance.saveGift (userIds, fbGiftDataObj.quantity, fbGiftDataObj.currencyType.ToString (), delegate() {

			Transform parent = mZone.giftsPanel.content;
			int childCount = parent.childCount;

			totalGiftSend += userIds.Count;
			for (int i = 0; i < childCount; i++) {
				FBPWFprefabManager prefababmng = parent.GetChild (i).GetComponent<FBPWFprefabManager> ();
				if (null != prefababmng && userIds.Contains(prefababmng.myUserID)) {//to avoid exception
					prefababmng.RefreshDataGifts (true);
				}
			}

			if (totalGiftSend >= childCount) {
				mZone.okButton.onClick.RemoveAllListeners_Callback (mZone.okButton);
				mZone.okButton.onClick.AddListener (InviteClicked);
				mZone.okButtonText.text = "SEND INVITES";
			}

			giftControllerInAllScreen(FBtabType.GIFTS, userIds);
		});
		
		GoogleAnalyticsManager.Instance.LogScreen ("Tap on send and request button");
	}

	/// <summary>
	/// Spreads a gift action from one tab to the others. From inbox or gifts, matching friends rows
	/// are marked as gifted through GiftButtonClicked, and inbox claims also refresh the gifts
	/// rows. When the claimed tab is FRIENDS, matching gifts rows are refreshed.
	/// </summary>
	public void giftControllerInAllScreen(FBtabType claimedTab, List<string> userIDs){//claimedTab: if the tab was GIFT then you get the id of inbox
		if (claimedTab != FBtabType.FRIENDS) {
			Transform parent = mZone.friendsPanel.content;
			int childCount = parent.childCount;

			for (int i = 0; i < childCount; i++) {
				FBPWFprefabManager prefababmng = parent.GetChild (i).GetComponent<FBPWFprefabManager> ();
				if (null != prefababmng && userIDs.Contains(prefababmng.myUserID)) {//to avoid exception
					prefababmng.giftFromOtherScreen = true;
					prefababmng.GiftButtonClicked ();//for Showing Gift Button In Friends List
				}
			}
			if (claimedTab == FBtabType.INBOX) {//From Inbox Gifts After Clicking Gifts Button Should Change the Giftsscreen State
				for (int i = 0; i < mZone.giftsPanel.content.childCount; i++) {
					FBPWFprefabManager prefababmng = mZone.giftsPanel.content.GetChild (i).GetComponent<FBPWFprefabManager> ();
					if (null != prefababmng && userIDs.Contains(prefababmng.myUserID)) {
						prefababmng.RefreshDataGifts (true);
					}
				}
			}
		} else {
			if (claimedTab != FBtabType.GIFTS) {
				for (int i = 0; i < mZone.giftsPanel.content.childCount; i++) {
					FBPWFprefabManager prefababmng = mZone.giftsPanel.content.GetChild (i).GetComponent<FBPWFprefabManager> ();
					if (null != prefababmng && userIDs.Contains(prefababmng.myUserID)) {
						prefababmng.RefreshDataGifts (true);
					}
				}
				if (claimedTab == FBtabType.INBOX) {
					Transform parent = mZone.friendsPanel.content;
					int childCount = parent.childCount;
					for (int i = 0; i < childCount; i++) {
						FBPWFprefabManager prefababmng = parent.GetChild (i).GetComponent<FBPWFprefabManager> ();
						if (null != prefababmng && userIDs.Contains(prefababmng.myUserID)) {//to avoid exception
							prefababmng.giftFromOtherScreen = true;
							prefababmng.GiftButtonClicked ();//for Showing Gift Button In Friends List
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Sends invites to the selected rows in the invite pool only; selections that exist only in
	/// search results are not read here.
	/// </summary>
	public void SendInvitesButtonClicked(){//Button Press Event
		GoogleAnalyticsManager.Instance.LogScreen ("Tap on Invite button");
		Singleton<FBFriendManager>.Instance.InviteFriends (GetSelectAllUserID ());
	}




	// ------------------ Start Method For Friends Sorting According to Online ------------------
	void checkOnlineFriend(){
		// Called through Invoke by name, so renaming it silently stops online polling.
		Singleton<FBFriendManager>.Instance.checkOnlineFriends ();
	}
	/// <summary>
	/// Resets all four panels to hidden with normal buttons, then enables the chosen one. The OK
	/// button's listeners are cleared before each AddListener so handlers never stack across tab
	/// switches.
	/// </summary>
	void EnableDisableButton(FBtabType tabtype){
		mZone.friendsPanel.scrollViewParent.SetActive(false);
		mZone.inboxPanel.scrollViewParent.SetActive(false);
		mZone.giftsPanel.scrollViewParent.SetActive(false);
		mZone.invitePanel.scrollViewParent.SetActive(false);
		mZone.friendsPanel.normalButton.SetActive(true);
		mZone.inboxPanel.normalButton.SetActive(true);
		mZone.giftsPanel.normalButton.SetActive(true);
		mZone.invitePanel.normalButton.SetActive(true);
		mZone.friendsPanel.highlightedButton.SetActive(false);
		mZone.inboxPanel.highlightedButton.SetActive(false);
		mZone.giftsPanel.highlightedButton.SetActive(false);
		mZone.invitePanel.highlightedButton.SetActive(false);

		mZone.inviteSearchContentparent.SetActive(false);

		mZone.notifierParent.SetActive(true);
		mZone.notifierObj.transform.localPosition = notifierObjSmallPosition;

		// Polling runs only while the friends tab is showing: every tab switch cancels it and only
		// the friends branch restarts it, firing at once and then every 3 seconds.
		CancelInvoke ("checkOnlineFriend");
		if (tabtype == FBtabType.FRIENDS) {
			if (!IsInvoking ("checkOnlineFriend")) {
				InvokeRepeating ("checkOnlineFriend", 0.0f, 3.0f);
			}
			mZone.searchingObj.SetActive(false);
			mZone.selectImage.SetActive(false);
			mZone.playLiveText.SetActive(true);
			mZone.okButtonObj.SetActive(false);
			mZone.friendsPanel.scrollViewParent.SetActive(true);
			mZone.friendsPanel.normalButton.SetActive(false);
			mZone.friendsPanel.highlightedButton.SetActive(true);
		}else if(tabtype == FBtabType.INBOX){
			mZone.searchingObj.SetActive(false);
			mZone.selectImage.SetActive(true);
			mZone.playLiveText.SetActive(false);
			mZone.okButtonObj.SetActive(true);
			mZone.okButtonText.text = "ACCEPT & SEND";
			mZone.okButton.onClick.RemoveAllListeners_Callback (mZone.okButton);
			mZone.okButton.onClick.AddListener (AcceptAndSendButtonClicked);
			mZone.inboxPanel.scrollViewParent.SetActive(true);
			mZone.inboxPanel.normalButton.SetActive(false);
			mZone.inboxPanel.highlightedButton.SetActive(true);

			mZone.notifierObj.transform.localPosition = notifierObjBigPosition;//Scrolling will happen only inboxtab and gifttab in that case current position of notifier looks awkward so changing that
		}else if(tabtype == FBtabType.GIFTS){
			mZone.searchingObj.SetActive(true);
			mZone.selectImage.SetActive(true);
			mZone.playLiveText.SetActive(false);
			mZone.okButtonObj.SetActive(true);
			mZone.okButtonText.text = "SEND & REQUEST";
			mZone.okButton.onClick.RemoveAllListeners_Callback (mZone.okButton);
			mZone.okButton.onClick.AddListener (SendAndRequestButtonClicked);
			mZone.giftsPanel.scrollViewParent.SetActive(true);
			mZone.giftsPanel.normalButton.SetActive(false);
			mZone.giftsPanel.highlightedButton.SetActive(true);
			// Putting the placeholder text back makes the search coroutines treat the field as
			// empty.
			mZone.searchingText.GetComponent<InputField> ().text = defaultSearchKey;
		}else if(tabtype == FBtabType.INVITE){
			mZone.searchingObj.SetActive(true);
			mZone.selectImage.SetActive(true);
			mZone.playLiveText.SetActive(false);
			mZone.okButtonObj.SetActive(true);
			mZone.okButtonText.text = "SEND INVITES";
			mZone.okButton.onClick.RemoveAllListeners_Callback (mZone.okButton);
			mZone.okButton.onClick.AddListener (SendInvitesButtonClicked);
			mZone.invitePanel.scrollViewParent.SetActive(true);
			mZone.invitePanel.normalButton.SetActive(false);
			mZone.invitePanel.highlightedButton.SetActive(true);
			mZone.searchingText.GetComponent<InputField> ().text = defaultSearchKey;
		}

		// Leaving the inbox clears the gift button state; on the inbox it is left as is.
		if (tabtype != FBtabType.INBOX) {
			Singleton<UIManager>.Instance.gameUIManager.CheckGiftButtonStatus (-1);//to make clean the status
		}
	}

	void SetFrndListUsingApp(){
		List<FBFriendManager.FriendList> frndList = Singleton<FBFriendManager>.Instance.friendList_UsingApp;
		for (int i = 0; i < frndList.Count; i++) {
			frndListUsingApp.Add (frndList [i].userId, frndList [i]);
		}
	}

	/// <summary>
	/// Fills a tab's content once; later calls stop at the first check. Rows are created from the
	/// list and names at the same index, yielding a frame every fifth row (counts 0, 5, 10 and so
	/// on) to spread the load. Invite rows are capped at 40 and placed by hand at fixed offsets.
	/// Every row built is selected by default.
	/// </summary>
	IEnumerator GenerateAllInPrefab(FBPWFuiZone.TopPanel topPanel, GameObject prefab, List<FBFriendManager.FriendList> frndLst, List<string> frndNameList, FBtabType tabType){//Don't remove this different 3rd param: frndLst
		Transform contentParent = topPanel.content;
		if (contentParent.childCount > 0) {//for avoiding inviteable data change issue
			if (tabType == FBtabType.INVITE) {
				// Turning the grid off keeps the hand-placed positions that recycling depends on.
				inviteGridLayoutGroup.enabled = false;//for avoiding inviteable data change issue
			}			
			yield break;
		}
		int loopIterator = (tabType != FBtabType.INVITE) ? frndLst.Count : Mathf.Min (inviteInitialLoopNo, frndLst.Count);
		for (int count = 0; count < loopIterator; count++) {
			GameObject Obj = Instantiate (prefab);
			Obj.transform.SetParent (contentParent, false);
			FBPWFprefabManager fbPwfMng = Obj.GetComponent<FBPWFprefabManager> ();
			fbPwfMng.SetData (tabType, frndLst [count], frndNameList [count], false);
			if(count %5 == 0){//for laggy loading so yield should be called
				yield return new WaitForEndOfFrame ();
			}
			if (tabType == FBtabType.INVITE) {
				Obj.transform.localPosition = new Vector3 (Obj.transform.localPosition.x, invite1stPrefabPosY + (count * distBtwnTwoPrefab), Obj.transform.localPosition.z);
			}
			topPanel.fBPWFprefabManagers.Add (fbPwfMng);
		}
		//default select all
		SelectAll (topPanel.fBPWFprefabManagers);
	}

	/// <summary>
	/// Builds the friends tab once. A marker prefab goes in first, and each online friend is
	/// inserted at the marker's current index, which pushes the marker down. Online rows end up
	/// above it and offline rows below. For example, with friends A (offline), B (online), the
	/// order becomes B, marker, A.
	/// </summary>
	void GenerateOnlineOffline(Transform contentParent, GameObject prefab){
		if (contentParent.childCount > 0) {
			return;
		}

		List<FBFriendManager.FriendList> frndLst = Singleton<FBFriendManager>.Instance.friendList_UsingApp;
		List<string> frndNameList = Singleton<FBFriendManager>.Instance.appFriendNames;
		// With no app friends, neither the marker nor the online snapshot is created.
		if (frndLst.Count == 0) {
			return;
		}
		oldOnlineUserIDs.Clear();
		int countUserID1 = Singleton<FBFriendManager>.Instance.friendList_Online.Count;
		for (int i = 0; i < countUserID1; i++) {
			oldOnlineUserIDs.Add (Singleton<FBFriendManager>.Instance.friendList_Online[i]);
		}
		offlinePointerObj = Instantiate (mZone.challengeYourFriendsPrefab);
		offlinePointerObj.transform.SetParent (contentParent, false);
		for (int count = 0; count < frndLst.Count; count++) {
			GameObject Obj = Instantiate (prefab);
			Obj.transform.SetParent (contentParent, false);

			if (oldOnlineUserIDs.Contains (frndLst [count].userId)) {
				Obj.transform.SetSiblingIndex (offlinePointerObj.transform.GetSiblingIndex());
				Obj.GetComponent<FBPWFprefabManager> ().SetData (FBtabType.FRIENDS, frndLst [count], frndNameList [count], true);
				Obj.GetComponent<FBPWFprefabManager>().mZone.BG.sprite = mZone.onlineBG;
			} else {
				Obj.GetComponent<FBPWFprefabManager> ().mZone.BG.sprite = mZone.offlineBG;
				Obj.GetComponent<FBPWFprefabManager> ().SetData (FBtabType.FRIENDS, frndLst [count], frndNameList [count], false);
			}
		}
	}

	/// <summary>
	/// Re-sorts the friends rows using set differences against the stored snapshot. Newly online
	/// rows move to the top and newly offline rows move to the bottom, each with the matching
	/// background. The snapshot is replaced only when something changed.
	/// </summary>
	public void RefreshOnlineOfflineList(){
		if (mZone.friendsPanel.content.childCount == 0) {
			return;
		}
		List<string> ids = Singleton<FBFriendManager>.Instance.friendList_Online;
		List<string> onlineNow = ids.Except(oldOnlineUserIDs).ToList();//ids including in oldOnlineUserIDs will be removed form list
		List<string> offlineNow = oldOnlineUserIDs.Except(ids).ToList();//ids including in ids will be removed form list

		Transform parent = mZone.friendsPanel.content;
		for (int i = 0; i < onlineNow.Count; i++) {
			// Each ID moves at most one row, the first match found from the end.
			for (int j = parent.childCount-1; j >= 0; j--) {
				FBPWFprefabManager prefababmng = parent.GetChild (j).GetComponent<FBPWFprefabManager> ();
				if (null != prefababmng && prefababmng.myUserID.CompareTo (onlineNow [i]) == 0) {//to avoid exception
					prefababmng.RefreshDataFriends (true);
					prefababmng.transform.SetAsFirstSibling ();
					prefababmng.GetComponent<FBPWFprefabManager>().mZone.BG.sprite = mZone.onlineBG;
					break;
				}
			}
		}
		for (int i = 0; i < offlineNow.Count; i++) {
			for (int j = 0; j < parent.childCount; j++) {
				FBPWFprefabManager prefababmng = parent.GetChild (j).GetComponent<FBPWFprefabManager> ();
				if (null != prefababmng && prefababmng.myUserID.CompareTo (offlineNow [i]) == 0) {//to avoid exception
					prefababmng.RefreshDataFriends (false);
					prefababmng.transform.SetAsLastSibling ();
					prefababmng.GetComponent<FBPWFprefabManager>().mZone.BG.sprite = mZone.offlineBG;
					break;
				}
			}
		}

		if (onlineNow.Count > 0 || offlineNow.Count > 0) {
			oldOnlineUserIDs.Clear ();
			int countUserID1 = Singleton<FBFriendManager>.Instance.friendList_Online.Count;
			for (int i = 0; i < countUserID1; i++) {//means updated with new ids
				oldOnlineUserIDs.Add (Singleton<FBFriendManager>.Instance.friendList_Online [i]);
			}
		}
	}

	/// <summary>
	/// Linear search by userID; returns null when no child matches. Every child is expected to
	/// carry FBPWFprefabManager.
	/// </summary>
	FBPWFprefabManager GetObjWithUserID(string userID, Transform contentParent){
		for (int i = 0; i < contentParent.childCount; i++) {
			if (contentParent.GetChild (i).GetComponent<FBPWFprefabManager> ().myUserID == userID) {
				return contentParent.GetChild (i).GetComponent<FBPWFprefabManager> ();
			}
		}
		return null;
	}

	// ------------------ End ------------------

	private List<string> GetSelectAllUserID(){
		List<string> userIDs = new List<string> ();
		int childCount = 0;
		Transform parent = null;
		if (currentTab == FBtabType.INBOX) {
			childCount = mZone.inboxPanel.content.childCount;
			parent = mZone.inboxPanel.content;
		} else if (currentTab == FBtabType.GIFTS) {
			childCount = mZone.giftsPanel.content.childCount;
			parent = mZone.giftsPanel.content;
		} else if (currentTab == FBtabType.INVITE) {
			childCount = mZone.invitePanel.content.childCount;
			parent = mZone.invitePanel.content;
		}
		for (int i = 0; i < childCount; i++) {
			if (parent.GetChild (i).GetComponent<FBPWFprefabManager> ().mZone.isSelected) {
				userIDs.Add (parent.GetChild (i).GetComponent<FBPWFprefabManager> ().myUserID);
			}
		}
		return userIDs;
	}

	//Input Field Clicked, refer: https://forum.unity.com/threads/input-selectall-as-it-receives-focus-via-touch-for-mobile-in-unity-5.272599/
	//https://answers.unity.com/questions/1163934/placeholder-just-disappear-when-the-text-field-is.html
	public void SearchFieldOnFocus(){
		// Clears the field on focus so the placeholder text does not become part of the search.
		mZone.searchingText.text = string.Empty;
	}
	string defaultSearchKey = "Search...";
	/// <summary>
	/// Only the invite and gifts tabs search. The scroll is reset to the top before filtering, so
	/// results start at the first row.
	/// </summary>
	public void OnSearchValueChanged(){
		if (currentTab == FBtabType.INVITE) {
			mZone.invitePanel.scrollViewParent.GetComponent<ScrollRect> ().verticalNormalizedPosition = 1;//must call here because log issue
			StartCoroutine(OnSearchValueChanged_Delayed ());
		} else if (currentTab == FBtabType.GIFTS) {
			mZone.giftsPanel.scrollViewParent.GetComponent<ScrollRect> ().verticalNormalizedPosition = 1;//must call here because log issue
			StartCoroutine(OnSearchValueChangedGifts_Delayed ());
		}
	}

	/// <summary>
	/// Starts the scroll sound only for lists with more than five rows, then polls every 0.25
	/// seconds after a one-second delay to detect when scrolling stops.
	/// </summary>
	public void StartSound(Transform trans){
		if (trans.childCount <= 5) {
			return;
		}
		currentScrollContent = trans;
		currentScrollContentLastY = currentScrollContent.localPosition.y;
		mZone.scrollSound.Play ();
		CancelInvoke ("CheckOccasionalStatus");
		InvokeRepeating ("CheckOccasionalStatus", 1.0f, 0.25f);
	}

	/// <summary>
	/// Stops the sound when the content Y has not moved since the last poll. Otherwise it makes
	/// sure the sound is playing and records the new Y.
	/// </summary>
	void CheckOccasionalStatus(){
		Vector3 pos = currentScrollContent.localPosition;
		if (pos.y - currentScrollContentLastY == 0) {
			mZone.scrollSound.Stop ();
			return;
		}
		if (!mZone.scrollSound.isPlaying) {
			mZone.scrollSound.Play ();
		}
		currentScrollContentLastY = currentScrollContent.localPosition.y;
	}

	public void StopSound(){
		mZone.scrollSound.Stop ();
		CancelInvoke ("CheckOccasionalStatus");
	}

	/// <summary>
	/// Last search key handled; a repeat of the same key skips the work. Both search coroutines
	/// read and write it.
	/// </summary>
	string keyCache;
	/// <summary>
	/// Waits a frame so the input field holds the new text. It then shows only gift rows whose name
	/// starts with the key, case-insensitive, or all rows when the key is empty.
	/// </summary>
	IEnumerator OnSearchValueChangedGifts_Delayed(){
		yield return new WaitForEndOfFrame ();
		string searchKey = mZone.searchingText.text.ToLower ();
		if (searchKey == defaultSearchKey.ToLower()) {
			mZone.searchingText.GetComponent<InputField> ().text = string.Empty;
			searchKey = string.Empty;
		}
		if (searchKey == keyCache) {
			yield break;
		}
		keyCache = searchKey;
		if (string.IsNullOrEmpty(searchKey)) {
			mZone.giftsPanel.content.EnableChilds ();
		} else if (searchKey != defaultSearchKey.ToLower()) {
			Transform dataSource = mZone.giftsPanel.content;
			int count = dataSource.childCount;
			for (int i = 0; i < count; i++) {
				FBPWFprefabManager prefababmng = dataSource.GetChild (i).GetComponent<FBPWFprefabManager> ();
				if (null != prefababmng) {
					if (prefababmng.myUserName.ToLower().StartsWith (searchKey)) {
						prefababmng.gameObject.SetActive (true);
						continue;
					}
					prefababmng.gameObject.SetActive (false);
				}
			}
		}
		yield return 0;
	}

	/// <summary>
	/// Swaps the invite pool for the search container while a key is present. It fills up to 40
	/// results by prefix match on userName, reusing existing search rows and creating more only
	/// when needed.
	/// </summary>
	IEnumerator OnSearchValueChanged_Delayed(){
		string searchKey = mZone.searchingText.text.ToLower();
		if (searchKey == defaultSearchKey.ToLower()) {
			mZone.searchingText.GetComponent<InputField> ().text = string.Empty;
			searchKey = string.Empty;
		}
		if (searchKey == keyCache) {
			yield break;
		}
		keyCache = searchKey;
		if (string.IsNullOrEmpty(searchKey)) {
			mZone.inviteSearchContentparent.SetActive(false);
			mZone.invitePanel.scrollViewParent.SetActive(true);
		} else if (searchKey != defaultSearchKey.ToLower()) {
			mZone.inviteSearchContentparent.SetActive(true);
			mZone.invitePanel.scrollViewParent.SetActive(false);
			string key = searchKey.ToLower();
			// The key is already lower-cased; each friend's userName is lower-cased here so the
			// prefix match ignores case.
			List<FBFriendManager.FriendList> frndList = Singleton<FBFriendManager>.Instance.friendList_Inviteable.FindAll (x=>x.userName.ToString().ToLower().StartsWith(key));
			List<string> frndNamesList = Singleton<FBFriendManager>.Instance.nonAppFriendNames;
			int loopIterator = Mathf.Min (frndList.Count, inviteInitialLoopNo);
			mZone.inviteSearchContentparent.GetComponent<ScrollRect> ().verticalNormalizedPosition = 1;
			for (int count = 0; count < loopIterator; count++) {
				if (mZone.inviteSearchContent.childCount < count+1) {
					GameObject Obj = Instantiate (mZone.panelPrefabInvite);
					Obj.transform.SetParent (mZone.inviteSearchContent, false);
				}
				GameObject gameobj = mZone.inviteSearchContent.GetChild (count).gameObject;
				gameobj.GetComponent<FBPWFprefabManager> ().SetData (FBtabType.INVITE, frndList [count], (string) frndList[count].userName, false);
				gameobj.SetActive (true);
			}
			// Hides leftover rows from a longer earlier result so stale matches do not stay
			// visible.
			for (int count = loopIterator; count < mZone.inviteSearchContent.childCount; count++) {
				mZone.inviteSearchContent.GetChild(count).SetActive (false);
			}
			yield return 0;
		}
	}

	/// <summary>
	/// Before the first accept, the count is the number of gift senders. Afterwards it is the
	/// number of inbox rows still lacking the coins-added badge.
	/// </summary>
	public int ReturnGiftUnclaimedCount(){
		if (!acceptAndSendButtonClickedOnce) {
			return Singleton<FBFriendManager>.Instance.giftSenderList.Count;
		}
		Transform parent = mZone.inboxPanel.content;
		int childCount = parent.childCount;
		int count = 0;
		for (int i = 0; i < childCount; i++) {
			FBPWFprefabManager prefbMng = parent.GetChild (i).GetComponent<FBPWFprefabManager> ();
			if (null != prefbMng && !prefbMng.mZone.CoinsAddedUI.activeSelf) {
				count++;
			}
		}
		return count;
	}
}
