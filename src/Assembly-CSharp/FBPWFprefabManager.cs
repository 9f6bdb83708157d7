/*
 * Drives one friend row in a friends list: SetData fills the name and picture and shows either the
 * friends-tab controls or the checkbox-and-gift controls, depending on the tab type. On the
 * friends tab, the row shows Play or Challenge depending on whether the friend is online. Play and
 * Challenge both switch to arena selection for this friend, and Gift sends a gift through the
 * dashboard manager. The flags clickedFromHere, challengeSet and alreadyGiftSent record what this
 * row has started, so later calls to RefreshDataFriends and MakePlayButtonPlayable can restore or
 * keep each button's state. SetData must run first, because myList, myUserID and myFBTabType are
 * only set there.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using com.quavovel.bball.api;
using com.quavovel.bball.util;
using com.quavovel.bball.manager;
using com.quavovel.util;
using com.quavovel.bball.play.manager;

[RequireComponent(typeof(FBPWFprefabZone))]
public class FBPWFprefabManager : MonoBehaviour {

	private FBPWFprefabZone _mZone;
	/// <summary>
	/// Fetches the zone component on first use and caches it; RequireComponent guarantees the
	/// component is on the same object.
	/// </summary>
	public FBPWFprefabZone mZone{ get{ if(_mZone == null) _mZone = GetComponent<FBPWFprefabZone>(); return _mZone;}}
	private FBFriendManager.FriendList myList; 
	private FBtabType myFBTabType;
	private bool _isOnline;
	public bool giftSentAlready;
	public string myUserID;
	public string myUserName;
	private bool	clickedFromHere;
	private bool alreadyGiftSent;

	public bool giftFromOtherScreen;

	private bool challengeSet;

	/// <summary>
	/// While the friend's picture has not arrived, shows the default picture and calls itself again
	/// one second later, repeating until profilePic is non-null.
	/// </summary>
	void setProfilePic()
	{
		if(myList.profilePic == null)
		{
			mZone.myImage.texture = mZone.defaultProPic;
			Invoke("setProfilePic",1);	
		}
		else
		{
			mZone.myImage.texture = myList.profilePic;
		}
	}

	/// <summary>
	/// giftSentAlready is read in the INBOX branch, so it has to be set before this call for an
	/// already-sent row to open in its sent state.
	/// </summary>
	public void SetData(FBtabType 	fbTabType, FBFriendManager.FriendList friendList, string name, bool isOnline = false)
	{
		mZone.myName.text = name;
		this.myUserID = friendList.userId;
		this.myUserName = name;
		myList = friendList;
		myFBTabType = fbTabType;
		_isOnline = isOnline;
		setProfilePic();
		FBPWFprefabZone.FriendsTab td = mZone.friendsTab;
		FBPWFprefabZone.Tabs otd = mZone.otherTabs;
		switch(fbTabType)
		{
		// Friends Data
		case FBtabType.FRIENDS:
			//fbFriends mode
			td.mObj.SetActive(true);
			otd.mObj.SetActive(false);

			if(isOnline)
			{
				td.playButton.SetActive(true);
				td.challengeButton.SetActive(false);

				td.onlineText.SetActive(true);
			}
			else
			{
				td.playButton.SetActive(false);
				td.challengeButton.SetActive(true);

				td.onlineText.SetActive(false);
			}

			break;

		default:
			//fbMode
			// Give Gift Data
			if(td.mObj != null)
			{
				td.mObj.SetActive(false);
				otd.giftAmount.SetActive(false);
				otd.giftIcon.SetActive(false);
			}

			otd.mObj.SetActive(true);
			otd.checkBox.SetActive(true);

			if(fbTabType == FBtabType.INBOX)
			{
				if(giftSentAlready)
				{
					mZone.otherTabs.mObj.SetActive(false);
					mZone.GiftSentUI.SetActive(true);
				}
				else
				{
					otd.giftAmount.SetActive(true);
					otd.giftIcon.SetActive(true);
				}
			}

			break;
		}
	}

	public void RefreshDataGifts(bool mGiftSent)
	{
		// Once giftSentAlready is true, later calls change nothing, so a sent row never returns to
		// unsent; a sent row is also marked unselected.
		if (giftSentAlready == false) {
			giftSentAlready = mGiftSent;
			mZone.isSelected    = !mGiftSent;
			if (mGiftSent) {
				mZone.otherTabs.mObj.SetActive (false);
				mZone.GiftSentUI.SetActive (true);
			}
		}
	}
	public void RefreshDataFriends(bool isOnline)
	{
		_isOnline = isOnline;
		// Only FRIENDS rows react; on other tabs the new online state is stored but nothing
		// visible changes.
		switch(myFBTabType)
		{
		// Friends Data
		case FBtabType.FRIENDS:

			FBPWFprefabZone.FriendsTab td = mZone.friendsTab;

			if(isOnline)
			{
				td.playButton.SetActive(true);
				td.challengeButton.SetActive(false);

				td.onlineText.SetActive(true);
				// A challenge marked SENT is reset to a blue, enabled CHALLENGE button once the
				// friend comes online.
				if(challengeSet)
				{
					mZone.friendsTab.challengeButton.GetComponent<Image>().sprite = mZone.friendsTab.blueButton;
					mZone.friendsTab.challengeButton.GetComponentInChildren<UnityEngine.UI.Text>().text = "CHALLENGE";
					mZone.friendsTab.challengeButton.enabled = true;
					challengeSet = false;
				}

			}
			else
			{
				td.playButton.SetActive(false);
				td.challengeButton.SetActive(true);

				td.onlineText.SetActive(false);
				// If the friend goes offline while this row's play request is pending, the request
				// is cancelled.
				if(clickedFromHere)
				{
					CancelButtonClicked();
				}
			}
			break;

		}
	}

	public void OnClicked()
	{
		// The flipped selection is reported to the list manager, with -1 on select and 1 on
		// deselect, and is then synced into the invite list by user id.
		mZone.isSelected    = !mZone.isSelected;
		if (mZone.isSelected)
		{
			OnSelect ();
			Singleton<UIManager>.Instance.fbPWFUImanager.ModifySelectAllStatus (myFBTabType,-1);
		} else {
			OnDeselect ();
			Singleton<UIManager>.Instance.fbPWFUImanager.ModifySelectAllStatus (myFBTabType,1);
		}
		Singleton<UIManager>.Instance.fbPWFUImanager.SelectStatusSyncInInvite (myUserID, mZone.isSelected);
	}

	public void OnSelect()
	{
		if (giftSentAlready) {
			return;
		}
		mZone.isSelected = true;
		mZone.otherTabs.tick.enabled = true;
	}

	public void OnDeselect()
	{
		mZone.isSelected = false;
		mZone.otherTabs.tick.enabled = false;
	}

	public void PlayButtonClicked()
	{
		GoogleAnalyticsManager.Instance.LogScreen("Tap on Play request");

		// Marks this row as the origin of the pending play request; MakePlayButtonPlayable(true)
		// later swaps Cancel back to Play and clears the flag.
		clickedFromHere = true;
		SelectArenaFromFbPWF ();
		Singleton<UIManager>.Instance.fbPWFUImanager.PlayButtonPressed_NonResponsiveUI();

		mZone.friendsTab.playButton.SetActive(false);
		mZone.friendsTab.cancelButton.SetActive(true);

		Singleton<UIManager>.Instance.fbPWFUImanager.currentChallengedFriend = myUserName;
	}

	public void CancelButtonClicked()
	{
		GoogleAnalyticsManager.Instance.LogScreen("Play request cancelled");
		// Sends a single cancel-all message with an empty payload, then makes the list UI
		// responsive again.
		Singleton<SocketManager>.Instance.sendMessage(Singleton<SocketManager>.Instance.socketOnlineTracker, "Friend_Challenge_Cancel_ALL", string.Empty);
		Singleton<UIManager>.Instance.fbPWFUImanager.MakeResponsiveUI();
	}

	/// <summary>
	/// With true, re-enables Play if the friend is online, otherwise Challenge, but leaves an
	/// already-sent challenge grey and disabled and a gifted row's gift button grey. With false,
	/// greys all three buttons and disables the gift button plus either Play or Challenge,
	/// depending on online state.
	/// </summary>
	public void MakePlayButtonPlayable(bool playable)
	{
		if (playable) {
			mZone.friendsTab.playButton.GetComponent<Image> ().sprite = mZone.friendsTab.blueButton;
			if(!challengeSet)
			mZone.friendsTab.challengeButton.GetComponent<Image> ().sprite = mZone.friendsTab.blueButton;
			if (_isOnline) {
				mZone.friendsTab.playButton.enabled = true;
			} else if(!challengeSet) {
				mZone.friendsTab.challengeButton.enabled = true;
			}
			if(!alreadyGiftSent){
			mZone.friendsTab.giftButton.GetComponent<Image> ().sprite =  mZone.friendsTab.giftBlue;
			mZone.friendsTab.giftButton.enabled = true;
			}
			if (clickedFromHere) {
				if (_isOnline) {
					mZone.friendsTab.playButton.SetActive (true);
				}
				mZone.friendsTab.cancelButton.SetActive (false);
				clickedFromHere = false;
			}
		} else {
			mZone.friendsTab.playButton.GetComponent<Image> ().sprite =  mZone.friendsTab.greyButton;
			mZone.friendsTab.challengeButton.GetComponent<Image> ().sprite =  mZone.friendsTab.greyButton;
			if (_isOnline) {
				mZone.friendsTab.playButton.enabled = false;
			} else {
				mZone.friendsTab.challengeButton.enabled = false;
			}
			mZone.friendsTab.giftButton.GetComponent<Image> ().sprite =  mZone.friendsTab.giftGrey;
			mZone.friendsTab.giftButton.enabled = false;
		}
	}
	public void GiftButtonClicked()
	{
		// alreadyGiftSent is set right after the request is made, not in the callback, so a second
		// tap before the reply arrives is ignored. The callback greys the gift button and, unless
		// giftFromOtherScreen is set, asks the manager to mark this user as gifted on the other
		// screens.
		if (alreadyGiftSent) {
			return;
		}
		FbGiftData gd = Singleton<UIManager>.Instance.getFbFrndData<FbGiftData> (fbFriendDataRetType.fbGift);
		Singleton<DashboardManager>.Instance.saveGift (new List<string> () { myUserID }, gd.quantity, gd.currencyType.ToString (),
			delegate {
				mZone.friendsTab.giftButton.GetComponent<Image> ().sprite =  mZone.friendsTab.giftGrey;
				mZone.friendsTab.giftButton.enabled = false;
				if(!giftFromOtherScreen)
				{
					Singleton<UIManager>.Instance.fbPWFUImanager.giftControllerInAllScreen(FBtabType.FRIENDS,new List<string>() {myUserID});
				}
			});
		alreadyGiftSent = true;
	}

	public void ChallengeButtonClicked()
	{
		GoogleAnalyticsManager.Instance.LogScreen("Tap on Challenge for particular user");
		SelectArenaFromFbPWF ();

		// The button stays grey with the text SENT until RefreshDataFriends sees the friend
		// online.
		mZone.friendsTab.challengeButton.GetComponent<Image> ().sprite = mZone.friendsTab.greyButton;
		mZone.friendsTab.challengeButton.GetComponentInChildren<UnityEngine.UI.Text>().text = "SENT"; 
		mZone.friendsTab.challengeButton.enabled = false;
		challengeSet = true;
	}

	private void SelectArenaFromFbPWF()
	{
		// Sets play-with-friends mode, opens the arena screen, hides the friends list, and hands
		// the friend's id, picture and name to the arena.
		BManager <ChallengeManager>.Instance.aroundTheWorldRuleManager.mode = AroundTheWorldMode.PLAY_WITH_FRNDS;

		GoogleAnalyticsManager.Instance.LogScreen("Play request arena selection");
		Singleton<UIManager>.Instance.arenaManager.SetActive(true);

		Singleton<UIManager>.Instance.gameUIManager.mZone.infoPanel.playPanel.play.SetActive(true);
		Singleton<UIManager>.Instance.onSelectArena ();
		Singleton<UIManager>.Instance.fbPWFUImanager.gameObject.SetActive (false);
		Singleton<UIManager>.Instance.arenaManager.mZone.friendFBID = myList.userId;
		Singleton<ArenaManager>.Instance.ShowName(mZone.myImage.texture,myUserName);
	}
}
