/*
 * Inspector-facing view for the match-info popup. It holds the texts, panels, buttons, court
 * icons, arena sprite sets, reward images and claim effects that the popup's manager fills and
 * toggles. The normal and special-reward layouts share the MatchPanel shape, each with its own
 * insufficient-fee panel. Resetting does nothing.
 */
using UnityEngine;
using com.quavovel.util;
using com.quavovel.bball.util;
using com.quavovel.bball.manager;
using UnityEngine.UI;

namespace com.quavovel.bball.zone
{
	public class M2GMatchInfoZone : BZone
	{
		public Text schoolName;
		public Image flag;
		[System.Serializable]
		public struct Arena
		{
			public string name;
			/// <summary>
			/// Read by court state: [0] locked, [1] unlocked, [2] played. An arena's position in
			/// the array is its court id.
			/// </summary>
			public Sprite[] sprite;
		}
		public Arena[] arena;

		public GameObject blackBg,Holder;

		[System.Serializable]
		public struct MatchPanel
		{
			public GameObject mObj;
			public Text bonusAmount;
			public Text entryFee;
			public Text rewardCount_MatchInfo;
			public Text rewardCount_MatchReward;
			public Button playBtn;
			public Button claimBtn;
			public GameObject matchInfoObj;
			public GameObject rewardInfoObj;			
			public Text defeatedUniv;
		}

		[System.Serializable]
		public struct InsufficeFeePanel
		{
			public GameObject mObj;
			public Button NotNow;
			public Button BuyMore;
		}

		public MatchPanel playMatchPanel,playSpecialRewardMatch;

		/// <summary>
		/// Each one is swapped in for its matching MatchPanel when the user can't pay the entry
		/// fee.
		/// </summary>
		public InsufficeFeePanel insufficeFeePanelNormal, insufficeFeePanelSpecial;

		/// <summary>
		/// Slots 0 to 2 serve normal nodes and 3 to 5 special nodes. The manager reads each icon
		/// parent's child 1 as the court label and child 3 as the won marker.
		/// </summary>
		public Image[] courtIcon;

		[System.Serializable]
		public struct RewardImages
		{
			public Image reward_Cred;
			public Image reward_Diamond;
			public Image reward_SilverBag;
			public Image reward_GoldBag;
			public Image reward_PlatinumBag;
			public Image reward_MVPBag;
		}

		[HideInInspector]
		public CurrencyType bonusCurrency;

		/// <summary>
		/// One set is for the match-info view and one for the reward view. Both get the same reward
		/// image turned on.
		/// </summary>
		public RewardImages matchInfoImg,matchRewardImg;
		public GameObject credAdditionVfx, diamondAdditionVfx;

		public GameObject closeBtn;
		public Button claimLaterBtn;

		public override void resetZoneState()
		{
		}
	}
}
