/*
 * Holds the inspector references of the Facebook friends screen, grouped per tab. FriendsPanel
 * covers the friends list, and inbox, gifts and invite each get their own TopPanel. Each TopPanel
 * also keeps state that is hidden from the inspector: whether all of its rows are selected, and
 * the row managers collected for it. resetZoneState clears only that per-tab state and leaves the
 * shared header, row and button references untouched.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using com.quavovel.util;

// The "play with Facebook friends" screen: its header, the four tabs (friends, inbox, gifts, invite) and the OK button.
public class FBPWFuiZone : BZone {

	[Serializable]
	public class FriendsPanel {
		public Transform content;
		public GameObject scrollViewParent;
		public GameObject normalButton;
		public GameObject highlightedButton;
		public GameObject highlight;
	}

	[Serializable]
	public class TopPanel {
		public Transform content;
		public GameObject scrollViewParent;
		public GameObject normalButton;
		public GameObject highlightedButton;
		public GameObject negativeText;
		[HideInInspector]
		public bool isAllSelected;
		/// <summary>
		/// Filled at runtime and cleared in resetZoneState, so rows built before a reset are no
		/// longer tracked here.
		/// </summary>
		[HideInInspector]
		public List<FBPWFprefabManager> fBPWFprefabManagers = new List<FBPWFprefabManager>();
	}

	public FriendsPanel friendsPanel;
	public TopPanel inboxPanel;
	public TopPanel giftsPanel;
	public TopPanel invitePanel;

	[Header("Header")]
	public Image header;
	public Sprite headerBGblue;
	public Sprite headerBGGrey;
	public Text headerText;
	public GameObject headerCurrencyIcon;
	public GameObject cancelButton;
	public GameObject nonTappabeBlock;

	[Header("Rows")]
	public GameObject panelPrefab;
	public GameObject panelPrefabInvite;
	public GameObject challengeYourFriendsPrefab;
	public GameObject declineRequestMsg;
	public Sprite onlineBG;
	public Sprite offlineBG;

	[Header("Select all and OK")]
	public Image selectImage;
	public Sprite selectAllYes;
	public Sprite selectAllNo;
	public Button okButton;
	public GameObject okButtonObj;
	public Text okButtonText;

	[Header("Search and notifier")]
	public GameObject searchingObj;
	public Text searchingText;
	public GameObject playLiveText;
	public GameObject inviteSearchContentparent;
	public Transform inviteSearchContent;
	public GameObject notifierParent;
	public GameObject notifierObj;
	public Text notifierText;

	public AudioSource scrollSound;

	/// <summary>
	/// Clears the select-all flag and row list of all three TopPanels. The row GameObjects
	/// themselves are not destroyed here.
	/// </summary>
	public override void resetZoneState() {
		inboxPanel.isAllSelected = false;
		giftsPanel.isAllSelected = false;
		invitePanel.isAllSelected = false;
		inboxPanel.fBPWFprefabManagers.Clear();
		giftsPanel.fBPWFprefabManagers.Clear();
		invitePanel.fBPWFprefabManagers.Clear();
	}
}
