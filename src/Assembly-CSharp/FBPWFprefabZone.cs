using System;
using UnityEngine;
using UnityEngine.UI;
using com.quavovel.util;

// One friend row of the "play with friends" screen: the friends tab buttons, or the check box and gift of the other tabs.
public class FBPWFprefabZone : BZone {

	[Serializable]
	public class FriendsTab {
		public GameObject mObj;
		public GameObject onlineText;
		public Button playButton;
		public Button challengeButton;
		public Button giftButton;
		public GameObject cancelButton;
		public Sprite blueButton;
		public Sprite greyButton;
		public Sprite giftBlue;
		public Sprite giftGrey;
	}

	[Serializable]
	public class Tabs {
		public GameObject mObj;
		public GameObject checkBox;
		public Image tick;
		public GameObject giftAmount;
		public GameObject giftIcon;
	}

	public FriendsTab friendsTab;
	public Tabs otherTabs;

	public Image BG;
	public RawImage myImage;
	public Texture defaultProPic;
	public Text myName;
	public GameObject CoinsAddedUI;
	public GameObject GiftSentUI;

	[HideInInspector]
	public bool isSelected;

	public override void resetZoneState() {
		isSelected = false;
		otherTabs.tick.enabled = false;
	}
}
